/*
 * On click, opens the page set for the current localization language (Turkish or English) if one
 * is set. It then separately opens a mail draft when an email is set, so one click can open both.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {
	
	public string URL_TR = string.Empty;
	public string URL_EN = string.Empty;
	public string email = string.Empty;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick () {
		if (Localization.instance.currentLanguage == "Turkish")
		{
			if (!string.IsNullOrEmpty (URL_TR)) {
				
				Application.OpenURL(URL_TR);
				
			}	
		}
		else if (Localization.instance.currentLanguage == "English")
		{
			if (!string.IsNullOrEmpty (URL_EN)) {
			
				Application.OpenURL(URL_EN);
			}	
		}
		
		if (!string.IsNullOrEmpty (email)) {
			
			Application.OpenURL("mailto:" + email + "?subject=&body=");
			
		}
	}
}
