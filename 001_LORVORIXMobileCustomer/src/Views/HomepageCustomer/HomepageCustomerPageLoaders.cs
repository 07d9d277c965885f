/*
 * Builds, in code, the view for one tile of the homepage menu grid. An image, a caption and a
 * subtext are stacked in a grid inside a white frame, bound to the item's img, ImgLabel, SubText
 * and IsFrameVisible. Taps on a tile go to the owning page's HomeItem_Tapped, so root must be set
 * before the template is loaded.
 */
using DLToolkit.Forms.Controls;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    public partial class HomepageCustomerPage
    {
        /// <summary>
        /// One menu tile (a HomeList): image, caption and subtext; tapping it opens its page
        /// through HomeItem_Tapped.
        /// </summary>
        private class FlowColumnTemplateLoader
        {
            /// <summary>
            /// This is the owning page. LoadDataTemplate subscribes its HomeItem_Tapped to every
            /// tile it builds, so this must be assigned before the first tile is created.
            /// </summary>
            public HomepageCustomerPage root;

            public object LoadDataTemplate()
            {
                var image = new Image { HeightRequest = 30 };
                image.SetBinding(Image.SourceProperty, "img");
                var caption = new CustomLabel { FontSize = 17, HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.FromRgb(75, 78, 83) };
                caption.SetBinding(Label.TextProperty, "ImgLabel");
                var subText = new CustomLabel { FontSize = 17, HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.FromRgb(75, 78, 83) };
                subText.SetBinding(Label.TextProperty, "SubText");

                var tile = new Grid { RowSpacing = 5, Margin = new Thickness(3, 10, 3, 0) };
                // The image row is fixed at 30 to match the image's HeightRequest, while the two
                // text rows take only the height their text needs.
                tile.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                tile.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                tile.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                tile.Children.Add(image, 0, 0);
                tile.Children.Add(caption, 0, 1);
                tile.Children.Add(subText, 0, 2);
                var tap = new TapGestureRecognizer();
                tap.Tapped += root.HomeItem_Tapped;
                tile.GestureRecognizers.Add(tap);

                var frame = new Frame { Padding = new Thickness(2), HasShadow = false, BackgroundColor = Color.White, Margin = new Thickness(5), Content = tile };
                // The item's IsFrameVisible hides the whole frame, not just the tile inside it.
                frame.SetBinding(VisualElement.IsVisibleProperty, "IsFrameVisible");
                return frame;
            }
        }
    }
}
