/*
 * SumonMiniBomb spawns a bomb at miniBombTransform with a blast sound. The coroutine slows global
 * time to timescale, waits, plays Final and restores timeScale to 1.
 */
using UnityEngine;
using System.Collections;

public class PicolloMultiBomb : MonoBehaviour {

	public float skillCenterTime;
	public GameObject miniBomb;
	public Transform miniBombTransform;
	public float delayBeforeCanGetHit;
	public float timescale;

	public void SumonMiniBomb() {
		GameObject.Instantiate(miniBomb, miniBombTransform.position, miniBombTransform.rotation);
		SoundManager.Instance.SmallBlastSound();
	}

	public IEnumerator FinishSkillMultiBomb() {
		Time.timeScale = timescale;
		// With skillCenterTime 1 and timescale 0.5, this waits 0.5 scaled seconds, which is 1 real
		// second.
		yield return new WaitForSeconds(skillCenterTime * timescale);
		GetComponent<Animator>().Play("Final");
		Time.timeScale = 1;
	}

}
