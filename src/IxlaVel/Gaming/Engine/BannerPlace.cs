/// <summary>
/// Shared enums and constants: video zone, web method, splash, banner place, button, serialization,
/// message box and menu options, Unity layer numbers, web service mode and setting options. A few
/// enums pin members to -1 or skip values, which shifts the numbers the other members get.
/// </summary>
public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}

public enum WebMethod
{
	GET,
	POST
}

public enum SplashType
{
	VIDEO,
	SPLASH_ANIMATION,
	/// <summary>
	/// NONE is -1, so VIDEO stays 0, and a default-initialised SplashType is VIDEO, not NONE.
	/// </summary>
	NONE = -1
}

public enum BannerPlace
{
	TOP,
	BOTTOM
}

namespace IxlaVel.Gaming.Engine
{
	#region ==================  ENUM  =================
	[System.Serializable]
	public enum ButtonType
	{
		Ray,
		Rect
	}
	
	[System.Serializable]
	public enum SerializationType
	{
		XML,
		Binary
	}
	
	[System.Serializable]
	public enum RotaionDirection
	{
		Forward,
		Reverse
	}
	
	[System.Serializable]
	public enum MessageResult
	{
		Yes,
		No,
		Ok,
		Cancel,
	}
	
	[System.Serializable]
	public enum MessageBoxType
	{
		Information,
		Warning,
		Error,
	}
	
	[System.Serializable]
	public enum MessageBoxStyle
	{
		YesNo,
		Ok,
		OkCancel,
		YesOkNo,
	}
	
	[System.Serializable]
	public enum MenuExecutation
	{
		SelectionTap,
		PitPoint,
		Both,
	}
	#endregion

	#region ==================  OBJECT & LAYER  =================

	#region==================  OBJECT LSAYER  =================

	/// <summary>
	/// The values are Unity layer indices, which run from 0 to 31; build a mask as 1 &lt;&lt;
	/// Layers.SHARING.
	/// </summary>
	[System.Serializable]
	public static class Layers
	{
	    public const int 	DEFAULT 			= 0;
	    public const int 	TRANSPARANT_FX 		= 1;
	    public const int 	IGNORE_RAY_CAST 	= 2;
	    public const int 	RESEVERD1 			= 3;
	    public const int 	WATER 				= 4;
	    public const int 	RESEVERD2 			= 5;
	    public const int	RESEVERD3 			= 6;
	    public const int	RESEVERD4 			= 7;
		public const int 	TWO_D_MAP_OBJECT	= 26;
		public const int 	THREE_D_OBJECT		= 27;
		public const int 	TWO_D_OBJECT		= 28;
		public const int 	MESSAGAE_BOX		= 29;
		public const int 	SHARING				= 30;
		public const int 	PROFILE_UI			= 31;
	}

	public enum AnimationType {Fixed, Regular}
		
#endregion
		
	#endregion
		
	#region ==================  WEB SERVICE MODE  =================

	public enum WebServiceMode
	{
		None=-1,
		Development,
		Live
	}
		
	#endregion
		
	#region ==================  OPTION SETTING  =================

	public enum SettingMode {Addition, Subtraction}
	/// <summary>
	/// Scale is 3, so no member has the value 2.
	/// </summary>
	public enum SettingOption {None, Position, Scale = 3}
	
	#endregion
}
