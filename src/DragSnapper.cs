/*
 * Snaps a ScrollRect to one of itemCount evenly spaced positions, animating through SnapRect along
 * curve at speed normalized units per second. Ending a drag snaps to the nearest item. A quick
 * horizontal touch swipe, seen in Update, moves one item further. While dragging, the BoxColliders
 * of ten named slide panels are disabled. currentTarget remembers the last snap target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public enum SnapDirection{Horizontal, Vertical};

public class DragSnapper : MonoBehaviour, IEndDragHandler, IBeginDragHandler {

	public ScrollRect scrollRect;
	public AnimationCurve curve = AnimationCurve.Linear(0,0,1,1);

	public SnapDirection direction;
	public int itemCount;
	public float speed;

	private Vector2 fingerStartPos = Vector2.zero;
	private float fingerStartTime = 0.0f;
	private bool isSwipe;
	private int currentTarget;
	
	private float minSwipeDist = 50.0f;
	private float maxSwipeTime = 0.2f;

	private int target;
	private float delta;
	private float startNormal;

	void OnEnable(){
		currentTarget = -1;
		// Normalized spacing between items. For example, 5 items give 0.25.
		delta = (float)1 / (itemCount - 1);
	}

	public void OnBeginDrag (PointerEventData eventData) {
		// Stopping by name works because SnapRect is always started by name.
		StopCoroutine ("SnapRect");
		for (int i = 0; i < 10; i++)
			GameObject.Find ("Canvas").transform.FindChild("Panel 1").transform.FindChild("GameButtons").transform.FindChild("SlidePanel_" + i).transform.FindChild("SlidePanel").gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	public void OnEndDrag (PointerEventData eventData) {

		for(int i = 0; i < 10; i++)
			GameObject.Find ("Canvas").transform.FindChild("Panel 1").transform.FindChild("GameButtons").transform.FindChild("SlidePanel_" + i).transform.FindChild("SlidePanel").gameObject.GetComponent<BoxCollider>().enabled = true;

		startNormal = scrollRect.horizontalNormalizedPosition;
		// For example, a position of 0.6 with delta 0.25 gives 2.4, which rounds to item 2.
		target = Mathf.RoundToInt (startNormal / delta);

		StartCoroutine ("SnapRect", target);
	}

	void Update () {
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				case TouchPhase.Began:
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;

					StopCoroutine("SnapRect");
					break;
				case TouchPhase.Ended: {
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerStartPos).magnitude;

					startNormal = scrollRect.horizontalNormalizedPosition;
					target = Mathf.RoundToInt (startNormal / delta);

						// A swipe must last under 0.2 s and travel over 50 pixels.
						if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
							Vector2 direction = touch.position - fingerStartPos;

							Vector2 swipeType = Vector2.zero;

							// Mostly vertical swipes leave swipeType at zero and do nothing.
							if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y))
								swipeType = Vector2.right * Mathf.Sign (direction.x);

							if(swipeType.x != 0) {
								if (swipeType.x > 0.0f) {
									// Shifts only if the nearest item is still the last snap
									// target. A right swipe goes back one item, and a left swipe
									// goes forward, bounded by 0 and 7.
									if(currentTarget != -1 && target == currentTarget) {
										if(target != 0) {
											target--;
										}
										StopCoroutine("SnapRect");
										StartCoroutine("SnapRect", target);
									}
								} else {
									if(currentTarget != -1 && target == currentTarget) {
										if(target != (7)) {
											target++;
										}
										StopCoroutine("SnapRect");
										StartCoroutine("SnapRect", target);
									}
								}
							}

						}
					}
					break;
				}
			}
		}
	}

	IEnumerator SnapRect(int target) {

		currentTarget = target;
		
		float endNormal = delta * target;
		// Duration grows with distance. From 0.6 to 0.5 at speed 0.5 takes 0.2 s. A zero distance
		// makes the step infinite, so Min caps timer at 1 and the loop ends after one pass.
		float duration = Mathf.Abs((endNormal-startNormal)/speed);	
		float timer = 0;
		
		while (timer < 1.0f){
			timer = Mathf.Min(1.0f, timer + Time.deltaTime / duration);
			float value = Mathf.Lerp(startNormal, endNormal, curve.Evaluate(timer));
			if (direction == SnapDirection.Horizontal) {
				scrollRect.horizontalNormalizedPosition = value;
			} else {
				scrollRect.verticalNormalizedPosition = value;
			}
			// One interpolation step per frame.
			yield return new WaitForEndOfFrame();
		}	
	}
}
