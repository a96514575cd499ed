namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This enumerator contains all the possible positions for the ad to be displayed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Should be placed in top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Should be placed in the bottom of the screen
        /// </summary>
        Bottom
    }
}
