using System;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        /// <summary>
        /// Loads the font and its material from "Language/&lt;language&gt;/Font". A language that
        /// ships no "Language/&lt;language&gt;/Content" (or an empty name) uses English, as does a
        /// missing font or material. Throws only when the English material is missing too.
        /// </summary>
        public static void GetRegionalFont(out Font font, out Material material, string language)
        {
            font = null;
            material = null;

            if (!string.IsNullOrEmpty(language) && Resources.Load("Language/" + language + "/" + "Content") != null)
            {
                font = Resources.Load("Language/" + language + "/" + "Font", typeof(Font)) as Font;
                material = Resources.Load("Language/" + language + "/" + "Font", typeof(Material)) as Material;
            }

            if (font == null)
            {
                font = Resources.Load("Language/" + "English" + "/" + "Font", typeof(Font)) as Font;
            }

            if (material == null)
            {
                material = Resources.Load("Language/" + "English" + "/" + "Font", typeof(Material)) as Material;

                if (material == null)
                {
                    throw new Exception("Default Language English font material not found..");
                }
            }
        }
    }
}
