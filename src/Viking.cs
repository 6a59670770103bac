/*
 * Represents a viking on the 6 by 6 board that joins an adjacent boat seat. checkYourself looks at
 * the four neighbouring cells for a seat and remembers it. toBoat, reached through OnPress when
 * hovered or through getBoatAnim, moves the viking into that seat, tells the boat and the
 * VikingManager, and starts a drop animation. Update watches sprite names to remove the splash
 * clone and to freeze the drop animation on a still frame.
 */
using UnityEngine;

public class Viking : MonoBehaviour {

	public bool placed;
	
	public int Col;
	
	public int Row;
		
	private bool hovered;
	
	//current spot
	private VikingSpot currentSpot;
	
	private bool getBoatAnimActive = false;

	private bool dropAnimActive = false;
	
	private GameObject waterAnimation;

	// Use this for initialization
	void Start () {
		gameObject.transform.FindChild("Circle").gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		// The clone is destroyed once its non-looping rising animation shows the named final
		// frame.
		if(getBoatAnimActive && waterAnimation.GetComponent<UISprite>().spriteName.Equals("yukselme0031"))
		{
			getBoatAnimActive = false;
			Destroy(waterAnimation);
		}
		// On the named drop frame the animator is removed and a still sprite is set back at a
		// fixed resting offset.
		if(dropAnimActive && transform.FindChild("Animation").GetComponent<UISprite>().spriteName.Equals("dusme0008"))
		{
			dropAnimActive = false;
			Destroy(transform.FindChild("Animation").GetComponent<UISpriteAnimation>());
			transform.FindChild("Animation").GetComponent<UISprite>().spriteName = "viking20001";
			transform.FindChild("Animation").GetComponent<UISprite>().MakePixelPerfect();
			transform.FindChild("Animation").localPosition = new Vector3(0f,22f,0f);
		}
	}
	
	public void Create(int x, int y,GameObject[,] board)
	{

		GameObject.Find("Main").GetComponent<VikingManager>().bringItOn(this.transform.gameObject);
		GameObject.Find("Main").GetComponent<VikingManager>().placeToSpot(gameObject.transform.gameObject,x,y);
		setSpot(x,y);
		placed = false;
	}
	
	public string checkYourself()
	{
		// Neighbours are tried in a fixed order (row + 1, row - 1, column + 1, column - 1), and
		// the first seat found wins; a viking already placed finds none.
		if (!placed) {
			string temp = check (Col, Row + 1);
			if (temp != string.Empty)
				return temp;
			
			temp = check (Col, Row - 1);
			if (temp != string.Empty)
				return temp;
			
			temp = check (Col + 1, Row);
			if (temp != string.Empty)
				return temp;
			
			temp = check (Col - 1, Row);
			if (temp != string.Empty)
				return temp;
		}
		return string.Empty;
		
	}
	
	private string check(int c, int r)
	{
		// Cells outside 0 to 5 on either axis return no match, so vikings on the edge skip
		// neighbours that do not exist.
		if ( c < 0 || c > 5 || r < 0 || r > 5) {
			return string.Empty;
		}
		
		VikingSpot spot = GameObject.Find ("Main").GetComponent<VikingManager> ().board [c, r].GetComponent<VikingSpot> ();
		
		if(spot.On != null)
		{
			if(spot.type == "Seat1" || spot.type == "Seat2")
			{
				// Remembering the spot is a side effect that toBoat depends on, so checkYourself
				// must find a seat before toBoat is called.
				currentSpot = spot;
				return spot.type;
			}
		}
		
		return string.Empty;
	}

	public void toBoat()
	{
		placed = true;
		// The viking is parented to the boat child named like the seat type and centred on it.
		transform.parent = currentSpot.On.transform.FindChild(currentSpot.type);
		transform.localPosition = new Vector3(0,0,0);
		currentSpot.On.GetComponent<Boat>().occupy(currentSpot.type);

		// The Animation child is offset up 100 and left 11 so the drop starts above the seat;
		// Update later sets it to a fixed position.
		Vector3 temp = transform.FindChild ("Animation").localPosition;
		temp.y += 100;
		temp.x -= 11;
		transform.FindChild ("Animation").localPosition = temp;

		dropAnimActive = true;

		Destroy(transform.FindChild("Animation").GetComponent<UISpriteAnimation>());
		UISpriteAnimation dropAnimation = transform.FindChild ("Animation").gameObject.AddComponent<UISpriteAnimation> ();
		dropAnimation.framesPerSecond = 6;
		dropAnimation.loop = false;
		dropAnimation.namePrefix = "dusme0";
		GetComponent<AudioSource> ().Play ();
		// Col and Row are not changed here, so the manager receives the viking's old cell together
		// with the boat and its anchor cell.
		GameObject.Find("Main").GetComponent<VikingManager>().vikingPlaced(Col,Row,currentSpot.On, currentSpot.On.GetComponent<Boat>().spotCol, currentSpot.On.GetComponent<Boat>().spotRow);
	}

	public void setSpot(int c, int r)
	{
		Col = c;
		Row = r;
	}
	
	void bringItOn(GameObject obj)
	{
		Vector3 temp = obj.transform.localScale;
		
		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = temp;
	}
	
	public void hover()
	{
		hovered = true;
		gameObject.transform.FindChild("Circle").gameObject.SetActive(true);
	}
	
	public void unhover()
	{
		hovered = false;
		gameObject.transform.FindChild("Circle").gameObject.SetActive(false);
	}
	
	public void OnPress()
	{
		if(hovered)
		{
			GameObject.Find("Main").GetComponent<VikingManager>().UnhowerAllVikings();
			getBoatAnimActive = true;
			// The splash clone sits beside the viking, 100 units higher, and loses its press,
			// collider and animation behaviours so it cannot be clicked or act as a viking. placed
			// is set before toBoat so checkYourself no longer offers a seat.
			waterAnimation = (GameObject) Instantiate(transform.FindChild("Animation").gameObject);
			waterAnimation.transform.parent = transform.parent;
			Vector3 temp = this.transform.localPosition;
			temp.y += 100;
			waterAnimation.transform.localPosition = temp;
			Destroy(waterAnimation.GetComponent<VikingPressed>());
			Destroy(waterAnimation.GetComponent<BoxCollider>());
			Destroy(waterAnimation.GetComponent<AnimateViking>());
			placed = true;
			waterAnimation.GetComponent<UISpriteAnimation>().loop = false;
			waterAnimation.GetComponent<UISpriteAnimation>().namePrefix = "yukselme0";
			toBoat();

		}
	}

	/// <summary>
	/// Same steps as OnPress, without the hover check and without unhovering the other vikings.
	/// </summary>
	public void getBoatAnim () {
		getBoatAnimActive = true;
		waterAnimation = (GameObject) Instantiate(transform.FindChild("Animation").gameObject);
		waterAnimation.transform.parent = transform.parent;
		Vector3 temp = this.transform.localPosition;
		temp.y += 100;
		waterAnimation.transform.localPosition = temp;
		Destroy(waterAnimation.GetComponent<VikingPressed>());
		Destroy(waterAnimation.GetComponent<BoxCollider>());
		Destroy(waterAnimation.GetComponent<AnimateViking>());
		placed = true;
		waterAnimation.GetComponent<UISpriteAnimation>().loop = false;
		waterAnimation.GetComponent<UISpriteAnimation>().namePrefix = "yukselme0";
		toBoat();
	}
}
