/*
 * Builds a test page that creates its view model from the page's own navigation, binds to it,
 * turns on the iOS safe area and fills a flow list with four identical image items.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
namespace LORVORIX.MobileCustomer.Views.TestPage
{
    public partial class TestPage : ContentPage
    {
        protected TestPageVM testPageVM;
        public TestPage()
        {
            InitializeComponent();

            testPageVM = new TestPageVM(Navigation);

            this.BindingContext = testPageVM;

            On<iOS>().SetUseSafeArea(true);

            // The items are fixed here rather than taken from the view model, so the refresh
            // command never changes this list.
            flowListView.FlowItemsSource = new List<PendingTaskImage>
            {
                new PendingTaskImage() { img="gallery.png"},new PendingTaskImage() { img="gallery.png"},
                                                        new PendingTaskImage() { img="gallery.png"},new PendingTaskImage() { img="gallery.png"},
            };
        }
    }

    public class PendingTaskImage
    {
        public string img { get; set; }
    }
}
