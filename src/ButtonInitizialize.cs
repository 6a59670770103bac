/*
 * Lays out itemCount buttons in a row inside this RectTransform and sizes the row to fit them plus
 * end margins. It records the x of button 0 (mid), of button 1 (right) and a mirrored left point
 * for ButtonScrollEffect to read. The work runs in Awake so the values exist before other Start
 * methods.
 */
using UnityEngine;

public class ButtonInitizialize : MonoBehaviour {

	public int itemCount;
	public float spaceBetween;
	public float buttonWidth;

	public float targetH;
	public GameObject item;
	public GameObject offsetObject;
	public string objectName;
	public int topOffset;

	private RectTransform rectT;
	private float offsetFromEnds;
	private float targetW;

	private float midFlag = -31;
	private float leftFlag = -31;
	private float rightFlag = -31;

	private int midButtonIndex;

	private GameObject[] buttons;

	// Use this for initialization
	void Awake () {

		rectT = gameObject.GetComponent<RectTransform>();

		// End margin that centers the first and last buttons under offsetObject. A 400-wide
		// offsetObject with 100-wide buttons gives 150.
		offsetFromEnds = offsetObject.GetComponent<RectTransform>().rect.width / 2 - buttonWidth / 2;
		// For example, 3 buttons 100 wide, 20 apart, with margin 150 give 300 + 40 + 300 = 640.
		targetW = buttonWidth * itemCount + ( itemCount - 1 ) * spaceBetween + 2 * offsetFromEnds;

		rectT.sizeDelta = new Vector2 (targetW, targetH);

		// Both branches give the same position and start index 0.
		if ((itemCount % 2) == 0) {
			rectT.anchoredPosition = new Vector2 (targetW / 2 - (offsetFromEnds + buttonWidth / 2), topOffset);
			midButtonIndex = 0;
		} else {
			rectT.anchoredPosition = new Vector2 (targetW / 2 - (offsetFromEnds + buttonWidth / 2), topOffset);
			midButtonIndex = 0;
		}

		buttons = new GameObject[itemCount];

		for (int i = 0; i < itemCount; i++) {
			// Buttons are found by the prefix of item's name before '_'. Item "Game_5" finds
			// "Game_0", "Game_1" and so on, which must all exist.
			buttons [i] = GameObject.Find (item.name.Split ('_') [0] + "_" + i);

			if (i == 0) {
				buttons[i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (offsetFromEnds, 0);
			} else {
				buttons[i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 ((spaceBetween * i + offsetFromEnds + i * buttonWidth), 0);
			}
		}

		// Index 1 is read here, so at least two buttons are needed. leftFlag mirrors rightFlag
		// around midFlag.
		midFlag = buttons [midButtonIndex].transform.position.x;
		rightFlag = buttons [midButtonIndex + 1].transform.position.x;

		float temp = rightFlag - midFlag;
		leftFlag = midFlag - temp;
	}

	public float MidFlag {
		get {
			return midFlag;
		}
	}

	public float LeftFlag {
		get {
			return leftFlag;
		}
	}

	public float RightFlag {
		get {
			return rightFlag;
		}
	}

	public int ButtonStartIndex {
		get {
			return midButtonIndex;
		}
	}
}
