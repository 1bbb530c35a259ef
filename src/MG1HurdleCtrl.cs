/*
 * Runs one obstacle in the first mini-game. Each time the object is enabled, it picks one of three
 * lanes, takes a random sprite from the unlocked items and tweens straight up the screen. A
 * coroutine timed to the same duration then calls ScoreUpdate and disables the object. GameOver
 * stops both the tween and the coroutine, so a stopped obstacle scores nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MG1HurdleCtrl : MonoBehaviour {
	private SpriteRenderer SR;
	private int R; // 0 : 1 position  1 : 2 position  2: 3 position
	private float X;
	private int itemRange;
	private int RandomItem;

	private void Awake () {
		SR = GetComponent<SpriteRenderer> ();
	}
	private void OnEnable(){
		positionInit ();
		SpriteInit ();
		HurdleMove ();
	}
	void positionInit(){
		R = Random.Range (0, 3);
		if (R == 0) {
			X = -1.9f;
			transform.position = new Vector3 (X, -1.2f, 0);
		} else if (R == 1) {
			X = 0f;
			transform.position = new Vector3 (X, -1.2f, 0);
		} else {
			X = 1.9f;
			transform.position = new Vector3 (X, -1.2f, 0);
		}
	}
	void SpriteInit(){
		// Five sprites per drill type: DrillTypeMaxAnti 2 gives a range of 15 (indices 0 to 14),
		// but at the last type (DrillNum - 1) the range stops at type * 5.
		itemRange = ((int)DataM.Instance.DrillTypeMaxAnti + 1) * 5;
		if ((int)DataM.Instance.DrillTypeMaxAnti == DataM.Instance.DrillNum - 1) {
			itemRange = (int)DataM.Instance.DrillTypeMaxAnti * 5;
		}
		RandomItem = Random.Range (0, itemRange);
		SR.sprite = DataM.Instance.ItemSpriteNoLine [RandomItem];
	}
	void HurdleMove(){
		// DOkill
		transform.DOKill ();
		// The duration is time * 0.1 + 0.2 seconds, for example 1.2 s when time is 10. OFF waits
		// exactly as long, so scoring happens as the climb ends.
		transform.DOMove (new Vector3 (X, 6.0f, 0), MGM.Instance.time*0.1f + 0.2f).SetEase(Ease.Linear);
		StartCoroutine (OFF ());
	}
	IEnumerator OFF(){
		yield return new WaitForSeconds (MGM.Instance.time*0.1f + 0.2f);
		MGM.Instance.ScoreUpdate ();
		gameObject.SetActive (false);
	}
	public void GameOver(){
		transform.DOKill ();
		StopAllCoroutines ();
	}
	private void OnTriggerEnter(Collider other){
		if (other.tag == "MINI1") {
			// game over
			MGM.Instance.Mini11GameOver ();
		}
	}
}
