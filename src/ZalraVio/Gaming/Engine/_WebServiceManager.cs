/*
 * Builds query-string URL templates for one web service and offers static calls that fill them in,
 * fetch the JSON reply and turn it into a result code. Start runs on the attached component, picks
 * the base URL from Service and writes every template into static fields. The static methods
 * therefore depend on some derived component having started; before that each template is empty
 * and string.Format yields an empty URL. Each call escapes its inputs, formats one template into
 * the shared getURL field, logs only the part before the query, calls ServiceResult.GetData, reads
 * "code" or a fallback key, and then resets getURL. Two methods instead download JSON directly
 * with a WebClient.
 */
#region Namespaces

using System.Collections.Generic;

using UnityEngine;

using JsonServiceParser;

#endregion

namespace ZalraVio.Gaming.Engine
{
	/// <summary>
	/// Must attach class in game
	/// </summary>
	public abstract class _WebServiceManager : MonoBehaviour
	{
		/// <summary>
		/// The service mode.
		/// </summary>
		public IxlaVel.Gaming.Engine.WebServiceMode Service;

		/// <summary>
		/// The service key.
		/// </summary>
		public string ServiceKey = string.Empty;

		/// <summary>
		/// The service base URL when Service is None (a server of one's own).
		/// </summary>
		public string ServiceURL = string.Empty;

		/// <summary>
		/// The service base URL.
		/// </summary>
		private string serviceBaseURL = string.Empty;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// ServiceURL is the base for any mode other than Development and Live. Those two modes
			// replace it with fixed addresses.
			this.serviceBaseURL = this.ServiceURL;
			if (Service == IxlaVel.Gaming.Engine.WebServiceMode.Development)
			{
				this.serviceBaseURL = "https://staging.example/webservices/api.php";

			} else if (Service == IxlaVel.Gaming.Engine.WebServiceMode.Live) {

				this.serviceBaseURL = "https://api.example/api.php";
			}

