// Stand-in for the Facebook SDK (FB), a sign-in service, so plain: it prints
// what would be posted or asked and calls back.
using UnityEngine;

public delegate void InitDelegate ();
public delegate void FacebookDelegate (FBResult result);

public class FBResult { public string Text = string.Empty; }

public static class FB {
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init (InitDelegate onInitComplete) {
		IsInitialized = true;
		Engine.Print ("Facebook: init");
		onInitComplete ();
	}
	/// <summary>
	/// Login always succeeds at once here and calls back straight away. In the SDK the user can
	/// cancel, and the callback comes later.
	/// </summary>
	public static void Login (string scope, FacebookDelegate callback) {
		IsLoggedIn = true;
		Engine.Print ("Facebook: login (" + scope + ")");
		callback (new FBResult ());
	}
	public static void Logout () { IsLoggedIn = false; Engine.Print ("Facebook: logout"); }
	public static void Feed (string link = "", string linkName = "", string linkCaption = "", string picture = "", FacebookDelegate callback = null) {
		Engine.Print ("Facebook: feed \"" + linkName + "\" \"" + linkCaption + "\" picture " + picture + " link " + link);
		if (callback != null) callback (new FBResult ());
	}
	public static void AppRequest (string message, string title = "", FacebookDelegate callback = null) {
		Engine.Print ("Facebook: app request \"" + title + "\" \"" + message + "\"");
		if (callback != null) callback (new FBResult ());
	}
}
