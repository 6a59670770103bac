/*
 * Turns press-down events on this object into a press on the Viking at or above it; releases are
 * ignored.
 */
using UnityEngine;

public class VikingPressed : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			gameObject.GetComponentInParent<Viking>().OnPress();
		}
	}
}
