/*
 * A scene-persistent singleton around UM_GameServiceManager for one leaderboard. A manual connect
 * first probes a web page with a synchronous HTTP request, then connects, submits the stored high
 * score and sets a flag. The connected event then opens the leaderboard once.
 */
using UnityEngine;

public class GameService : BaseIOSFeaturePreview {
    
    public static GameService Instance;
	public bool isShowLeaderboardAfterConnect;

	private string leaderBoardId = "leaderboard_mini_saiyan_warrior";

	// Use this for initialization
	void Awake () {
		// The first instance survives scene loads; duplicates destroy themselves and return before
		// subscribing, so the handler is registered once.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		UM_GameServiceManager.OnPlayerConnected+= OnPlayerConnected;
	}
	
	public void ManualConnect() {
		// GetResponse blocks, so this call waits on the network before connecting.
		if(CheckConnection())
		{
			SA_Singleton<UM_GameServiceManager>.instance.Connect();
			// The score is submitted straight after Connect, and the flag defers showing the
			// leaderboard to OnPlayerConnected.
			Instance.SubmitScore();
			isShowLeaderboardAfterConnect = true;
		}
		else 
		{
			Debug.Log("Ko co mang");
			if (MenuControler.instance != null)
				MenuControler.instance.ShowStateNetworkPopup();
		}
	}
	
	public bool HasConnected() {
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			return true;
		}
		return false;
	}

	public void ShowLeaderBoard() {
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderBoardId);
	}	
	
	public void SubmitScore() {
		if (HasConnected())
		{
			
		}
		// Sends DataScript's high score to the single leaderboard id.
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderBoardId, DataScript.Instance.GetHiScore());
	}

	void OnPlayerConnected() {
		if (isShowLeaderboardAfterConnect)
		{
			ShowLeaderBoard();
			isShowLeaderboardAfterConnect = false;
		}
	}
	
	void OnPlayerDisconnected() {
		isShowLeaderboardAfterConnect = false;
	}

	/// <summary>
	/// An empty probe result, or a page without "schema.org/WebPage" (a redirect or login page),
	/// means no connection.
	/// </summary>
	public bool CheckConnection() {
		// Only the first 80 characters of the response are searched for the marker.
		string htmlText = GetHtmlFromUri("http://google.com");
		if (htmlText == string.Empty)
		{
			return false;
		} else if (!htmlText.Contains("schema.org/WebPage"))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns at most the first 80 characters of a 2xx response body. A status outside 200 to 298
	/// gives an empty string, and so does any exception.
	/// </summary>
	public string GetHtmlFromUri(string resource) {
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
		try
		{
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] cs = new char[80];
						// Read may fill fewer than 80 slots; the rest stay '\0' and are still
						// appended, so a successful read always yields an 80-character string.
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return "";
		}
		return html;
	}
}
