using UnityEngine;

/// <summary>
/// Holds an animation callback target; the handler currently performs nothing.
/// </summary>
public class AnimationEvents : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void disableAnimation(){
	}
}
