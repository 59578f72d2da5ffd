// Stand-in for the ex2D plug-in's sprite font, bitmap font and sprite border (no drawing here: plain data components).
using UnityEngine;

/// <summary>Text drawn with a bitmap font in a top-to-bottom colour gradient.</summary>
public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
	public Color topColor = Color.white;
	public Color botColor = Color.white;
}

/// <summary>Bitmap font asset that sprite fonts draw with.</summary>
public class exBitmapFont
{
}

/// <summary>Nine-sliced sprite border, tinted by color.</summary>
public class exSpriteBorder : MonoBehaviour
{
	public Color color = Color.white;
}

namespace ex2D.Detail
{
	/// <summary>
	/// ex2D's internal helper namespace (MainClass.cs imports it). The stand-in draws nothing, so
	/// this holds no helpers.
	/// </summary>
	internal static class exDetail
	{
	}
}
