namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender that can be set on an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender setting.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender setting.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender setting.
        /// </summary>
        Female = 2
    }
}
