// Stand-ins for the Facebook, Twitter and game-centre plug-ins: they log each call and answer as
// a signed-in user whose action went through. Liking the page leaves the app for the page and
// comes back, as on the device.
using System;
using UnityEngine;

public class AVFacebookUnity
{
	public static readonly AVFacebookUnity Instance = new AVFacebookUnity();

	public Action OnFacebookPageLiked;
	public Action OnFacebookPageNotLiked;
	public bool PageLiked;

	public void GetUserHasLikedPage()
	{
		Debug.Log("Facebook: does the user like the page? " + (PageLiked ? "yes" : "no"));
		Action answer = PageLiked ? OnFacebookPageLiked : OnFacebookPageNotLiked;
		if (answer != null)
		{
			answer();
		}
	}

	public void LikeFacebookPage()
	{
		Debug.Log("Facebook: page liked");
		PageLiked = true;
		Engine.PauseAndResume();
	}
}

public class AVTwitterUnity
{
	public static readonly AVTwitterUnity Instance = new AVTwitterUnity();

	/// <summary>True when the follow is done in the app and onFollowed is called.</summary>
	public bool FollowUser(string userName, Action<string> onFollowed)
	{
		Debug.Log("Twitter: followed @" + userName);
		onFollowed(userName);
		return true;
	}

	/// <summary>True when the post is done in the app and onPosted is called.</summary>
	public bool PostMessage(string message, string link, string[] tags, Action onPosted)
	{
		Debug.Log("Twitter: posted \"" + message + "\" " + link);
		onPosted();
		return true;
	}
}

public static class AVGameCenterUnity
{
	public static void ShowLeaderboards()
	{
		Debug.Log("Game centre: leaderboards shown");
	}

	public static void ReportAchievement(string id, float percent)
	{
		Debug.Log("Game centre: achievement " + id + " at " + percent + "%");
	}
}
