/*
 * Shows tutorial hints. Activate switches to the rotation hint with its tween disabled.
 * SwitchToSwipe switches to the position hint and loops a swipe demo: four moves of 200 units
 * along -x, +x, +y and -y, each lasting the tween's duration, then the demo restarts itself.
 */
using UnityEngine;
using System.Collections;

public class TutorialPanel : MonoBehaviour {
	public static TutorialPanel instance;

	public TweenRotation rotTween;
	public TweenPosition posTween;
	public GameObject keys;
	public GameObject spaceBar;
	public UISpriteAnimation swipeAnimation;

	void Awake(){
		instance = this;
	}

	void Start(){
		spaceBar.SetActive (false);
	}

	public void Activate(){
		posTween.gameObject.SetActive (false);
		keys.SetActive (false);
		rotTween.gameObject.SetActive (true);
		rotTween.enabled = false;
	}

	public void SwitchToSwipe(){
		posTween.gameObject.SetActive (true);
		rotTween.gameObject.SetActive (false);
		rotTween.enabled = false;
		posTween.enabled = true;
		StartCoroutine (SwipeTutorial());
	}

	public IEnumerator SwipeTutorial(){
		runSwipeSequence (-200, 0);
		yield return new WaitForSeconds (posTween.duration);
		runSwipeSequence (200, 0);
		yield return new WaitForSeconds (posTween.duration);
		runSwipeSequence (0, 200);
		yield return new WaitForSeconds (posTween.duration);
		runSwipeSequence (0, -200);
		yield return new WaitForSeconds (posTween.duration);
		// The demo restarts indefinitely, until the component's coroutines are stopped or its
		// GameObject is deactivated.
		StartCoroutine (SwipeTutorial ());
	}
	/// <summary>
	/// Each swipe starts from the origin, and the sprite animation is rewound with it so its frames
	/// line up with the movement.
	/// </summary>
	private void runSwipeSequence(int x, int y) {
		swipeAnimation.Pause();
		swipeAnimation.ResetToBeginning ();
		posTween.from = Vector3.zero;
		posTween.to = new Vector3 (x, y, 0);
		posTween.ResetToBeginning();
		swipeAnimation.Play();
		posTween.Play (true);
	}
}
