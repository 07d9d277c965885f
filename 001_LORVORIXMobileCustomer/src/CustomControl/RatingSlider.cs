/*
 * Draws a horizontal row of equal-width tappable boxes and colours them as a filled-up score.
 * Changing NumberOfItems rebuilds every box and column, while changes to SelectedPosition or
 * either colour only repaint the existing boxes. A tap writes SelectedPosition, which repaints
 * through its change handler, and then raises the event.
 */
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A score bar of NumberOfItems + 1 positions (0 to NumberOfItems) side by side; the positions
    /// up to the selected one take ItemSelectedColor. Tapping a position selects it and raises
    /// OnSelectedPositionChanged.
    /// </summary>
    public class RatingSlider : Grid
    {
        public static readonly BindableProperty NumberOfItemsProperty = BindableProperty.Create(nameof(NumberOfItems), typeof(int), typeof(RatingSlider), 0, propertyChanged: (b, o, n) => ((RatingSlider)b).Build());
        /// <summary>
        /// The default mode is two-way, so a tap's new position flows back to a bound view-model
        /// property without setting Mode.
        /// </summary>
        public static readonly BindableProperty SelectedPositionProperty = BindableProperty.Create(nameof(SelectedPosition), typeof(int), typeof(RatingSlider), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((RatingSlider)b).Paint());
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(RatingSlider), 0d, propertyChanged: (b, o, n) => ((RatingSlider)b).ColumnSpacing = (double)n);
        public static readonly BindableProperty ItemSelectedColorProperty = BindableProperty.Create(nameof(ItemSelectedColor), typeof(Color), typeof(RatingSlider), Color.Default, propertyChanged: (b, o, n) => ((RatingSlider)b).Paint());
        public static readonly BindableProperty ItemUnselectedColorProperty = BindableProperty.Create(nameof(ItemUnselectedColor), typeof(Color), typeof(RatingSlider), Color.Default, propertyChanged: (b, o, n) => ((RatingSlider)b).Paint());

        public int NumberOfItems { get => (int)GetValue(NumberOfItemsProperty); set => SetValue(NumberOfItemsProperty, value); }
        public int SelectedPosition { get => (int)GetValue(SelectedPositionProperty); set => SetValue(SelectedPositionProperty, value); }
        public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public Color ItemSelectedColor { get => (Color)GetValue(ItemSelectedColorProperty); set => SetValue(ItemSelectedColorProperty, value); }
        public Color ItemUnselectedColor { get => (Color)GetValue(ItemUnselectedColorProperty); set => SetValue(ItemUnselectedColorProperty, value); }

        public event EventHandler<SelectedPositionChangedEventArgs> OnSelectedPositionChanged;

        public RatingSlider()
        {
            ColumnSpacing = 0;
        }

        private void Build()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            // The bound is inclusive, so NumberOfItems 4 gives five boxes in columns 0 to 4; zero
            // gives one box, and a negative value gives none.
            for (var position = 0; position <= NumberOfItems; position++)
            {
                var item = new BoxView { HeightRequest = 10, StyleId = position.ToString() };
                var tap = new TapGestureRecognizer();
                // A copy per iteration is needed because the loop variable is shared; without it
                // every tap would select NumberOfItems + 1.
                var selected = position;
                tap.Tapped += (sender, e) => Select(selected);
                item.GestureRecognizers.Add(tap);
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Children.Add(item, position, 0);
            }
            Paint();
        }

        private void Select(int position)
        {
            SelectedPosition = position;
            // The event fires on every tap, even on the position already selected, where setting
            // the same value does not repaint.
            OnSelectedPositionChanged?.Invoke(this, new SelectedPositionChangedEventArgs(position));
        }

        private void Paint()
        {
            foreach (var item in Children)
                ((BoxView)item).Color = GetColumn(item) <= SelectedPosition ? ItemSelectedColor : ItemUnselectedColor;
        }
    }
}
