namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User gender enum.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the value of an unset Gender field.
        /// </summary>
        Unknown, 
        Male, 
        Female
    }
}
