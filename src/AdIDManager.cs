/*
 * Downloads an ad-configuration JSON from the address in APIKEY when the component starts, parses
 * it into RootObject and copies the first entry of each section into the public settings objects,
 * reachable through the static instance. Admob and Facebook IDs arrive encrypted and are decrypted
 * on the way in, while the other ad sections are copied as they are. After copying, the three
 * Admob interstitial IDs are passed to GoogleMobileAdsScript to be requested. Until GetData
 * finishes, readers see the freshly constructed, empty settings objects.
 */
using jsondataobject;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AdIDManager : MonoBehaviour
{
	/// <summary>
	/// Despite its name, this is the URL that GetData downloads from.
	/// </summary>
	public string APIKEY;

	/// <summary>
	/// Assigned in Awake, so the last AdIDManager to wake is the one other scripts reach.
	/// </summary>
	public static AdIDManager instance;

	/// <summary>
	/// Raw response text from the last non-empty download.
	/// </summary>
	private string mainData;

	[HideInInspector]
	public AdmobKey admob = new AdmobKey();

	[HideInInspector]
	public FacebookKey facebook = new FacebookKey();

	[HideInInspector]
	public AppLovinKey appLovin = new AppLovinKey();

	[HideInInspector]
	public AppoDeal appoDeal = new AppoDeal();

	[HideInInspector]
	public ManagingAd adsettings = new ManagingAd();

	[HideInInspector]
	public FanTurningOffOn fanData = new FanTurningOffOn();

	[HideInInspector]
	public ManagingAppCrash crashData = new ManagingAppCrash();

	[HideInInspector]
	public ManagingStorePage manageStore = new ManagingStorePage();

	[HideInInspector]
	public GoatInBox goatBox = new GoatInBox();

	private void Awake()
	{
		// Awake runs before Start, so the instance is published before the download begins.
		AdIDManager.instance = this;
	}

	private void Start()
	{
		base.StartCoroutine(this.GetData());
	}

	/// <summary>
	/// Base64-decodes the input, then decrypts it with Rijndael in ECB mode with PKCS7 padding,
	/// using the UTF-8 bytes of a fixed key string as the key. The result is read back as UTF-8.
	/// Bad Base64 throws FormatException and bad padding throws CryptographicException, and either
	/// one aborts GetData's copying.
	/// </summary>
	public static string Decrypt(string toDecrypt)
	{
		byte[] key = Encoding.UTF8.GetBytes("YOUR_AES_KEY_16B");
		byte[] encrypted = Convert.FromBase64String(toDecrypt);
		RijndaelManaged rijndaelManaged = new RijndaelManaged
		{
			Key = key,
			Mode = CipherMode.ECB,
			Padding = PaddingMode.PKCS7
		};
		ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor();
		byte[] decrypted = cryptoTransform.TransformFinalBlock(encrypted, 0, encrypted.Length);
		return Encoding.UTF8.GetString(decrypted);
	}

	public IEnumerator GetData()
	{
		WWW www = new WWW(this.APIKEY);
		// Suspends the coroutine until the request completes, successfully or not.
		yield return www;
		MyDebug.Log("RAW DATA:" + www.text);
		// An empty body skips all parsing and leaves every settings object as it was.
		if (www.text != string.Empty)
		{
			this.mainData = www.text;
			// Each section below is read at index 0, so a missing or empty array throws and stops
			// the rest of the copying, including the interstitial requests.
			RootObject adDataObject = JsonUtility.FromJson<RootObject>(this.mainData);
			// Admob IDs go through Dercryption.Decrypt, Facebook IDs through this class's Decrypt,
			// and AppLovinKey and AppoDeal values are copied unchanged.
			this.admob.Banner = Dercryption.Decrypt(adDataObject.AdmobKey[0].Banner);
			this.admob.InterstitialCancel = Dercryption.Decrypt(adDataObject.AdmobKey[0].InterstitialCancel);
			this.admob.InterstitialLaunch = Dercryption.Decrypt(adDataObject.AdmobKey[0].InterstitialLaunch);
			this.admob.InterstitialShare = Dercryption.Decrypt(adDataObject.AdmobKey[0].InterstitialShare);
			this.facebook.Banner = AdIDManager.Decrypt(adDataObject.FacebookKey[0].Banner);
			this.facebook.InterstitialCancel = AdIDManager.Decrypt(adDataObject.FacebookKey[0].InterstitialCancel);
			this.facebook.InterstitialLaunch = AdIDManager.Decrypt(adDataObject.FacebookKey[0].InterstitialLaunch);
			this.facebook.InterstitialShare = AdIDManager.Decrypt(adDataObject.FacebookKey[0].InterstitialShare);
			this.appLovin.Banner = adDataObject.AppLovinKey[0].Banner;
			this.appLovin.InterstitialCancel = adDataObject.AppLovinKey[0].InterstitialCancel;
			this.appLovin.InterstitialLaunch = adDataObject.AppLovinKey[0].InterstitialLaunch;
			this.appLovin.InterstitialShare = adDataObject.AppLovinKey[0].InterstitialShare;
			this.appoDeal.Banner = adDataObject.AppoDeal[0].Banner;
			this.appoDeal.InterstitialCancel = adDataObject.AppoDeal[0].InterstitialCancel;
			this.appoDeal.InterstitialLaunch = adDataObject.AppoDeal[0].InterstitialLaunch;
			this.appoDeal.InterstitialShare = adDataObject.AppoDeal[0].InterstitialShare;
			this.adsettings.AdType = adDataObject.ManagingAd[0].AdType;
			this.adsettings.BannerType = adDataObject.ManagingAd[0].BannerType;
			this.adsettings.InAppCloseAdOn = adDataObject.ManagingAd[0].InAppCloseAdOn;
			this.adsettings.CancelScreenAdType = adDataObject.ManagingAd[0].CancelScreenAdType;
			this.adsettings.InAppCloseCount = adDataObject.ManagingAd[0].InAppCloseCount;
			this.adsettings.IsShareScreenAdOn = adDataObject.ManagingAd[0].IsShareScreenAdOn;
			this.adsettings.IsLaunchScreenAdOn = adDataObject.ManagingAd[0].IsLaunchScreenAdOn;
			this.adsettings.IsBackgroundScreenAdOn = adDataObject.ManagingAd[0].IsBackgroundScreenAdOn;
			MyDebug.Log(string.Format("AdPlacement Settings=> Adtype: {0} \n,Banner Type:{1}\n,IAPCloseAd:{2}\n,CancelScreenAd:{3}\n,IAPCloseCount:{4}\n,ISShareScreen:{5}\n,IsLuanchScreen:{6}\n,IsBackGroundScreen:{7}", new object[]
			{
				this.adsettings.AdType,
				this.adsettings.BannerType,
				this.adsettings.InAppCloseAdOn,
				this.adsettings.CancelScreenAdType,
				this.adsettings.InAppCloseCount,
				this.adsettings.IsShareScreenAdOn,
				this.adsettings.IsLaunchScreenAdOn,
				this.adsettings.IsBackgroundScreenAdOn
			}));
			// Only these seven text fields are taken from the first FanTurningOffOn entry.
			this.fanData.FanType = adDataObject.FanTurningOffOn[0].FanType;
			this.fanData.FanTitle = adDataObject.FanTurningOffOn[0].FanTitle;
			this.fanData.FanMessage = adDataObject.FanTurningOffOn[0].FanMessage;
			this.fanData.EmotionTitle = adDataObject.FanTurningOffOn[0].EmotionTitle;
			this.fanData.EmotionMessage = adDataObject.FanTurningOffOn[0].EmotionMessage;
			this.fanData.TyporamaTitle = adDataObject.FanTurningOffOn[0].TyporamaTitle;
			this.fanData.TyporamaMessage = adDataObject.FanTurningOffOn[0].TyporamaMessage;
			this.crashData.crashOnShare = adDataObject.ManagingAppCrash[0].crashOnShare;
			this.manageStore.StorePageName = adDataObject.ManagingStorePage[0].StorePageName;
			this.manageStore.StorePageOption = adDataObject.ManagingStorePage[0].StorePageOption;
			MyDebug.Log(string.Format("Admob:=>Banner:{0}=>\nInterCancel:{1}=>\nInterLaunch:{2}=>\nInterShare:{3}=>\n\nFacebook:=>Banner:{4}=>\nInterCancel:{5}=>\nInterLaunch:{6}=>\nInterShare:{7}=>", new object[]
			{
				this.admob.Banner,
				this.admob.InterstitialCancel,
				this.admob.InterstitialLaunch,
				this.admob.InterstitialShare,
				this.facebook.Banner,
				this.facebook.InterstitialCancel,
				this.facebook.InterstitialLaunch,
				this.facebook.InterstitialShare
			}));
			// Runs only after the Admob IDs above have been decrypted, requesting the cancel,
			// launch and share interstitials in that order.
			Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(this.admob.InterstitialCancel);
			Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(this.admob.InterstitialLaunch);
			Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(this.admob.InterstitialShare);
		}
		else
		{
			MyDebug.Log("NO DATA FOUND");
		}
		yield break;
	}
}
