/*
 * Sets the first camera's orthographic size at startup from a table of known aspect ratios, and
 * makes sure PlayerPrefs has a GameCount entry. Both setCameraSize overloads round the aspect
 * ratio to two decimals and compare it with fixed values. The overload that takes an int uses
 * larger sizes and ignores its argument. An aspect ratio not in the table leaves the size
 * unchanged.
 */
using UnityEngine;

public class SetCamera : MonoBehaviour {
	
	public bool testingDevice;
	
	private string uploadText;
	
	void Start () {
		setCameraSize();
		CountStart();
	}
	
	void Update () {

	}
	
	public void setCameraSize(int i){
		int num = Mathf.RoundToInt(Camera.allCameras[0].aspect * 100);
		float aspect = num / 100.0f;
		
		if (aspect == 1.5f){ //3:2
			Camera.allCameras[0].orthographicSize = 1.99f;
		}
		else if (aspect == 1.67f){ //16:10
			Camera.allCameras[0].orthographicSize = 1.92f;
		}
		else if (aspect == 1.78f){ //16:9
			Camera.allCameras[0].orthographicSize =  1.8f;
		}
		else if (aspect == 1.71f){ //1.71
			Camera.allCameras[0].orthographicSize =  1.87f;
		}
		else if (aspect == 1.6f){ //8:5=> 1.6
			Camera.allCameras[0].orthographicSize =  1.99f;
		}
		else if (aspect == 1.33f){ // 4:3=>1.33
			Camera.allCameras[0].orthographicSize =  1.99f;
		}
		else if (aspect == 1.7f){ //17:10
			Camera.allCameras[0].orthographicSize =  3.76f;
		}
		else if (aspect == 1.66f){ //5:3
			Camera.allCameras[0].orthographicSize =  3.85f;
		}
		
		else if (aspect == 0.56f){ //1080x1920 - 9:16
			Camera.allCameras[0].orthographicSize =  3.85f;
		}
		
			
				
	}
	public void setCameraSize(){
		int num = Mathf.RoundToInt(Camera.allCameras[0].aspect * 100);
		// For example, 1920x1080 gives 1.7778, which becomes 177.78, rounds to 178 and yields
		// 1.78f, so the size is 0.96.
		float aspect = num / 100.0f;
		
		if (aspect == 1.5f){ //3:2
			Camera.allCameras[0].orthographicSize = 1.07f;
		}
		else if (aspect == 1.67f){ //16:10
			Camera.allCameras[0].orthographicSize = 1.02f;
		}
		else if (aspect == 1.78f){ //16:9
			Camera.allCameras[0].orthographicSize =  0.96f;
		}
		else if (aspect == 1.71f){ //1.71
			Camera.allCameras[0].orthographicSize =  1f;
		}
		else if (aspect == 1.6f){ //8:5=> 1.6
			Camera.allCameras[0].orthographicSize =  1.06f;
		}
		else if (aspect == 1.33f){ // 4:3=>1.33
			Camera.allCameras[0].orthographicSize =  1.065f;
		}
		else if (aspect == 1.7f){ //17:10
			Camera.allCameras[0].orthographicSize =  1.88f;
		}
		else if (aspect == 1.66f){ //5:3
			Camera.allCameras[0].orthographicSize =  1.92f;
		}
	}
	
	
	
	private void CountStart()
	{		
		// A stored nonzero count is left alone; a missing or zero key is written as 0.
		if (PlayerPrefs.GetInt("GameCount", 0) != 0)  
		{
			
		}
		else
		{
			PlayerPrefs.SetInt("GameCount", 0);
		}
	}
	
}
