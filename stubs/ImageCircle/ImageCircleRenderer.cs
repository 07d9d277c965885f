// Stand-in: ImageCircle (Xam.Plugins.Forms.ImageCircle), whose Android renderer the app's Android head
// initialises. There is no native view to render here.
namespace ImageCircle.Forms.Plugin.Droid
{
    public class ImageCircleRenderer
    {
        public static void Init() { }
    }
}
