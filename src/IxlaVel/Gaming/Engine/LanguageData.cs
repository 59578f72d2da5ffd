/*
 * Holds one language's code, message, font, text colour and font material. The constructor calls
 * SetDefault, which sets code and message to empty strings and makes a new blank font.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;


namespace IxlaVel.Gaming.Engine
{
    public class LanguageData
    {
        public string Code;
        public string Message;
        public Font LanguageFont;
        public Color Forecolor;

        Material fontMaterial;

        public Material FontMaterial
        {
            get { return fontMaterial; }
            // Keeps a new Material built from the assigned one, so the getter returns that
            // separate instance and not the material that was passed in.
            set { fontMaterial = new Material(value); }
        }

        public LanguageData()
        {
            SetDefault();
        }

        public void SetDefault()
        {
            Code = string.Empty;
            Message = string.Empty;
            LanguageFont = new Font();
        }
    }
}
