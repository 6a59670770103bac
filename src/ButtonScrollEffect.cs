/*
 * Gives each scrolling button a depth effect. Each frame Update reads the button's world x, finds
 * which interval between ButtonInitizialize's flags it lies in, and sets local z so it comes
 * forward near the middle flag. The button's index is parsed from the "_n" suffix of its name, and
 * the start button begins at full depth. Clickability follows depth.
 */
using UnityEngine;
using UnityEngine.UI;

public enum direction{noDirection, left, right};

public class ButtonScrollEffect : MonoBehaviour {

	public float effectDepth;
	private float rightFlag;
	private float midFlag;
	private float leftFlag;

	private float startPosition;
	private float distance;

	private ButtonInitizialize buttons;
	private int id;

	private RectTransform rectTransform;
	private int startButtonIndex;

	private Button thisButton;

	// Use this for initialization
	void Start () {
		id = int.Parse (gameObject.name.Split ('_') [1]);

		buttons = GameObject.Find ("GameButtons").GetComponent<ButtonInitizialize> ();

		midFlag = buttons.MidFlag;
		rightFlag = buttons.RightFlag;
		leftFlag = buttons.LeftFlag;
		rectTransform = gameObject.GetComponent<RectTransform> ();

		startPosition = transform.position.x;
		// The gap between adjacent flags, used to scale depth linearly.
		distance = Mathf.Abs (midFlag - leftFlag);

		startButtonIndex = buttons.ButtonStartIndex;

		if (id == startButtonIndex) 
			rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, -1 * effectDepth);

		thisButton = gameObject.GetComponent<Button> ();
		// Start leaves the button with no onClick listeners.
		thisButton.onClick.RemoveAllListeners ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Only buttons pushed forward more than 150 units are interactable.
		if (Mathf.Abs (transform.localPosition.z) > 150) {
			GetComponent<Button> ().interactable = true;
		} else {
			GetComponent<Button> ().interactable = false;
		}

		int area = getAreaOfButton ();
		float current = transform.position.x;
		// getDirection also saves current as the next startPosition, so direction compares against
		// the previous frame.
		direction dir = getDirection (startPosition, current);
	
		float z = 0;

		// Area 2 lies between left and middle flags, area 3 between middle and right; depth is
		// only recomputed there, whichever way the button moves. Example: effectDepth 300,
		// distance 200, 50 from midFlag gives z = 300 - 75 = 225.
		if (area == 2) {
			if (dir == direction.noDirection) {
				float len = Mathf.Abs (transform.position.x - midFlag);
				z = effectDepth - (len * effectDepth) / distance;
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, -1 * z);
			} else {
				// While moving in area 2, depth grows from the left flag. With 50 from leftFlag,
				// distance 200 and effectDepth 300, z = 75.
				float len = Mathf.Abs (transform.position.x - leftFlag);		
				z = (len * effectDepth) / distance;
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, -1 * z);
			}
		} else if (area == 3) {
			if (dir == direction.noDirection) {
				float len = Mathf.Abs (transform.position.x - rightFlag);
				z = (len * effectDepth) / distance;
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, -1 * z);
			} else {
				float len = Mathf.Abs (transform.position.x - midFlag);
				z = effectDepth - (len * effectDepth) / distance;
				rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, -1 * z);
			}	
		}

	}

	/// <summary>
	/// Areas 1 and 4 lie outside the flags, and Update leaves z unchanged there.
	/// </summary>
	private int getAreaOfButton(){
		float x = transform.position.x;

		if (x < leftFlag)
			return 1;
		else if (x >= leftFlag && x <= midFlag)
			return 2;
		else if (x > midFlag && x <= rightFlag)
			return 3;
		else 
			return 4;
	}

	private direction getDirection(float startPos, float current){

		direction dir = direction.noDirection;

		// Any change in x counts as movement, so even a tiny move switches Update to the moving
		// formulas.
		if ((startPos - current) < 0)
			dir = direction.right;
		else if ((startPos - current) > 0)
			dir = direction.left;

		startPosition = current;

		return dir;
	}
}