			// Every template begins with the base URL, the key and Action={0}. Each caller passes
			// its action name as the first format argument and its own values from {1} on. With
			// base B and key K, IsUserExists yields B?Key=K&Action=check_user&EmailID=... .
			_WebServiceManager.userExists = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}";
			_WebServiceManager.userVerification = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}";
			_WebServiceManager.userVerification = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}";
			_WebServiceManager.resendVerificationLink = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}";
			// Passcode receives the output of Encryption.PHPMd5Sum, not the typed password.
			_WebServiceManager.userLogin = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}";
			_WebServiceManager.userRegistration = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}&Firstname={3}&Lastname={4}&ProfileType={5}";
			_WebServiceManager.userUpdateProfile = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Firstname={2}&Lastname={3}&UserID={4}";
			_WebServiceManager.userForgetPassword = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}";
			_WebServiceManager.userChangePassword = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Current={2}&New={3}&UserID={4}";
			// The placeholder order here, not the order of RegisterDevice's parameters, fixes the
			// order of format arguments: language is {2} and country {3}, and platform {5} comes
			// before the game ID {6}.
			_WebServiceManager.userDeviceDetail = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Language={2}&Country={3}&UDID={4}&Platform={5}&GameID={6}&MacAddress={7}&IP={8}";
			_WebServiceManager.userSupportRequest = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&EmailID={1}&Fullname={2}&Comments={3}&GameName={4}&Platform={5}";
			// This template holds only the action placeholder. GetCountryAndIPDetail formats it
			// and downloads it without the GetData helper.
			_WebServiceManager.countryAndIpDetail = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}";
			_WebServiceManager.getPurchaseVerification = this.serviceBaseURL + "?Key=" + this.ServiceKey + "&Action={0}&receiptdata={1}";


			// RegisterDevice and UserSupport escape this static string and send it as their
			// Platform value. It stays empty until Start runs.
			_WebServiceManager.curPlatform = "Android";

		}

		/// <summary>
		/// Determines whether this instance is user exists the specified eMail.
		/// </summary>
		/// <returns>The response code.</returns>
		/// <param name="eMail">E mail.</param>
		public static int IsUserExists(string eMail)
		{

			// -1 is returned when the reply has neither a "code" nor a "message" key.
			int returnValue = -1;
			// Escaping keeps characters such as & and @ from breaking the query. "a&b@c" becomes
			// "a%26b%40c", so it stays one EmailID value instead of starting a new parameter.
			eMail = WWW.EscapeURL(eMail);
			// getURL is a single static field that every method sets, uses and clears. It holds
			// only the URL of the call in progress.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userExists, "check_user", eMail);

			// Split('?')[0] keeps just the base URL, so the key and the escaped values are left
			// out of the log.
			MyDebug.Log("WebServiceManager::IsUserExists => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			// GetData sends the request and returns the reply as string pairs. Every call in this
			// class passes 2000 as the second argument.
			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			// A "code" entry wins over "message". int.Parse throws FormatException when the chosen
			// value is not integer text.
			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			// Clearing the field after each call leaves it empty between requests.
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Determines whether this instance is user verified the specified eMail.
		/// </summary>
		/// <returns>The response code.</returns>
		/// <param name="eMail">E mail.</param>
		public static int IsUserVerified(string eMail, ref IDictionary<string, string> result)
		{

			// Follows the same flow as IsUserExists, but it also hands the parsed reply back to
			// the caller.
			int returnValue = -1;
			eMail = WWW.EscapeURL(eMail);
			// userVerification has the same shape as the userExists template; only the action name
			// sent differs.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userVerification, "user_verification", eMail);

			MyDebug.Log("WebServiceManager::IsUserVerified => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> response = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (response.ContainsKey("code")) {

				returnValue = int.Parse(response["code"]);

			} else if (response.ContainsKey("message")) {

				returnValue = int.Parse(response["message"]);
			}
			// The whole reply goes back through the ref parameter only after the code has been
			// parsed. Callers can then read fields beyond the code.
			result = response;
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Resends the verification.
		/// </summary>
		/// <returns>The verification.</returns>
		/// <param name="eMail">E mail.</param>
		public static int ResendVerification(string eMail)
		{

			// Uses the same flow as IsUserExists, with the resendVerificationLink template and its
			// own action name.
			int returnValue = -1;
			eMail = WWW.EscapeURL(eMail);
			_WebServiceManager.getURL = string.Format(_WebServiceManager.resendVerificationLink, "resend_verifcation", eMail);

			MyDebug.Log("WebServiceManager::ResendVerification => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Logs the user in with the webservice
		/// </summary>
		public static int LoginUser(string eMail, string password, ref IDictionary<string, string> result)
		{

			int returnValue = -1;
			eMail = WWW.EscapeURL(eMail);
			// The password is replaced by the PHPMd5Sum output before formatting, so the URL
			// carries that value rather than the typed text.
			password = Encryption.PHPMd5Sum(password);
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userLogin, "authentication", eMail, password);

			MyDebug.Log("WebServiceManager::LoginUser => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> response = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);
			// Unlike IsUserVerified, result is assigned before parsing. The caller therefore
			// already holds the reply if int.Parse throws below.
			result = response;

			if (response.ContainsKey("code")) {

				// A reply without "code" but carrying "UserID" returns 100, and one with neither
				// key returns -1. A "message" entry is not read in this method.
				returnValue = int.Parse(response["code"]);

			} else if (response.ContainsKey("UserID")) {

				returnValue = 100;
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Registration for webservice
		/// </summary>
		public static int CreateProfile(string firstName, string lastName, string eMail, string password, string profileType)
		{

			int returnValue = -1;
			firstName = WWW.EscapeURL(firstName);
			lastName = WWW.EscapeURL(lastName);
			eMail = WWW.EscapeURL(eMail);
			// The password is hashed the same way as in LoginUser and ChangePassword.
			password = Encryption.PHPMd5Sum(password);
			profileType = WWW.EscapeURL(profileType);
			// Arguments follow the template: email {1}, hashed password {2}, first name {3}, last
			// name {4}, profile type {5}.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userRegistration, "registration", eMail, password, firstName, lastName, profileType);

			MyDebug.Log("WebServiceManager::CreateProfile => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Updates the profile.
		/// </summary>
		/// <returns>The profile.</returns>
		/// <param name="firstName">First name.</param>
		/// <param name="lastName">Last name.</param>
		/// <param name="eMail">E mail.</param>
		/// <param name="userID">User I.</param>
		public static int UpdateProfile(string firstName, string lastName, string eMail, string userID)
		{

			int returnValue = -1;
			firstName = WWW.EscapeURL(firstName);
			lastName = WWW.EscapeURL(lastName);
			eMail = WWW.EscapeURL(eMail);
			userID = WWW.EscapeURL(userID);
			// Email goes to {1} ahead of the names, which matches the userUpdateProfile template
			// rather than the parameter list.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userUpdateProfile, "profile_update", eMail, firstName, lastName, userID);

			MyDebug.Log("WebServiceManager::UpdateProfile => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Forgets the password.
		/// </summary>
		/// <returns>The password.</returns>
		/// <param name="eMail">E mail.</param>
		public static int ForgetPassword(string eMail)
		{

			// Uses the same request and parsing flow as IsUserExists, with the forgot_password
			// action.
			int returnValue = -1;
			eMail = WWW.EscapeURL(eMail);
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userForgetPassword, "forgot_password", eMail);

			MyDebug.Log("WebServiceManager::ForgetPassword => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Changes the password.
		/// </summary>
		/// <returns>The password.</returns>
		/// <param name="eMail">E mail.</param>
		/// <param name="oldPassword">Old password.</param>
		/// <param name="newPassword">New password.</param>
		public static int ChangePassword(string eMail, string oldPassword, string newPassword, string userID)
		{

			int returnValue = -1;
			eMail = WWW.EscapeURL(eMail);
			// Both current and new passwords are hashed with the same function before being placed
			// in Current and New.
			oldPassword = Encryption.PHPMd5Sum(oldPassword);
			newPassword = Encryption.PHPMd5Sum(newPassword);
			userID = WWW.EscapeURL(userID);
			// The user ID fills {4}, after the two hashed passwords.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userChangePassword, "change_password", eMail, oldPassword, newPassword, userID);

			MyDebug.Log("WebServiceManager::ChangePassword => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);
			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Registers the device.
		/// </summary>
		/// <returns>The device.</returns>
		/// <param name="email">Email.</param>
		/// <param name="gameID">Game I.</param>
		/// <param name="uniqueID">Unique I.</param>
		/// <param name="mac">Mac.</param>
		/// <param name="ip">Ip.</param>
		/// <param name="country">Country.</param>
		/// <param name="language">Language.</param>
		public static int RegisterDevice(string email, string gameID, string uniqueID, string mac, string ip, string country, string language)
		{

			int returnValue = -1;
			// curPlatform is escaped into a local copy, so the static value keeps what Start
			// wrote.
			string curPlatform = WWW.EscapeURL(_WebServiceManager.curPlatform);
			email = WWW.EscapeURL(email);
			gameID = WWW.EscapeURL(gameID);
			uniqueID = WWW.EscapeURL(uniqueID);
			mac = WWW.EscapeURL(mac);
			ip = WWW.EscapeURL(ip);
			country = WWW.EscapeURL(country);
			language = WWW.EscapeURL(language);
			// The order is email {1}, language {2}, country {3}, unique ID as UDID {4}, platform
			// {5}, game ID {6}, MAC {7}, IP {8}.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userDeviceDetail, "device_details", email, language, country, uniqueID, curPlatform, gameID, mac, ip);

			MyDebug.Log("WebServiceManager::RegisterDevice => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;

			return returnValue;
		}

		/// <summary>
		/// Purchase verification.
		/// </summary>
		/// <returns>The verification.</returns>
		/// <param name="receipt">Receipt.</param>
		public static Dictionary<string, string> PurchaseVerification(string receipt)
		{

			// No code is parsed here; the caller receives the whole reply.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.getPurchaseVerification, "verifyreceipt", receipt);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			MyDebug.Log("URL: " + _WebServiceManager.getURL.Split('?')[0]);

			_WebServiceManager.getURL = string.Empty;

			// Writes the reply out through a logging helper.
			Prime31.Utils.logObject(result as Dictionary<string, string>);
			
			// The as cast gives null when GetData returns any other IDictionary type, so callers
			// must handle a null result.
			return result as Dictionary<string, string>; ;
		}

		
		/// <summary>
		/// User suppport.
		/// </summary>
		/// <returns>The support.</returns>
		/// <param name="email">Email.</param>
		/// <param name="fullName">Full name.</param>
		/// <param name="comments">Comments.</param>
		/// <param name="gameName">Game name.</param>
		public static int UserSupport(string email, string fullName, string comments, string gameName)
		{

			int returnValue = -1;
			string curPlatform = WWW.EscapeURL(_WebServiceManager.curPlatform);
			email = WWW.EscapeURL(email);
			fullName = WWW.EscapeURL(fullName);
			comments = WWW.EscapeURL(comments);
			gameName = WWW.EscapeURL(gameName);
			// Arguments follow the userSupportRequest template: email, full name, comments, game
			// name, then the escaped platform as {5}.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.userSupportRequest, "user_support", email, fullName, comments, gameName, curPlatform);

			MyDebug.Log("WebServiceManager::UserSupport => URL: " + _WebServiceManager.getURL.Split('?')[0]);

			IDictionary<string, string> result = JsonServiceParser.ServiceResult.GetData(_WebServiceManager.getURL, 2000);

			if (result.ContainsKey("code")) {

				returnValue = int.Parse(result["code"]);

			} else if (result.ContainsKey("message")) {

				returnValue = int.Parse(result["message"]);
			}
			_WebServiceManager.getURL = string.Empty;
			return returnValue;
		}

		/// <summary>
		/// Ips the address from U.
		/// </summary>
		/// <returns>The address from U.</returns>
		/// <param name="url">URL.</param>
		/// <param name="key">Key.</param>
		public static string IPAddressFromURL(string url, string key)
		{

			// The result is an empty string for any key other than "ip" or "country", and when the
			// reply lacks the matching field.
			string returnValue = string.Empty;
			using System.Net.WebClient client = new System.Net.WebClient();
			// This logs the full URL as given, since this method does not build it from a keyed
			// template.
			MyDebug.Log("WebServiceManager::IPAddressFromURL => URL: " + url);
			// DownloadString blocks until the reply arrives and throws WebException on network or
			// HTTP failure.
			string rawString = client.DownloadString(url);
			// The explicit cast fails when the parsed top level is not a dictionary, for example
			// when the reply is a JSON array.
			System.Collections.IDictionary json = (System.Collections.IDictionary)IxlaVelMiniJSON.Json.Deserialize(rawString);

			if (key == "ip") {

				// For "ip" the address is read from the reply's "query" field, not from a field
				// named "ip".
				if (json.Contains("query")) {

					returnValue = json["query"].ToString();
				}
			} else if (key == "country") {

				if (json.Contains("country")) {

					// ToString is applied to whatever the parser produced, so a number or nested
					// value comes back as its string form.
					returnValue = json["country"].ToString();
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Gets the country and IP detail.
		/// </summary>
		/// <returns>The country and IP detail.</returns>
		public static System.Collections.IDictionary GetCountryAndIPDetail()
		{

			using System.Net.WebClient client = new System.Net.WebClient();
			// Only the action name fills the template, so the request carries just the key and the
			// action.
			_WebServiceManager.getURL = string.Format(_WebServiceManager.countryAndIpDetail, "ip2details");
			MyDebug.Log("WebServiceManager::GetCountryAndIPDetail => URL: " + _WebServiceManager.getURL.Split('?')[0]);
			// This uses a direct download instead of GetData, so the reply keeps its parsed
			// structure rather than being reduced to string pairs.
			string rawString = client.DownloadString(_WebServiceManager.getURL);
			System.Collections.IDictionary json = (System.Collections.IDictionary)IxlaVelMiniJSON.Json.Deserialize(rawString);

			_WebServiceManager.getURL = string.Empty;
			// The parsed reply is returned whole; unlike the code-returning methods, nothing is
			// read from it here.
			return json;
		}
		
		#region "Fields"
		
		#region "Private"

		/// <summary>
		/// The current platform.
		/// </summary>
		private static string curPlatform = string.Empty;

		/// <summary>
		/// The user exists.
		/// </summary>
		private static string userExists = string.Empty;

		/// <summary>
		/// The user verification.
		/// </summary>
		private static string userVerification = string.Empty;

		/// <summary>
		/// The resend verification link.
		/// </summary>
		private static string resendVerificationLink = string.Empty;

		/// <summary>
		/// The user login.
		/// </summary>
		private static string userLogin = string.Empty;

		/// <summary>
		/// The user registration.
		/// </summary>
		private static string userRegistration = string.Empty;

		/// <summary>
		/// The user update profile.
		/// </summary>
		private static string userUpdateProfile = string.Empty;

		/// <summary>
		/// The user forget password.
		/// </summary>
		private static string userForgetPassword = string.Empty;

		/// <summary>
		/// The user change password.
		/// </summary>
		private static string userChangePassword = string.Empty;

		/// <summary>
		/// The user device detail.
		/// </summary>
		private static string userDeviceDetail = string.Empty;

		/// <summary>
		/// The country and ip detail.
		/// </summary>
		private static string countryAndIpDetail = string.Empty;

		/// <summary>
		/// The user support request.
		/// </summary>
		private static string userSupportRequest = string.Empty;

		/// <summary>
		/// The get purchase verification.
		/// </summary>
		private static string getPurchaseVerification = string.Empty;

		/// <summary>
		/// The get URL.
		/// </summary>
		private static string getURL = string.Empty;

		#endregion

		#endregion
	}
}
