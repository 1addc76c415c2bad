using UnityEngine;

/// <summary>
/// Facebook calls: op 1 asks friends about the level's picture, op 2 shares the app, op 3 invites
/// friends. Each op logs in first when needed.
/// </summary>
public class fbFuns : MonoBehaviour {

	public static fbFuns fbFuns_inst;
	private int fbOp;
	private string fbImg = string.Empty;
	private string AppLnk = "http://quizgame.example/get";

	void Awake () {
		if (fbFuns_inst != null) {
			Debug.LogError ("Multiple instances of fbFuns!");
		}
		fbFuns_inst = this;
	}

	void Start () {
		// FB.Init is called once per app lifetime.
		if (!FB.IsInitialized) {
			FB.Init (fbInitDone);
		}
	}

	void fbInitDone () {
		Debug.Log ("FB init done, logged in: " + FB.IsLoggedIn);
	}

	/// <summary>
	/// Checks the login first ("chk"), then does the op, in the login's callback when it was needed.
	/// </summary>
	public void fbchkOP (int op, string image) {
		fbOp = op;
		fbImg = image;
		if (FB.IsLoggedIn) {
			fbDoOP ();
		} else {
			FB.Login ("publish_actions", fbLoginDone);
		}
	}

	void fbLoginDone (FBResult result) {
		if (FB.IsLoggedIn) {
			fbDoOP ();
		}
	}

	void fbDoOP () {
		if (fbOp == 1) {
			FB.Feed (link: AppLnk, linkName: "Can you guess this app logo?", linkCaption: "Help me find the answer!", picture: fbImg, callback: fbDone);
		} else if (fbOp == 2) {
			FB.Feed (link: AppLnk, linkName: "Can you guess app logo images?", linkCaption: "Download the app logo quiz game for free", picture: fbImg, callback: fbDone);
		} else if (fbOp == 3) {
			FB.AppRequest ("Can you guess app logo images? Play the app logo quiz with me!", "Invite Friends", fbDone);
		}
		Analytics.analy_inst.SndAnalytics (Application.loadedLevel - 1, 1, "Facebook", fbOp);
	}

	void fbDone (FBResult result) {
		Debug.Log ("Facebook op " + fbOp + " done " + result.Text);
	}
}
