/*
 * Animates one burst item in the second mini-game. On enable it takes a random unlocked sprite and
 * x position, scales up from 10 to 60 and is flung upward with a random impulse and spin. It then
 * fades out and disables itself 0.6 seconds later. SpriteRangeInit sets how many sprites it may
 * pick from, so it must run before the enable that should use the new range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MG2Item : MonoBehaviour {
	private SpriteRenderer SR;
	private Rigidbody2D rb2D;
	// rotate 
	private float R;
	// sprite
	private int RN;
	// x position
	private float X;
	private int itemRange;
	private float BoxX;
	private float BoxY;
	private void Awake () {
		SR = GetComponent<SpriteRenderer>();
		rb2D = GetComponent<Rigidbody2D> ();
	}
	private void OnEnable(){
		BoxX = Random.Range (-0.3f, 0.3f);
		BoxY = Random.Range (0.5f, 1.5f);
		R = Random.Range (-10f, 10f);
		// Until SpriteRangeInit has run, itemRange is 0, and the integer Random.Range then returns
		// 0, so the first sprite is used.
		RN = Random.Range (0, itemRange);
		SR.sprite = DataM.Instance.ItemSpriteNoLine [RN];
		X = Random.Range (-2f, 2f);
		transform.position = new Vector3 (X, -1f, 0f);
		// The alpha is reset because the previous life ended with a fade to transparent.
		SR.color = Color.white;
		SizeUp ();
		StartCoroutine (MG2ItemDestroy ());
	}
	void SizeUp(){
		transform.localScale = new Vector3 (10f, 10f, 0f);
		transform.DOScale (60f, 0.3f);
		rb2D.AddForce(new Vector3 (BoxX ,BoxY, 0f) * 7f, ForceMode2D.Impulse);
		rb2D.AddTorque (R, ForceMode2D.Impulse);
	}
	IEnumerator MG2ItemDestroy(){
		yield return new WaitForSeconds (0.4f);
		SR.DOColor (new Color (1f, 1f, 1f, 0f), 0.2f);
		yield return new WaitForSeconds (0.2f);
		gameObject.SetActive (false);
	}
	public void SpriteRangeInit(){
		int drillType = MGM.Instance.MainDrill;
		// The drill type is clamped to the last one, then five sprites are allowed per type. At
		// the last type the range stops at type * 5; for example, DrillNum 20 gives 19 * 5 = 95.
		if (drillType >= DataM.Instance.DrillNum) {
			drillType = DataM.Instance.DrillNum - 1;
		}
		itemRange = (drillType + 1) * 5;
		if (drillType == DataM.Instance.DrillNum - 1) {
			itemRange = drillType * 5;
		}
	}
}
