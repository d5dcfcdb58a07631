/*
 * Posts the text of two input fields, set earlier through SetId and SetPass, as a form to url and
 * shows the reply in a scene Text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Login : MonoBehaviour {

	InputField _id, _pass; 
	public string url = "https://203.0.113.10/fartwing/game_login.php";

	public void SetId(InputField id){
		this._id = id;
	}

	public void SetPass(InputField pass){
		this._pass = pass;
	}

	public void logtest() {
		StartCoroutine (TestLogin ());
	}
	
	IEnumerator TestLogin () {

		Text mylogin = GameObject.Find ("logText").GetComponent<Text> ();
		WWWForm loginData = new WWWForm ();

		loginData.AddField ("id", _id.text);
		loginData.AddField ("pass", _pass.text);

		WWW login = new WWW (url, loginData);
		yield return login;

		// Empty or null error counts as success and shows the body; otherwise the error.
		mylogin.text = string.IsNullOrEmpty (login.error) ? login.text : login.error;
	}
}
