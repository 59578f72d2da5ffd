/*
 * A value-type pair of country name and code strings, both null by default.
 */
namespace IxlaVel.Gaming.Engine.Map
{
    public struct CountryInfo
    {
        public string CountryName;
        public string CountryCode;
    }
}
