/*
 * Uploads a local XML log to a server. LogManual builds a query string from profile values stored
 * in PlayerPrefs and starts UploadFileCo. That coroutine reads the file, posts it as form data
 * and, if the upload succeeds, saves and displays the upload date.
 */
using UnityEngine;
using System.Collections;

public class LogToServer : MonoBehaviour {

	public string fileNameLog;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnClick () {
	}
	
	public IEnumerator UploadFileCo(string fileNameLog, string uploadURL)
	{
		//local file 
		
		
		WWW localFile = new WWW("file:///" + getPathLog());
		// The file path comes from the fileNameLog field through getPathLog. Any read error ends
		// the coroutine without posting anything.
		yield return localFile;
		if (localFile.error == null)
		{
		}
		else{
			yield break; // stop the coroutine here
		}
		
		
		// create the form for posting
		WWWForm postForm = new WWWForm();
		postForm.AddBinaryData("log",localFile.bytes, "log", "text/xml");
		
		// upload
		WWW upload = new WWW(uploadURL, postForm);
		yield return upload;
		if (upload.error == null)
		{
						
			// The date is saved as a day/month/year string, which the LogDate label then shows. A
			// failed upload leaves both the saved date and the label unchanged.
			PlayerPrefs.SetString("LogDate", System.DateTime.Now.ToString("dd/MM/yyyy"));
			GameObject.Find("LogDate").transform.FindChild("LogLabel").GetComponent<UILabel>().text = PlayerPrefs.GetString("LogDate");
			
		}
	}
	
	private string getPathLog()
	{
		return Application.persistentDataPath + "/" + fileNameLog + ".xml";
	}
	
	public void LogManual()
	{
		// User fields are URL-escaped.
		string url = "http://uploads.example/braingames/upload.php?name="+WWW.EscapeURL(PlayerPrefs.GetString("name"))+"&email="+
			WWW.EscapeURL(PlayerPrefs.GetString("email"))+
			"&id="+WWW.EscapeURL(PlayerPrefs.GetString("UserId"))+
			"&gender="+WWW.EscapeURL(PlayerPrefs.GetString("gender"))+"&birthday="+
			WWW.EscapeURL(PlayerPrefs.GetString("birthday"))+
			"&education="+WWW.EscapeURL(PlayerPrefs.GetString("education"));

		StartCoroutine (UploadFileCo (fileNameLog, url));
	}
	
	
}
