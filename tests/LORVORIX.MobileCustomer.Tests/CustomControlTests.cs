/*
 * Builds a RepeaterView and a RatingSlider with no page around them and drives them directly. For
 * the repeater, it changes the bound collection; for the slider, it raises a tap with the gesture
 * recognizer's SendTapped. It then checks the children each control makes and what the control
 * reports.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class CustomControlTests
    {
        [Fact]
        public void RepeaterViewMakesOneChildPerItemAndFollowsTheCollection()
        {
            var items = new ObservableCollection<string> { "a", "b" };
            var repeater = new RepeaterView
            {
                ItemTemplate = new DataTemplate(() => new ViewCell { View = new Label() }),
                ItemsSource = items
            };
            // The item is added and the first one removed after ItemsSource is already set, so the
            // children must follow CollectionChanged and not only the list as it was first given.
            items.Add("c");
            items.RemoveAt(0);

            Assert.Equal(new[] { "b", "c" }, repeater.Children.Select(c => c.BindingContext));
            Assert.All(repeater.Children, c => Assert.Same(repeater, c.Parent));
        }

        [Fact]
        public void RatingSliderTapSelectsThePositionAndReportsIt()
        {
            var slider = new RatingSlider { NumberOfItems = 4, ItemSelectedColor = Color.Red, ItemUnselectedColor = Color.Gray };
            object reported = null;
            slider.OnSelectedPositionChanged += (s, e) => reported = e.SelectedPosition;

            var third = (BoxView)slider.Children[2];
            ((TapGestureRecognizer)third.GestureRecognizers[0]).SendTapped(third);

            // NumberOfItems 4 gives five BoxViews, at positions 0 to 4. Tapping position 2 marks
            // positions 0 to 2 in the selected colour and leaves 3 and 4 unselected.
            Assert.Equal(5, slider.Children.Count);
            Assert.Equal(2, slider.SelectedPosition);
            Assert.Equal(2, reported);
            Assert.Equal(new[] { Color.Red, Color.Red, Color.Red, Color.Gray, Color.Gray }, slider.Children.Select(c => ((BoxView)c).Color));
        }
    }
}
