// Stand-in for the game's web service (api.php of ZalraVio's _WebServiceManager), which is not on this
// machine: accounts kept in memory, answered with the codes the game reads. Mails are printed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.Json;

public sealed partial class GameServer
{
	sealed class Account
	{
		public string UserID, EmailID, Passcode, Firstname, Lastname, ProfileType;
		public bool Verified;
		public DateTime Created = DateTime.UtcNow;
	}

	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

	/// <summary>How long an e-mail account may play unverified (user_verification's TimeExceed).</summary>
	public TimeSpan VerificationTime = TimeSpan.Zero;

	/// <summary>Support requests received (e-mail, comments).</summary>
	public readonly List<string[]> SupportRequests = new List<string[]>();

	/// <summary>Mails sent ("to: text"), newest last.</summary>
	public readonly List<string> Mailbox = new List<string>();

	readonly HashSet<string> paidProducts = new HashSet<string>();

	/// <summary>For tests only: receipts naming productId verify as paid.</summary>
	public void TestPay(string productId)
	{
		paidProducts.Add(productId);
	}

	partial void AddWebServiceRoutes()
	{
		Routes["/webservices/api.php"] = WebService;
		// The link of the verification mail.
		Routes["/webservices/verify"] = q =>
		{
			Account user;
			if (!accounts.TryGetValue(q["EmailID"] ?? string.Empty, out user))
				return Code(204);
			user.Verified = true;
			return Code(120);
		};
	}

	string WebService(NameValueCollection q)
	{
		Account user;
		accounts.TryGetValue(q["EmailID"] ?? string.Empty, out user);
		switch (q["Action"])
		{
			case "check_user":
				return Code(user != null ? 207 : 204);
			case "registration":
				if (user != null)
					return Code(207);
				user = new Account { UserID = (accounts.Count + 1).ToString(), EmailID = q["EmailID"], Passcode = q["Passcode"],
					Firstname = q["Firstname"], Lastname = q["Lastname"], ProfileType = q["ProfileType"], Verified = q["ProfileType"] == "Facebook" };
				accounts[user.EmailID] = user;
				if (!user.Verified)
					VerificationMail(user.EmailID);
				return Code(101);
			case "authentication":
				if (user == null)
					return Code(204);
				if (user.Passcode != q["Passcode"])
					return Code(201);
				return Json(new Dictionary<string, string> { { "UserID", user.UserID }, { "EmailID", user.EmailID }, { "Firstname", user.Firstname },
					{ "Lastname", user.Lastname }, { "datetime", user.Created.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) }, { "Verified", user.Verified ? "Yes" : "No" } });
			case "user_verification":
				if (user == null || user.Verified)
					return Code(user == null ? 204 : 120);
				return Json(new Dictionary<string, string> { { "code", "220" }, { "TimeExceed", DateTime.UtcNow - user.Created > VerificationTime ? "yes" : "no" } });
			case "resend_verifcation":
				if (user == null || user.Verified)
					return Code(user == null ? 204 : 309);
				VerificationMail(user.EmailID);
				return Code(109);
			case "forgot_password":
				if (user == null)
					return Code(204);
				Mail(user.EmailID, "reset your password");
				return Code(104);
			case "profile_update":
				if (user == null || user.UserID != q["UserID"])
					return Code(302);
				user.Firstname = q["Firstname"];
				user.Lastname = q["Lastname"];
				return Code(102);
			case "change_password":
				if (user == null || user.UserID != q["UserID"])
					return Code(302);
				if (user.Passcode != q["Current"])
					return Code(201);
				user.Passcode = q["New"];
				return Code(103);
			case "device_details":
				Console.WriteLine("[WebService] device of " + q["EmailID"] + ": " + q["Platform"] + " " + q["GameID"] + " " + q["Language"] + " " + q["Country"]);
				return Code(105);
			case "user_support":
				SupportRequests.Add(new[] { q["EmailID"], q["Comments"] });
				Console.WriteLine("[WebService] support request from " + q["Fullname"] + " <" + q["EmailID"] + "> about " + q["GameName"] + ": " + q["Comments"]);
				return Code(110);
			case "ip2details":
				// Only this machine reaches 127.0.0.1, so the caller's country is this machine's.
				return Json(new Dictionary<string, string> { { "query", "127.0.0.1" }, { "country", RegionInfo.CurrentRegion.TwoLetterISORegionName } });
			case "verifyreceipt":
				// Billing answers unpaid: purchase data (JSON with a productId) is valid (status 0) only for a
				// product a test paid for, otherwise not authenticated (21003); anything else is malformed.
				try
				{
					string product = JsonDocument.Parse(q["receiptdata"] ?? string.Empty).RootElement.GetProperty("productId").GetString();
					return Json(new Dictionary<string, string> { { "status", paidProducts.Contains(product) ? "0" : "21003" }, { "productId", product } });
				}
				catch (Exception)
				{
					return Json(new Dictionary<string, string> { { "status", "21002" } });
				}
			default:
				return Code(400);
		}
	}

	static string Code(int code)
	{
		return "{\"code\":\"" + code + "\"}";
	}

	static string Json(Dictionary<string, string> values)
	{
		return JsonSerializer.Serialize(values);
	}

	void Mail(string to, string what)
	{
		Mailbox.Add(to + ": " + what);
		Console.WriteLine("[WebService] mail to " + to + ": " + what);
	}

	void VerificationMail(string to)
	{
		Mail(to, "verify your account at " + BaseUrl + "/webservices/verify?EmailID=" + Uri.EscapeDataString(to));
	}
}
