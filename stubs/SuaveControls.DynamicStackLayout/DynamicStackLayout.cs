// Stand-in: SuaveControls.DynamicStackLayout, a StackLayout whose children are its items, each built from
// ItemTemplate with the item as BindingContext; setting the items (or a change in an observable source)
// builds them again, and null clears them.
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SuaveControls.DynamicStackLayout
{
    public class DynamicStackLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(DynamicStackLayout),
            propertyChanged: (b, o, n) => ((DynamicStackLayout)b).SourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        DataTemplate itemTemplate;

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set { itemTemplate = value; Rebuild(); }
        }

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
            Children.Clear();
            if (ItemsSource == null || itemTemplate == null)
                return;
            foreach (var item in ItemsSource)
            {
                var content = itemTemplate.CreateContent(item, this);
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null)
                    continue;
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
