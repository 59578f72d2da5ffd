// Stand-in for Prime31's Etcetera plug-in for Android (the phone's alerts, progress dialog, review prompt, share sheet, mail composer and local notifications).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Each dialog is printed as the person at the phone would see it. The last alert or review
	/// prompt stays open until the host or a test answers it with AnswerDialog, which raises the
	/// event the game waits for.
	/// </summary>
	public static class EtceteraAndroid
	{
		private const string RateButton = "Rate It Now";
		private const string LaterButton = "Remind Me Later";
		private const string NeverButton = "No, Thanks";

		private static string[] openButtons = new string[0];
		private static bool openIsReview;
		private static int lastNotificationId;

		/// <summary>"title: message" of the open alert or review prompt, null when none is open.</summary>
		public static string OpenDialogText { get; private set; }

		/// <summary>Buttons of the open alert or review prompt, empty when none is open.</summary>
		public static string[] OpenDialogButtons
		{
			get { return (string[])openButtons.Clone(); }
		}

		/// <summary>Notifications scheduled since the last cancelAllNotifications.</summary>
		public static readonly List<(string title, long seconds)> ScheduledNotifications = new List<(string title, long seconds)>();

		/// <summary>
		/// The person taps buttonText on the open dialog. False when no open dialog has that button.
		/// </summary>
		public static bool AnswerDialog(string buttonText)
		{
			if (Array.IndexOf(openButtons, buttonText) < 0)
			{
				return false;
			}
			bool isReview = openIsReview;
			Debug.Log("[Alert] tapped [" + buttonText + "]");
			OpenDialogText = null;
			openButtons = new string[0];
			if (!isReview)
			{
				EtceteraAndroidManager.RaiseAlertButtonClicked(buttonText);
			}
			else
			{
				EtceteraAndroidManager.RaiseReviewAnswer(buttonText == RateButton, buttonText == LaterButton);
			}
			return true;
		}

		private static void Open(bool isReview, string title, string message, params string[] buttons)
		{
			buttons = Array.FindAll(buttons, button => !string.IsNullOrEmpty(button));
			OpenDialogText = title + ": " + message;
			openButtons = buttons;
			openIsReview = isReview;
			Debug.Log("[Alert] " + OpenDialogText + " [" + string.Join("] [", buttons) + "]");
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, string.Empty);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Open(false, title, message, positiveButton, negativeButton);
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore = false)
		{
			Open(true, title, message, RateButton, LaterButton, NeverButton);
		}

		public static void showProgressDialog(string title, string message)
		{
			Debug.Log("[Progress] " + title + ": " + message);
		}

		public static void hideProgressDialog()
		{
			Debug.Log("[Progress] hidden");
		}

		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string pathToImage = null)
		{
			Debug.Log("[Share] " + chooserTitle + " | " + subject + " | " + text + (pathToImage == null ? string.Empty : " | " + pathToImage));
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			Debug.Log("[Email] to " + toAddress + " | " + subject + " | " + text);
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
		{
			ScheduledNotifications.Add((title, secondsFromNow));
			Debug.Log("[Notification] in " + secondsFromNow + " s: " + title + ": " + subtitle);
			return ++lastNotificationId;
		}

		public static void cancelAllNotifications()
		{
			ScheduledNotifications.Clear();
			Debug.Log("[Notification] all cancelled");
		}
	}

	/// <summary>Events raised when the person answers an Etcetera dialog.</summary>
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action askForReviewDontAskAgainEvent;
		public static event Action askForReviewRemindMeLaterEvent;
		public static event Action askForReviewWillOpenMarketEvent;

		internal static void RaiseAlertButtonClicked(string buttonText)
		{
			if (alertButtonClickedEvent != null)
			{
				alertButtonClickedEvent(buttonText);
			}
		}

		internal static void RaiseReviewAnswer(bool rate, bool later)
		{
			Action handler = rate ? askForReviewWillOpenMarketEvent : later ? askForReviewRemindMeLaterEvent : askForReviewDontAskAgainEvent;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
