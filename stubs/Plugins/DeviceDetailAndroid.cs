// Stand-in for the game's Android device-detail bridge (the device is not on this machine): answers from this machine's culture.
using System;
using System.Globalization;
using IxlaVel.Gaming.Engine.Map;

namespace IxlaVel.Gaming.Plugins
{
    public static class DeviceDetailAndroid
    {
        /// <summary>
        /// ISO 639-2/B code of the current culture's language (e.g. "ger"), "" when unknown.
        /// </summary>
        public static string getLanguageCode()
        {
            return GetDataFromXML.GetLanguageInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, LanguageISO.LANGUAGE_TWOLETTER, LanguageISO.LANGUAGE_CODEBYTEB);
        }

        /// <summary>
        /// Telephone calling code of the current culture's region (e.g. "49"), "" when unknown.
        /// </summary>
        public static string getCountryCodeByTelephone()
        {
            try
            {
                return GetDataFromXML.GetCountryInfo(new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName, CountryISO.TWOLETTER_CODE, CountryISO.TELEPHONE_CODE);
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
