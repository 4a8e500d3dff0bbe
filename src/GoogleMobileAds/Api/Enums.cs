/*
 * Banner screen positions and gender values used by the ads API.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
