/*
 * Step indicator of three bars whose colours follow ActiveIndex. Changing the bindable property
 * repaints the bars, and the constructor paints them once at the start.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim.Navigation
{
    /// <summary>
    /// The claim form's step bar: three steps, those up to the active one (0-based) filled.
    /// </summary>
    public class ProgressBar : ContentView
    {
        /// <summary>
        /// The default of 0 fills the first bar. propertyChanged repaints on each new value.
        /// </summary>
        public static readonly BindableProperty ActiveIndexProperty = BindableProperty.Create(nameof(ActiveIndex), typeof(int), typeof(ProgressBar), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((ProgressBar)bindable).Fill());

        public int ActiveIndex
        {
            get => (int)GetValue(ActiveIndexProperty);
            set => SetValue(ActiveIndexProperty, value);
        }

        public ProgressBar()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 4 };
            for (int i = 0; i < 3; i++)
                ((StackLayout)Content).Children.Add(new BoxView { HeightRequest = 4, HorizontalOptions = LayoutOptions.FillAndExpand });
            // Needed because propertyChanged does not run for the default value, so without it the
            // bars would stay unpainted.
            Fill();
        }

        void Fill()
        {
            var steps = ((StackLayout)Content).Children;
            for (int i = 0; i < steps.Count; i++)
                steps[i].BackgroundColor = i <= ActiveIndex ? Color.FromHex("#150F96") : Color.FromHex("#D7D7D7");
        }
    }
}
