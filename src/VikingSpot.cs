/*
 * Represents one board cell: it holds the cell's column and row, whether it is occupied, the
 * occupant's type string and the occupant object.
 */
using UnityEngine;

public class VikingSpot : MonoBehaviour
{
	public bool isFull;

	public int col;

	public int row;

	public string type;

	private GameObject on;

	public GameObject On => on;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool getIsFull()
	{
		return isFull;
	}

	/// <summary>
	/// Marks the spot full with the given occupant; resetSpot undoes all three fields.
	/// </summary>
	public void setType(string t, GameObject g)
	{
		type = t;
		on = g;
		isFull = true;
	}

	public void createSpot(int x, int y, Vector3 pos)
	{
		// Reparents under Panel first, so the given position applies in the panel's space.
		GameObject.Find("Main").GetComponent<VikingManager>().bringItOn(transform.gameObject);
		transform.name = "Spot";
		col = x;
		row = y;
		isFull = false;
		transform.localPosition = pos;
	}

	public void resetSpot()
	{
		isFull = false;
		type = null;
		on = null;
	}
}
