/*
 * Page transition animations; None is -1, so Default takes zero, the enum's default value.
 */
namespace LORVORIX.MobileCustomer.Enums
{
    public enum TransitionType
    {
        None = -1,
        Default = 0,
        Fade = 1,
        Flip = 2,
        Scale = 3,
        SlideFromLeft = 4,
        SlideFromRight = 5,
        SlideFromTop = 6,
        SlideFromBottom = 7
    }
}
