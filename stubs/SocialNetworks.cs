// Stand-in for the phone's share sheet: it prints what would be shared.
using UnityEngine;

public static class SocialNetworks
{
	public static void ShareURL(string title, string url) { UnityHost.Print("Share: " + title + " " + url); }
}
