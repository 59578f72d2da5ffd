/// <summary>
/// AdPosition determines the position of the ad in the application. 
/// </summary>
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Members count up from 0 in listed order, so an unset AdPosition field means Top. Reordering
    /// changes the stored numbers.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// This is the default value. The banner is placed at the top of your 
        /// application and in the horizontal center.
        /// </summary>
        Top,

        /// <summary>
        /// The banner is placed at the bottom of your application and in the 
        /// horizontal center.
        /// </summary>
        Bottom,

        /// <summary>
        /// The banner is placed on the top of your application and in the left-hand 
        /// corner.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The banner is placed at the top of your application and in the right-hand 
        /// corner.
        /// </summary>
        TopRight,

        /// <summary>
        /// The banner is placed at the bottom of your application and in the 
        /// left-hand corner.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The banner is placed at the bottom of your application and in the 
        /// right-hand corner.
        /// </summary>
        BottomRight
    }
}
