// Stands in for the Firebase plug-in's authentication object (Java, reached through AndroidJavaObject): signs in
// this machine's local Google player, answering the script by SendMessage as the plug-in does by UnitySendMessage.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace FirebasePlugin
{
	[JavaClass("com.magneticpuzzle.firebase.FirebaseUnityAuth")]
	public class FirebaseUnityAuth
	{
		// the Google account signed in on this machine
		const string LocalGoogleAccount = "local.player";

		string m_userUID = string.Empty;

		public void loginGoogle(string webClientId, string objectName, string successMethod, string failedMethod)
		{
			GameObject.Find(objectName).SendMessage(successMethod, "google-token:" + LocalGoogleAccount + ":" + webClientId);
		}

		public void silentLoginGoogle(string webClientId, string objectName, string successMethod, string failedMethod)
		{
			loginGoogle(webClientId, objectName, successMethod, failedMethod);
		}

		public void loginWithGoogleAccessToken(string accessToken, string objectName, string method)
		{
			// the Firebase user of a Google token: the same token gives the same id
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(accessToken));
			m_userUID = Convert.ToHexString(hash).Substring(0, 28);
			GameObject.Find(objectName).SendMessage(method, "SUC_SIGN_IN");
		}

		public string GetFirebaseUserUID()
		{
			return m_userUID;
		}

		public void logout()
		{
			m_userUID = string.Empty;
		}
	}
}
