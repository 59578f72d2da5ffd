/*
 * Looks up a localized text entry by its code in an XML resource for a language and returns it
 * with that language's font and a font material tinted by the entry's color. The XML comes from
 * Resources at Language/<language>/Content, falling back to English, and the font and material
 * come from GetRegionalFont. Each color channel starts from the material's current color and is
 * replaced by any matching Forecolor child of the found Data element.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        #region Default Xml File Reader
        /// <summary>
        /// Static, so each call overwrites the font and material kept from the previous call.
        /// </summary>
        static Material lFontMatrial;
        private static Font lFont = new Font();

        public static LanguageData GetRegionalText(string xmlTag)
        {
            // The one-argument overload always asks for English.
            return GetRegionalText(xmlTag, "English");
        }

        public static LanguageData GetRegionalText(string xmlTag, string language)
        {
            // Returned as is, with no code or message set, when no Data element matches xmlTag.
            LanguageData lData = new LanguageData();
            XmlDocument document = new XmlDocument();

            float r = 0;
            float g = 0;
            float b = 0;
            float a = 0;

            TextAsset textFile = (TextAsset)Resources.Load("Language/" + language + "/" + "Content");

            if (textFile == null)
            {
                // An unknown language falls back to the English file; if that one is missing too,
                // the call throws.
                textFile = (TextAsset)Resources.Load("Language/" + "English" + "/" + "Content");

                if (textFile == null)
                {
                    throw new Exception("Default Language English not found..");
                }
            }

            GetRegionalFont(out lFont, out lFontMatrial, language);

            MyDebug.Log(String.Format("MultilingualManager::GetRegionalText => Color: {0}", lFontMatrial.color)); // rgbaColor eg: (0.0, 1.0, 1.0, 1.0)
            r = lFontMatrial.color.r;
            g = lFontMatrial.color.g;
            b = lFontMatrial.color.b;
            a = lFontMatrial.color.a;

            if (textFile != null)
            {
                document.LoadXml(textFile.text.ToString());

                // Selects the first Data element under the Language root whose Code child equals
                // xmlTag.
                string query = string.Format("Language/Data[Code='{0}']", xmlTag);
                XmlNode dataNode = document.SelectSingleNode(query);

                if (dataNode != null)
                {
                    lData = new LanguageData();
                    lData.Code = xmlTag;
                    lData.LanguageFont = lFont;
                    lData.FontMaterial = lFontMatrial;

                    //Message
                    XmlNode node = dataNode.SelectSingleNode("Text");
                    if (node != null)
                    {
                        lData.Message = node.InnerText;
                    }

                    //ForeColor
                    node = dataNode.SelectSingleNode("Forecolor/r");
                    if (node != null)
                    {
                        // A present but unparsable value makes TryParse set the channel to 0
                        // rather than keep the material's color. Values above 2 are read as 0 to
                        // 255 and divided by 256, so 128 gives 0.5 and 255 about 0.996. Values
                        // above 1 up to 2 are clamped to 1, and Math.Abs turns a negative fraction
                        // such as -0.25 into 0.25.
                        float.TryParse(node.InnerText, out r);
                        if (r > 2)
                        {
                            r = r / 256f;
                        }
                        else if (r > 1)
                        {
                            r = Mathf.Clamp01(r);
                        }
                        r = Math.Abs(r);
                    }

                    node = dataNode.SelectSingleNode("Forecolor/g");
                    if (node != null)
                    {
                        float.TryParse(node.InnerText, out g);
                        if (g > 2)
                        {
                            g = g / 256f;
                        }
                        else if (g > 1)
                        {
                            g = Mathf.Clamp01(g);
                        }
                        g = Math.Abs(g);
                    }

                    node = dataNode.SelectSingleNode("Forecolor/b");
                    if (node != null)
                    {
                        float.TryParse(node.InnerText, out b);
                        if (b > 2)
                        {
                            b = b / 256f;
                        }
                        else if (b > 1)
                        {
                            b = Mathf.Clamp01(b);
                        }
                        b = Math.Abs(b);
                    }

                    node = dataNode.SelectSingleNode("Forecolor/a");
                    if (node != null)
                    {
                        float.TryParse(node.InnerText, out a);
                        if (a > 2)
                        {
                            a = a / 256f;
                        }
                        else if (a > 1)
                        {
                            a = Mathf.Clamp01(a);
                        }
                        a = Math.Abs(a);
                    }

                    // The color is written onto the material that lFontMatrial refers to, which
                    // lData.FontMaterial shares, so every holder of that material sees the new
                    // color.
                    lData.FontMaterial.SetColor("_Color", new Color(r, g, b, a));
                }
            }

            return lData;
        }
        #endregion
    }
}
