using UnityEngine;

public class DestroyAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Destroy() {
		if (GameObject.Find ("BackgroundAnims") != null) {
			// Calls Object.Destroy, not this method; removal happens after the current frame.
			Destroy (GameObject.Find ("BackgroundAnims"));
		}
	}
}
