using System;
using System.Collections;
using System.Globalization;
using ZalraVio.Gaming.Engine;

namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// Where the device is, as the game's web service sees it (action ip2details).
    /// </summary>
    public static class RegionData
    {
        /// <summary>
        /// Filled by GetCountry: CountryCode is the telephone code, CountryName the English name;
        /// both empty when the service gives no country.
        /// </summary>
        public static CountryInfo CountryData;

        public static IEnumerator GetCountry()
        {
            CountryData.CountryName = string.Empty;
            CountryData.CountryCode = string.Empty;
            try
            {
                IDictionary json = _WebServiceManager.GetCountryAndIPDetail();
                if (json != null && json.Contains("country") && json["country"] != null)
                {
                    string twoLetter = json["country"].ToString().ToUpper();
                    CountryData.CountryCode = GetDataFromXML.GetCountryInfo(twoLetter, CountryISO.TWOLETTER_CODE, CountryISO.TELEPHONE_CODE);
                    CountryData.CountryName = new RegionInfo(twoLetter).EnglishName;
                }
            }
            catch (Exception e)
            {
                MyDebug.Log("RegionData::GetCountry => " + e.Message);
            }
            yield return null;
        }
    }
}
