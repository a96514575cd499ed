namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// IAdListener
    /// This interface describes all listener methods that
    /// will be triggered by interactions with the Ad
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// This method is invoked when an ad is loaded
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// This method is invoked when an ad fails to load.
        /// </summary>
        /// <param name="message">Message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// This method is invoked when the ad is in full screen mode.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// This method is invoked when the ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// This method is invoked when the ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// This method is invoked when the user is about to return
        /// to the application after clicking on an ad.
        /// </summary>
        void FireAdLeftApplication();
    }
}
