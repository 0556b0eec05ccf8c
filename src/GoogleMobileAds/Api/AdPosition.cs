using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents ad positions that can be passed to BannerView to control its initial placement during
    /// creation.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position the banner ad at the top.
        /// </summary>
        Top = 0,
    
        /// <summary>
        /// Position the banner ad at the bottom.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Position the banner ad at the top left.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Positrion the banner ad at the top right.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Positrion the banner ad at the bottom left.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Position the banner ad at the bottom right.
        /// </summary>
        BottomRight = 5
    };
}
