/*
 * Opens the system browser on a Twitter URL that carries the URL-escaped text as its status.
 */
using UnityEngine;

public static class Twitter 
{
	static void tweet(string text){
		string escaped_text = WWW.EscapeURL(text);
		string url = "http://twitter.com/?status="+escaped_text;
		Debug.Log(text);
		Application.OpenURL(url);
	}

	public static void Tweet(string text){
		tweet(text);
	}
}
