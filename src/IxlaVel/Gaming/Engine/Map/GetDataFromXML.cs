using System;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// Attribute names of the entries in "Data/languagecodes".
    /// </summary>
    public enum LanguageISO
    {
        LANGUAGE_CODEBYTEB,
        LANGUAGE_TWOLETTER
    }

    /// <summary>
    /// Attribute names of the entries in "Data/countrycodes".
    /// </summary>
    public enum CountryISO
    {
        TELEPHONE_CODE,
        TWOLETTER_CODE
    }

    public static class GetDataFromXML
    {
        public static string GetLanguageInfo(string value, LanguageISO from, LanguageISO to)
        {
            return Lookup("Data/languagecodes", value, from.ToString(), to.ToString());
        }

        /// <summary>
        /// Telephone codes are digits without "+"; a leading "+" in the value is ignored.
        /// </summary>
        public static string GetCountryInfo(string value, CountryISO from, CountryISO to)
        {
            if (value != null && from == CountryISO.TELEPHONE_CODE)
            {
                value = value.TrimStart('+');
            }
            return Lookup("Data/countrycodes", value, from.ToString(), to.ToString());
        }

        /// <summary>
        /// The first entry whose "from" attribute equals the value (any letter case) gives its
        /// "to" attribute; "" when the value, the entry or the table is missing.
        /// </summary>
        private static string Lookup(string table, string value, string from, string to)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            TextAsset textFile = Resources.Load(table) as TextAsset;
            if (textFile == null)
            {
                MyDebug.LogError("GetDataFromXML::Lookup => " + table + " not found");
                return string.Empty;
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(textFile.text);
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                XmlElement entry = node as XmlElement;
                if (entry != null && string.Equals(entry.GetAttribute(from), value.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return entry.GetAttribute(to);
                }
            }
            return string.Empty;
        }
    }
}
