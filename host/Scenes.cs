using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene of the game in code, with only the objects, names and inspector values
/// that its scripts look up (the engine's scene files are not rebuilt; art is blank).
/// </summary>
public static partial class Scenes
{
	// Build order: index 0 is the first scene, index 1 the one AdCallManager reloads.
	public static readonly string[] Names = { "Splash", "MainMenu", "GamePlay", "NightGamePlay", "VideoPlay", "ProfileUI", "ProfileUILandscape" };

	public static void RegisterAll()
	{
		var builders = new Dictionary<string, Action>
		{
			{ "Splash", Splash },
			{ "MainMenu", MainMenu },
			{ "GamePlay", GamePlay },
			{ "NightGamePlay", NightGamePlay },
			{ "VideoPlay", VideoPlay },
			{ "ProfileUI", ProfileUI },
			{ "ProfileUILandscape", ProfileUI },
		};
		foreach (string name in Names)
			EngineHost.RegisterScene(name, builders[name]);
		// Art the scripts load by path (blank): the snow scenery and the buttons' arrows.
		foreach (string art in new[] { "Snow/NightSkyBox", "Snow/SnowGroundTex", "TouchPad/RightArrow_Hover", "TouchPad/RightArrow_Normal" })
			EngineHost.RegisterResource(art, new Texture2D(4, 4) { name = art.Substring(art.IndexOf('/') + 1) });
	}

	// The first scene: Splash (goes on to MainMenu), PGS with its camera, LoadXML, and the ad
	// managers on one object kept across scenes (AdCallManager keeps itself; AdIDManager's
	// configuration request and AdCallManager's calls run later). APIKEY points at the ad-config stand-in.
	static void Splash()
	{
		new GameObject("Splash").AddComponent<global::Splash>();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		PGS pgs = new GameObject("PGS").AddComponent<PGS>();
		pgs.Cam = cam.AddComponent<Camera>();
		pgs.NextScene = "MainMenu";
		pgs.PromoType = SplashType.SPLASH_ANIMATION;
		new GameObject("LoadXML").AddComponent<LoadXML>();
		GameObject ads = new GameObject("AdManager");
		ads.AddComponent<GoogleMobileAdsScript>();
		ads.AddComponent<AdsManager>();
		ads.AddComponent<AppLovinAdsScript>();
		ads.AddComponent<AdIDManager>().APIKEY = Program.Server.BaseUrl + GameServer.AdConfigPath;
		ads.AddComponent<AdCallManager>();
		Sound();
	}
}
