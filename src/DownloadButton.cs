using UnityEngine;
using TapjoyUnity;

public class DownloadButton : MonoBehaviour {

	private string url = "market://search?q=belteno";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// type 1 also records a Tapjoy event before opening the store page.
	/// </summary>
	public void openApplication(int type = 0){
		if (type == 1) {
			Tapjoy.TrackEvent ("Download Sinaptik");
		}
		Application.OpenURL (url);
	}

	public void setUrl(string url){
		this.url = url;
	}
}
