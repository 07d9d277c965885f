// Stand-in: FFImageLoading.Transformations' rounded-corner transformation. Images are not drawn here, so
// it only carries its radius.
namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : FFImageLoading.Work.ITransformation
    {
        public RoundedTransformation() { }

        public RoundedTransformation(double radius) { Radius = radius; }

        public double Radius { get; set; }
    }
}
