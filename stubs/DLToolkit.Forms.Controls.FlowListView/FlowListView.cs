// Stand-in: DLToolkit.Forms.Controls.FlowListView, a ListView that lays its items in rows of FlowColumnCount
// cells. Each row is a ListView row (a ViewCell holding a Grid); each cell is built from FlowColumnTemplate
// with its item as BindingContext, and tapping a cell raises FlowItemTapped, as on the real control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView),
            propertyChanged: (b, o, n) => ((FlowListView)b).SourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        int columns = 1;
        DataTemplate columnTemplate;

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new RowCell(this));
        }

        public IList FlowItemsSource
        {
            get => (IList)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        /// <summary>
        /// Here this is a plain property, so a XAML binding cannot set it, and the same holds for
        /// FlowColumnTemplate. DLToolkit's FlowListView makes both of them bindable properties.
        /// </summary>
        public int FlowColumnCount
        {
            get => columns;
            set { columns = value; Regroup(); }
        }

        public DataTemplate FlowColumnTemplate
        {
            get => columnTemplate;
            set { columnTemplate = value; Regroup(); }
        }

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        void SourceChanged(INotifyCollectionChanged old, INotifyCollectionChanged source)
        {
            if (old != null)
                old.CollectionChanged -= CollectionChanged;
            if (source != null)
                source.CollectionChanged += CollectionChanged;
            Regroup();
        }

        void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Regroup();

        /// <summary>Cuts the items into rows of FlowColumnCount; the rows are the ListView's items.</summary>
        void Regroup()
        {
            var all = FlowItemsSource?.Cast<object>().ToList();
            int size = Math.Max(1, columns);
            ItemsSource = all == null ? null : Enumerable.Range(0, (all.Count + size - 1) / size)
                .Select(row => all.Skip(row * size).Take(size).ToList()).ToList();
        }

        sealed class RowCell : ViewCell
        {
            readonly FlowListView list;

            public RowCell(FlowListView list) { this.list = list; }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0 };
                for (int i = 0; i < list.columns; i++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                var row = BindingContext as IList ?? new object[0];
                for (int i = 0; i < row.Count && list.columnTemplate != null; i++)
                {
                    var item = row[i];
                    var content = list.columnTemplate.CreateContent(item, list);
                    var view = content as View ?? (content as ViewCell)?.View;
                    if (view == null)
                        continue;
                    view.BindingContext = item;
                    view.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => list.FlowItemTapped?.Invoke(list, new ItemTappedEventArgs(row, item)))
                    });
                    Grid.SetColumn(view, i);
                    grid.Children.Add(view);
                }
                View = grid;
            }
        }
    }
}
