/*
 * Makes a board piece that bobs in place, can be dragged along one axis in cells of 102 local
 * units, and registers the cells it covers on the board held by the VikingManager on the object
 * named Main. setBoat records orientation and capacity and places the boat, and setBoatSpots marks
 * capacity + 1 cells, each as a seat or a plain boat cell. A press records the start position, and
 * a drag locks to its first dominant axis. A release, or dragging a free seat onto a cell where
 * spotHasViking is true, rounds the travel to whole cells and re-places the boat. Viking calls
 * occupy as seats fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boat : MonoBehaviour {

	public const int VERTICAL = 1;
	
	public const int HORIZONTAL = 2;

	/// <summary>
	/// Drag axis, VERTICAL or HORIZONTAL; -1 means no axis is locked yet, and onRelease sets it
	/// back to -1 so each drag picks its axis afresh.
	/// </summary>
	private int direction = -1;
	
	private Vector3 initialPos;
	
	private Vector3 initialLocalPos;
	
	private Vector3 screenPoint;
	
	private Vector3 offset;
	
	/// <summary>
	/// True between a handled press and its release or snap; onRelease clears it, which makes
	/// OnPress ignore a release that follows a snap.
	/// </summary>
	private bool mPressed;
	
	public int Direction {
		get { return direction; }
	}
	
	public int Orientation {
		get { return orientation; }
	}

	public int Capacity {
		get { return capacity; }
	}
	
	private VikingManager manager;
	
	public List<GameObject> neighbors;
	
	public List<Vector2> spotCoordinates;
	
	public int spotCol;
	
	public int spotRow;
	
	private int spotColTemp;
	
	private int spotRowTemp;
	
	public bool isFull;
	
	/// <summary>
	/// Bob state for Update: dist accumulates the vertical travel of the current leg and dir is
	/// that leg's direction.
	/// </summary>
	private float dist;
	
	private Vector3 dir;

	/// <summary>
	/// Seat cells as offsets from the anchor cell (spotCol, spotRow), written by setRelative for
	/// the current orientation.
	/// </summary>
	public Vector2 seat1Relative;

	public Vector2 seat2Relative;

	private bool seat1Occupied;

	private bool seat2Occupied;
	
	private int orientation;
	
	private int capacity;
	
	//Current vikings
	private int currentViking;

	void Start()
	{
		manager = GameObject.Find("Main").GetComponent<VikingManager>();
		dir = Vector3.up;
	}
	
	void Update()
	{
		// Reverses after each 0.05 units of vertical travel; at 0.05 units per second each leg
		// lasts about one second.
		if (Mathf.Abs(dist) >= 0.05f) {
			this.dist = 0f;
			dir *= -1;
			
		}
		Vector3 temp = Time.deltaTime * 0.05f * dir;
		transform.Translate(temp);
		this.dist += temp.y;
		
	}
	
	public void addToSpotCoord(int c, int r)
	{
		Vector2 temp = new Vector2(c, r);
		spotCoordinates.Add(temp);
	}

	public void setBoatSpots(int x, int y)
	{
		//Clear current spot values.
		if (spotCoordinates.Count > 0) {
			// The earlier placement stored capacity + 1 cells, so the list is walked that far to
			// reset each cell before new ones are added.
			for(int i = 0; i < capacity + 1 ; i++)
			{
				GameObject.Find("Main").GetComponent<VikingManager>().board[(int) spotCoordinates[i].x,(int) spotCoordinates[i].y].GetComponent<VikingSpot>().resetSpot();
			}
			spotCoordinates.Clear();
		}

		string type = string.Empty;

		// Orientations 1 and 2 lay cells along increasing column from (x, y), and 3 and 4 along
		// increasing row. 1 and 3 start with a boat cell followed by Seat1 and Seat2; 2 and 4
		// start with Seat1, then Seat2 when capacity is 2, and end with a boat cell. Example:
		// orientation 2 with capacity 1 gives Seat1 at x and Boat at x+1.
		switch (orientation) {
		case 1:
			for(int i = 0; i < capacity + 1 ; i++)
			{
				addToSpotCoord(x+i,y);
				type = (i == 0) ? "Boat" : ((i == 1) ? "Seat1" : "Seat2");
				setRelative(type);
				// A seat that already holds a viking is registered as a plain Boat cell, so it is
				// no longer registered as a seat.
				if((type == "Seat1" && !seat1Occupied)
				   ||(type == "Seat2" && !seat2Occupied))
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x+i,y,transform.gameObject,type);
				}
				else
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x+i,y,this.gameObject,"Boat");
				}
			}
			break;
		case 2:
			for(int i = 0; i < capacity + 1 ; i++)
			{
				addToSpotCoord(x+i,y);
				type = (i == 0) ? "Seat1" : ((i == 1) && capacity == 2) ? "Seat2" : "Boat";
				setRelative(type);
				if((type == "Seat1" && !seat1Occupied)
				   ||(type == "Seat2" && !seat2Occupied))
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x+i,y,transform.gameObject,type);
				}
				else
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x+i,y,this.gameObject,"Boat");
				}
			}
			break;
		case 3:
			for(int i = 0; i < capacity + 1 ; i++)
			{
				addToSpotCoord(x,y+i);
				type = (i == 0) ? "Boat" : ((i == 1) ? "Seat1" : "Seat2");
				if((type == "Seat1" && !seat1Occupied)
				   ||(type == "Seat2" && !seat2Occupied))
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x,y+i,transform.gameObject,type);
				}
				else
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x,y+i,this.gameObject,"Boat");
				}
				setRelative(type);
			}
			break;
		case 4:
			for(int i = 0; i < capacity + 1 ; i++)
			{
				addToSpotCoord(x,y+i);
				type = (i == 0) ? "Seat1" : ((i == 1) && capacity == 2) ? "Seat2" : "Boat";
				if((type == "Seat1" && !seat1Occupied)
				   ||(type == "Seat2" && !seat2Occupied))
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x,y+i,transform.gameObject,type);
				}
				else
				{
					GameObject.Find("Main").GetComponent<VikingManager>().placeBoatToBoard(x,y+i,this.gameObject,"Boat");
				}
				setRelative(type);
			}
			break;
		default:
			break;
		}
		// The first cell is the anchor that every seat offset is measured from; orientation must
		// be 1 to 4, or the list is empty here and indexing it throws.
		spotCol = (int) spotCoordinates[0].x;
		spotRow = (int) spotCoordinates[0].y;
	}
	/// <summary>
	/// Offsets match the cell layout in setBoatSpots: for orientation 1, Seat1 is one column past
	/// the anchor and Seat2 two; for orientation 4, Seat1 is the anchor itself and Seat2 is one row
	/// further.
	/// </summary>
	private void setRelative(string type)
	{
		switch (orientation) {
		case 1:
			if(type == "Seat1")
			{
				seat1Relative = new Vector2(1,0);
			}
			else if( type == "Seat2")
			{
				seat2Relative = new Vector2(2,0);
			}
			break;
		case 2:
			if(type == "Seat1")
			{
				seat1Relative = new Vector2(0,0);
			}
			else if( type == "Seat2")
			{
				seat2Relative = new Vector2(1,0);
			}
			break;
		case 3:
			if(type == "Seat1")
			{
				seat1Relative = new Vector2(0,1);
			}
			else if( type == "Seat2")
			{
				seat2Relative = new Vector2(0,2);
			}
			break;
		case 4:
			if(type == "Seat1")
			{
				seat1Relative = new Vector2(0,0);
			}
			else if( type == "Seat2")
			{
				seat2Relative = new Vector2(0,1);
			}
			break;
		default:
			break;
		}
	}

	public void CheckIsFull()
	{
		// Full only when every child has at least one child of its own; the first empty child
		// clears the flag and stops the loop. With no children the flag is left unchanged.
		for (int i = 0; i < this.transform.childCount; i++) 
		{
			if(this.transform.GetChild(i).childCount == 0)
			{
				isFull = false;
				break;
			}
			else
			{
				isFull = true;
			}
		}
	}
	
	public void setBoat(int orient,int cap, int x, int y)
	{
		spotCoordinates = new List<Vector2>();
		this.capacity = cap;
		this.orientation = orient;
		// With any capacity other than 2 there is no second seat, so it is marked occupied and
		// setBoatSpots and OnDrag never treat it as free.
		seat2Occupied = (this.capacity == 2) ? false : true;
		GameObject.Find("Main").GetComponent<VikingManager>().bringItOn(this.transform.gameObject);
		GameObject.Find("Main").GetComponent<VikingManager>().placeToSpot(gameObject.transform.gameObject,x,y);
	}
	
	private void OnPress(bool isPressed) {
		// A release after the boat has already snapped into place is not a second move.
		if(!isFull && (isPressed || mPressed))
		{
			mPressed = isPressed;
			
			if (isPressed) {
				spotColTemp = spotCol;
				
				spotRowTemp = spotRow;
				
				initialPos = gameObject.transform.position;
				
				// Screen depth and cursor offset are taken at press time so OnDrag can map the
				// cursor back to world space at the same depth and keep the grab point under the
				// cursor.
				screenPoint = Camera.allCameras[0].WorldToScreenPoint(gameObject.transform.position);
				
				offset = gameObject.transform.position - Camera.allCameras[0].ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				
				initialLocalPos = gameObject.transform.localPosition;
				
				GameObject.Find("Main").GetComponent<VikingManager>().removeFromSlots(this);
			} else {
				onRelease ();
			}
		}
	}

	public void onRelease()
	{
		if (direction == VERTICAL) {
			// Distance is rounded to whole 102-unit cells: for dist 160 the quotient is 1 and the
			// remainder 58 exceeds 51, giving 2; for dist -140 the remainder is 38, giving 1. A
			// drop in local y raises the row index.
			float dist = initialLocalPos.y - gameObject.transform.localPosition.y;
			
			int spotDif = Mathf.Abs ((int)dist)/102;

			if(Mathf.Abs(dist%102f) > 102.0f/2f)
			{
				spotDif++;
			}
			if (dist > 0)
			{
				spotRow += spotDif;
			}
			else
			{
				spotRow -= spotDif;
			}

		} else if (direction == HORIZONTAL) {
			
			float dist = initialLocalPos.x - gameObject.transform.localPosition.x;

			int spotDif = Mathf.Abs ((int)dist)/102;

			if(Mathf.Abs(dist%102f) > 102.0f/2f)
			{
				spotDif++;
			}
			// Here a positive dist is a move toward lower local x, which lowers the column.
			if (dist > 0)
			{
				spotCol -= spotDif;
			}
			else
			{
				spotCol += spotDif;
			}
		}
		
		gameObject.GetComponent<AudioSource>().clip = Resources.Load ("Vikings_3bii_BoatPlacement", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource> ().Play ();
		
		// When no axis was locked the spot is unchanged, so the boat is re-placed at its old cell
		// and still counts as a move below.
		GameObject.Find ("Main").GetComponent<VikingManager>().placeToSpot (gameObject.transform.gameObject, spotCol, spotRow);

		direction = -1;
		mPressed = false;
		GameObject.Find ("Main").GetComponent<VikingManager>().currentMove++;
	}
	
	void OnDrag(Vector2 delta) {
		if (!isFull && mPressed) {

			if(!gameObject.GetComponent<AudioSource>().isPlaying)
			{
				gameObject.GetComponent<AudioSource>().clip = Resources.Load ("Vikings_3bi_BoatSlidingLoop", typeof(AudioClip)) as AudioClip;
				GetComponent<AudioSource> ().Play ();
			}

			// Track the movement of the mouse and formulate a position
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.allCameras[0].ScreenToWorldPoint(curScreenPoint) + offset;

			// The axis is fixed by the first drag whose x and y travel differ; an exact tie leaves
			// it unlocked until a later drag event.
			if (direction == -1) {
				Vector3 temp = curPosition - this.initialPos;
				
				if (Mathf.Abs(temp.x) > Mathf.Abs(temp.y)) {
					
					direction = HORIZONTAL;
					
				} else if (Mathf.Abs(temp.y) > Mathf.Abs(temp.x)) {
					
					direction = VERTICAL;
				}
			}
			
			
			if (direction == HORIZONTAL) {
				// Bounds arrive as a Vector4: x and y are the upper and lower limits for
				// horizontal position, z and w for vertical. A cursor outside them leaves the boat
				// where it was instead of clamping it.
				if(curPosition.x < manager.getBoardBounds(this).x
				   && curPosition.x > manager.getBoardBounds(this).y)
				{
					
					transform.position = new Vector3(curPosition.x, 
					                                 transform.position.y, 
					                                 transform.position.z);
				}
				// Same rounding as onRelease, but stored in the temp fields, so the committed spot
				// changes only on release or snap.
				float dist = initialLocalPos.x - gameObject.transform.localPosition.x;

				int spotDif = Mathf.Abs ((int)dist)/102;
				
				if(Mathf.Abs(dist%102f) > 102.0f/2f)
				{
					spotDif++;
				}
				if (dist > 0)
				{
					spotColTemp = spotCol - spotDif;
				}
				else
				{
					spotColTemp = spotCol + spotDif;
				}
			} 
			else if (direction == VERTICAL) {
				if(curPosition.y < manager.getBoardBounds(this).z
				   && curPosition.y > manager.getBoardBounds(this).w)
				{
					
					transform.position = new Vector3(transform.position.x,
					                                 curPosition.y, 
					                                 transform.position.z);
				}
				
				float dist = initialLocalPos.y - gameObject.transform.localPosition.y;

				int spotDif = Mathf.Abs ((int)dist)/102;
				
				if(Mathf.Abs(dist%102f) > 102.0f/2f)
				{
					spotDif++;
				}
				if (dist > 0)
				{
					spotRowTemp = spotRow + spotDif;
				}
				else
				{
					spotRowTemp = spotRow - spotDif;
				}
			}

			//if one of the seats has the viking
			if(!seat1Occupied && GameObject.Find("Main").GetComponent<VikingManager>().spotHasViking(spotColTemp + (int)seat1Relative.x, 
           																		          				 spotRowTemp + (int)seat1Relative.y))
			{
				//snap into the place
				onRelease();
			}
			// mPressed is checked again because a Seat1 snap above has already run onRelease;
			// without it the same drag would be released twice.
			if(mPressed && !seat2Occupied && GameObject.Find("Main").GetComponent<VikingManager>().spotHasViking(spotColTemp + (int)seat2Relative.x, 
			                                                                                         spotRowTemp + (int)seat2Relative.y))
			{
				//snap into the place
				onRelease();
			}
		}
	}

	/// <summary>
	/// Assigning a parent keeps the world transform and so rewrites localScale; restoring the saved
	/// value keeps the child's original local scale under the boat.
	/// </summary>
	public void bringItOn(GameObject obj)
	{
		Vector3 temp = obj.transform.localScale;
		
		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = temp;
	}

	/// <summary>
	/// Occupies a seat with a viking
	/// </summary>
	/// <param name="type">Seat type.</param>
	public void occupy(string type)
	{
		// isFull becomes true when the count reaches capacity, after which OnPress and OnDrag
		// ignore this boat.
		currentViking++;
		if(currentViking == capacity)
		{
			isFull = true;
		}

		if(type == "Seat1")
		{
			seat1Occupied = true;
		}
		else if(type == "Seat2")
		{
			seat2Occupied = true;
		}



	}

	
}
