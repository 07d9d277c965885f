/*
 * Builds, in code, a cell for a claim's attachment section: a header row with a wrapping message
 * label and a camera icon, stacked above a RepeaterView of attachment items. Its values come from
 * bindings resolved against the cell's BindingContext: messageShow, addDoc and AttactmentList. The
 * addDoc flag shows or hides the camera icon and the attachment list together, and a tap on the
 * icon goes to AttachmentDoc_Tapped. Each cell gets its own name scope, so the icon can be found
 * by name inside that cell.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Services;
using LORVORIX.MobileCustomer.Shared;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoOrangePage : ContentPage
    {

        /// <summary>
        /// InitializeComponent loads the compiled XAML, and it must run before any element named in
        /// the XAML is used.
        /// </summary>
        public DetailsCaseNoOrangePage() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new cell is built on each call, and its bindings use path names only, so the property
        /// names on the bound item must match exactly, including the spelling AttactmentList.
        /// </summary>
        private ViewCell CreateAttachmentCell()
        {
            var cell = new ViewCell();

            var messageLabel = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                FontSize = 24d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.FromRgb(75, 78, 83),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(messageLabel, 0);
            Grid.SetColumn(messageLabel, 0);
            messageLabel.SetBinding(Label.TextProperty, "messageShow");

            var setCamera = new Image
            {
                StyleId = "SetCamera",
                Source = "camerablue.png",
                WidthRequest = 20d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 7, 0, 0)
            };
            Grid.SetColumn(setCamera, 1);
            Grid.SetRow(setCamera, 0);
            // The icon has no fixed visibility of its own; it follows addDoc, so it is hidden
            // whenever that value is false.
            setCamera.SetBinding(VisualElement.IsVisibleProperty, "addDoc");
            var cameraTap = new TapGestureRecognizer();
            // The same handler is attached to the icon of each cell built here, and the tapped
            // image is passed in as the sender.
            cameraTap.Tapped += AttachmentDoc_Tapped;
            setCamera.GestureRecognizers.Add(cameraTap);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerGrid, 0);
            Grid.SetColumn(headerGrid, 0);
            // The Star column takes whatever width the Auto column leaves after sizing to the
            // 20-wide icon, so a long message wraps rather than pushing the icon out of view.
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.Children.Add(messageLabel);
            headerGrid.Children.Add(setCamera);

            var attachmentList = new RepeaterView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            attachmentList.SetBinding(RepeaterView.ItemsSourceProperty, "AttactmentList");
            // The DataTemplate calls CreateAttachmentItemView to build the view for each
            // attachment item.
            attachmentList.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateAttachmentItemView));

            var attachmentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };
            Grid.SetRow(attachmentGrid, 1);
            Grid.SetColumn(attachmentGrid, 0);
            // This binds to the same addDoc value as the icon, so the attachment list and the
            // camera icon appear and disappear together.
            attachmentGrid.SetBinding(VisualElement.IsVisibleProperty, "addDoc");
            attachmentGrid.Children.Add(attachmentList);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d,
                Padding = new Thickness(0, 10, 0, 0)
            };
            // Both rows are Auto, so when addDoc is false the hidden second row collapses and only
            // the header is left.
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rootGrid.Children.Add(headerGrid);
            rootGrid.Children.Add(attachmentGrid);

            // The name is registered in a scope owned by this cell, so each cell keeps its own
            // "SetCamera" entry and the names from different cells never meet in one scope.
            var nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("SetCamera", setCamera);

            cell.View = rootGrid;
            return cell;
        }
    }
}
