/*
 * Keeps two replaceable views in a vertical stack: the view assigned to ProgressGrid goes first
 * and ViewsInsideCarousel goes last. Each property's change handler removes the old view before
 * inserting the new one.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A claim step's layout: the progress bar grid above the step's content.
    /// </summary>
    public class ProgressLayout : StackLayout
    {
        public static readonly BindableProperty ProgressGridProperty = BindableProperty.Create(nameof(ProgressGrid), typeof(Grid), typeof(ProgressLayout),
            propertyChanged: (b, o, n) => ((ProgressLayout)b).Place((View)o, (View)n, 0));
        /// <summary>
        /// The index is the child count taken before the old view is removed, so replacing the last
        /// view asks for one past the end, and Place clamps it.
        /// </summary>
        public static readonly BindableProperty ViewsInsideCarouselProperty = BindableProperty.Create(nameof(ViewsInsideCarousel), typeof(View), typeof(ProgressLayout),
            propertyChanged: (b, o, n) => ((ProgressLayout)b).Place((View)o, (View)n, ((ProgressLayout)b).Children.Count));

        public Grid ProgressGrid { get => (Grid)GetValue(ProgressGridProperty); set => SetValue(ProgressGridProperty, value); }
        public View ViewsInsideCarousel { get => (View)GetValue(ViewsInsideCarouselProperty); set => SetValue(ViewsInsideCarouselProperty, value); }

        private void Place(View oldView, View newView, int index)
        {
            if (oldView != null) Children.Remove(oldView);
            // For example, with children [grid, content], a new content asks for index 2; removing
            // the old one leaves one child, and Min(2, 1) appends the new view at index 1.
            if (newView != null) Children.Insert(System.Math.Min(index, Children.Count), newView);
        }
    }
}
