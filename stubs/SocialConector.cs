// Stand-in for the social posting plug-in: it prints the post and talks to no network.
using UnityEngine;

public static class SocialConector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType service, string text, string url)
	{
		Engine.Out.WriteLine("post " + service + ": " + text + " " + url);
	}
}
