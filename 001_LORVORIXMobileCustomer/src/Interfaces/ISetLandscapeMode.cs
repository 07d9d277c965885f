/*
 * Platform hook that forces the screen orientation to landscape or portrait.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface ISetLandscapeMode
    {
        void ForceLandscape();
        void ForcePortrait();
    }
}
