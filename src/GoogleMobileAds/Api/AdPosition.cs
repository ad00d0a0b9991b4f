/*
 * Names the two screen edges, top and bottom, where banner ads can be placed.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
