// Stand-in: FFImageLoading.Svg.Forms, the SVG image view (drawn like any other image here).
namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage { }
}
