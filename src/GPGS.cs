using UnityEngine;

/// <summary>
/// Sign-in and leaderboard. IntroManager sends LogIn at start; IngameManager sends SendBoardScore
/// when a run sets a new best score.
/// </summary>
public class GPGS : MonoBehaviour {

	// Filled in with the leaderboard id from the Play Console, like the ad unit id.
	private string leaderboardId = "YOUR_LEADERBOARD_ID";

	public void LogIn(){
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("GPGS LogIn " + (success ? "success" : "failed"));
		});
	}

	public void SendBoardScore(){
		Social.ReportScore ((long)float.Parse (Global.myrecord_score), leaderboardId, (bool success) => {
			Debug.Log ("GPGS SendBoardScore " + Global.myrecord_score + " " + (success ? "success" : "failed"));
		});
	}
}
