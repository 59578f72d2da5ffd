// Stand-in for Prime31's Facebook plug-in for Android (Facebook sign-in and the Graph API): no Facebook service here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Sign-in is what the person at the phone does: the host or a test says who signs in at the
	/// next login dialog (SetNextLogin). With nobody set, the login fails.
	/// </summary>
	public static class FacebookAndroid
	{
		private static Dictionary<string, object> nextLogin;

		internal static Dictionary<string, object> SignedIn { get; private set; }

		/// <summary>Host/test: the person who signs in at the next login dialog.</summary>
		public static void SetNextLogin(string firstName, string lastName, string email, string pictureUrl)
		{
			nextLogin = new Dictionary<string, object>
			{
				{ "name", firstName + " " + lastName },
				{ "first_name", firstName },
				{ "last_name", lastName },
				{ "email", email },
				{ "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", pictureUrl } } } } }
			};
		}

		public static void init(bool printDebugOutput)
		{
			Debug.Log("[Facebook] init");
		}

		public static void logout()
		{
			SignedIn = null;
			Debug.Log("[Facebook] logged out");
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			Debug.Log("[Facebook] login dialog, permissions: " + string.Join(", ", permissions));
			SignedIn = nextLogin;
			nextLogin = null;
			if (SignedIn != null)
			{
				Debug.Log("[Facebook] signed in: " + SignedIn["name"]);
				PluginCallbacks.Later(FacebookManager.RaiseSessionOpened);
			}
			else
			{
				Debug.Log("[Facebook] login failed");
				PluginCallbacks.Later(() => FacebookManager.RaiseLoginFailed(new P31Error("login cancelled")));
			}
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void RaiseSessionOpened()
		{
			if (sessionOpenedEvent != null)
			{
				sessionOpenedEvent();
			}
		}

		internal static void RaiseLoginFailed(P31Error error)
		{
			if (loginFailedEvent != null)
			{
				loginFailedEvent(error);
			}
		}
	}

	/// <summary>Graph API requests. Only "me" is answered: the signed-in person's details.</summary>
	public class Facebook
	{
		public static Facebook instance { get; } = new Facebook();

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			Debug.Log("[Facebook] graph " + httpMethod + " " + graphPath);
			Dictionary<string, object> me = FacebookAndroid.SignedIn;
			string path = graphPath.Split('?')[0];
			PluginCallbacks.Later(() =>
			{
				if (path != "me")
				{
					completionHandler("unsupported graph path: " + path, null);
				}
				else if (me == null)
				{
					completionHandler("not logged in", null);
				}
				else
				{
					completionHandler(null, new Dictionary<string, object>(me));
				}
			});
		}
	}

	public enum HTTPVerb
	{
		GET,
		POST
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}
