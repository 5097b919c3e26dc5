using UnityEngine;
using UnityEngine.UI;

public class TypeText {
	public static int TYPE_ATTACK = 1;
	public static int TYPE_DEFEND = 2;
	public static int TYPE_SUCCESS = 3;
	public static int TYPE_FAIL = 4;
	/// <summary>
	/// Has no initialiser, so it defaults to 0.
	/// </summary>
	public static int TYPE_MISS;
}

public class TutorialPanel : MonoBehaviour {

	public GameObject background;
	public Text title;
	public Text content;
	public Sprite[] bgs;
	public string[] titles;
	public string[] contents;
	public int currentId;
	
	/// <summary>
	/// Only pages 0 and 1 are shown, so each array needs at least two entries.
	/// </summary>
	private int maxId = 1;

	// Use this for initialization
	void Start () {
		// Starts at -1 so the first Next shows page 0.
		currentId = -1;
		Next();
	}

	void Update() {
	
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AdmobManager.Instance.ShowBanner();
			Application.LoadLevel(0);
			return;
		}
		
		// Runs every frame after the Escape check, so the banner stays hidden while this panel is
		// active and is left shown when it closes.
		AdmobManager.Instance.HideBanner();
	}

	public void Next() {
		SoundManager.Instance.MakeClickSound();
		currentId = currentId + 1;
		// Wraps from the last page back to page 0.
		if (currentId > maxId) 
		{
			currentId = 0;
		}

		title.text = titles[currentId];
		content.text = contents[currentId];
		background.GetComponent<SpriteRenderer>().sprite = bgs[currentId];
	}

	public void Back() {
		SoundManager.Instance.MakeClickSound();
		AdmobManager.Instance.ShowBanner();
		Application.LoadLevel(0);
	}
}
