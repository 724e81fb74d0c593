// Stand-in for the SocialConnector plugin: prints what it would share.
using System.IO;
using UnityEngine;

namespace SocialConnector
{
	public class SocialConnector
	{
		public static void Share (string text, string url, string textureUrl) {
			Debug.Log("Share: " + text + " " + url + (textureUrl == null ? "" : " 画像 " + textureUrl + (File.Exists(textureUrl) ? " (あり)" : " (なし)")));
		}
	}
}
