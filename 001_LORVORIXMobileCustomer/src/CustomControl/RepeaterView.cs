using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A stack that shows one child per item of ItemsSource, made from ItemTemplate (a view or a
    /// ViewCell, or a template selector) with the item as its binding context. It is rebuilt when
    /// the source is replaced or, for an observable collection, changed.
    /// </summary>
    public class RepeaterView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView),
            propertyChanged: (b, o, n) => ((RepeaterView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView),
            propertyChanged: (b, o, n) => ((RepeaterView)b).Populate());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        private void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnCollectionChanged;
            if (newItems != null) newItems.CollectionChanged += OnCollectionChanged;
            Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Populate();

        private void Populate()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null) return;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null) continue;
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
