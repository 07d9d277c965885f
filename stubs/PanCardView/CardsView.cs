// Stand-in: PanCardView (CardsView, CarouselView, IndicatorsControl). The real control pans one card at a
// time; here every item's view, built from the item template, is a child of the control (before any other
// child, such as its indicators), and tapping an item's view selects it, as a swipe to it would.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PanCardView.Controls;
using PanCardView.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PanCardView
{
    /// <summary>
    /// Items become child views built from ItemTemplate whenever the source, its collection or the
    /// template changes; the selected index, set in code or by a tap, raises ItemAppeared and
    /// redraws every IndicatorsControl child.
    /// </summary>
    public delegate void CardsViewItemAppearedHandler(CardsView view, ItemAppearedEventArgs args);

    public class CardsView : AbsoluteLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardsView),
            propertyChanged: (b, o, n) => ((CardsView)b).SourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        /// <summary>
        /// IsCyclical is stored but never read here, so the selection never wraps from the last
        /// card to the first as the library's cyclical mode does.
        /// </summary>
        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);
        public static readonly BindableProperty DesiredMaxChildrenCountProperty = BindableProperty.Create("DesiredMaxChildrenCount", typeof(int), typeof(CardsView), 0);
        public static readonly BindableProperty MaxChildrenCountProperty = BindableProperty.Create("MaxChildrenCount", typeof(int), typeof(CardsView), 0);

        readonly List<View> itemViews = new List<View>();
        List<object> items = new List<object>();
        DataTemplate itemTemplate;
        int selectedIndex;
        object appeared;
        int appearedIndex = -1;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set { itemTemplate = value; Rebuild(); }
        }

        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        /// <summary>The index of the card on show.</summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set { selectedIndex = value; Show(); }
        }

        /// <summary>Time between cards of a slide show; there is no slide show here, the user taps a card.</summary>
        public int SlideShowDuration { get; set; }

        public event CardsViewItemAppearedHandler ItemAppeared;

        void SourceChanged(INotifyCollectionChanged old, INotifyCollectionChanged source)
        {
            if (old != null)
                old.CollectionChanged -= CollectionChanged;
            if (source != null)
                source.CollectionChanged += CollectionChanged;
            Rebuild();
        }

        void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            foreach (var view in itemViews)
                Children.Remove(view);
            itemViews.Clear();
            items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (itemTemplate != null)
                for (int i = 0; i < items.Count; i++)
                {
                    var content = itemTemplate.CreateContent(items[i], this);
                    var view = content as View ?? (content as ViewCell)?.View;
                    if (view == null)
                        continue;
                    view.BindingContext = items[i];
                    int index = i;
                    view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = index) });
                    Children.Insert(itemViews.Count, view);
                    itemViews.Add(view);
                }
            Show();
        }

        void Show()
        {
            foreach (var indicators in Children.OfType<IndicatorsControl>())
                indicators.Update(items.Count, selectedIndex);
            if (selectedIndex < 0 || selectedIndex >= items.Count || selectedIndex == appearedIndex && Equals(items[selectedIndex], appeared))
                return;
            appeared = items[selectedIndex];
            appearedIndex = selectedIndex;
            ItemAppeared?.Invoke(this, new ItemAppearedEventArgs(selectedIndex));
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            (child as IndicatorsControl)?.Update(items.Count, selectedIndex);
        }
    }

    public class CarouselView : CardsView { }
}

namespace PanCardView.Controls
{
    /// <summary>A dot per card of the CardsView it sits in; the dots are Frames styled selected or not.</summary>
    public class IndicatorsControl : StackLayout
    {
        public IndicatorsControl() { Orientation = StackOrientation.Horizontal; }

        public bool HidesForSingleIndicator { get; set; }
        public int ToFadeDuration { get; set; }
        public Style SelectedIndicatorStyle { get; set; }
        public Style UnselectedIndicatorStyle { get; set; }

        internal void Update(int count, int selected)
        {
            Children.Clear();
            for (int i = 0; i < count; i++)
                Children.Add(new Frame { Style = i == selected ? SelectedIndicatorStyle : UnselectedIndicatorStyle });
            IsVisible = count > (HidesForSingleIndicator ? 1 : 0);
        }
    }
}

namespace PanCardView.EventArgs
{
    public class IndexEventArgs : System.EventArgs
    {
        internal IndexEventArgs(int index) { Index = index; }

        public int Index { get; }
    }

    public class ItemAppearedEventArgs : IndexEventArgs
    {
        internal ItemAppearedEventArgs(int index) : base(index) { }
    }
}

namespace PanCardView.Extensions
{
    // Marker: the app imports this namespace and uses nothing from it.
    internal static class NamespaceMarker { }
}
