namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of the current user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender for the user is not specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender for the user is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender for the user is female.
        /// </summary>
        Female
    }
}
