/*
 * Shows the files collected for a claim in six per-category lists on the shared
 * ClaimListRegist.Regists object, lets the user delete entries, and submits the claim. OnAppearing
 * binds the list view to ClaimListRegist. The delete handlers remove entries by FilesNumber and
 * then call SelectedList, which resizes the list area and puts the file count in the title.
 * BtnSubmit_Clicked joins all six lists, in a fixed order, into one pipe-delimited string and
 * sends it with the claim type, date, policy number and group type through
 * RestInitConfig.InitClaimSubmit. On success it broadcasts ClaimSetOpen and ClaimSetNon through
 * the MvvmLight messenger; on failure it re-enables the button and shows the server message.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Model;
using LORVORIX.MobileCustomer.Model.Claim;
using LORVORIX.MobileCustomer.Services;
using LORVORIX.MobileCustomer.Views.Main;
using LORVORIX.MobileCustomer.Views.Setting;
using LORVORIX.MobileCustomer.Views.Today;
using GalaSoft.MvvmLight.Messaging;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageTwo : ContentPage
    {
        public ClaimSubmissionPageTwo()
        {

            // InitializeComponent has to run before the lines below, because it creates the labels
            // they write to from the XAML.
            InitializeComponent();

            Title = LanguageHelper.ClaimSubmissionPageTwoTitle;

            // The first five captions get a trailing asterisk to mark them as required; the
            // attachment caption is left without one.
            labelDocumentName.Text = LanguageHelper.DocumentName + " *";
            labelAccORCertIDName.Text = LanguageHelper.AccORCertIDName + " *";
            labelOrLogComInvDocName.Text = LanguageHelper.OrLogComInvDocName + " *";
            labelOther.Text = LanguageHelper.OtherDocumentName + " *";
            labelPENName.Text = LanguageHelper.PolicyErrorName + " *";
            labelAttach.Text = LanguageHelper.AttachName;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The binding is set again on every appearance, so the list picks up changes made to
            // ClaimListRegist while the page was hidden.
            listView.BindingContext = ClaimListRegist;

        }

        /// <summary>
        /// Submits only when there is at least one file and the device is online. The button is
        /// disabled for the whole request and is re-enabled only when the server rejects the claim.
        /// </summary>
        private async void BtnSubmit_Clicked(object sender, EventArgs e)
        {
            // When all six lists are empty, nothing is sent and ListViewPollicyType opens as a
            // modal instead. The count passed to it is the same six-list sum, so in this branch it
            // is always 0.
            if (ClaimListRegist.Regists.DocumentList.Count + ClaimListRegist.Regists.AccountCertList.Count + ClaimListRegist.Regists.ComInvList.Count + ClaimListRegist.Regists.OtherDocumentList.Count + ClaimListRegist.Regists.PolicyErrorList.Count + ClaimListRegist.Regists.AttachList.Count == 0)
            {
                await Navigation.PushModalAsync(new ListViewPollicyType(ClaimListRegist.Regists.DocumentList.Count + ClaimListRegist.Regists.AccountCertList.Count + ClaimListRegist.Regists.ComInvList.Count + ClaimListRegist.Regists.OtherDocumentList.Count + ClaimListRegist.Regists.PolicyErrorList.Count + ClaimListRegist.Regists.AttachList.Count));
            }
            else
            {
                // The connectivity check comes before the button is disabled and before any
                // request is built. An offline tap therefore sends nothing and leaves the button
                // usable.
                if (!(App.IsConnected))
                {
                    // The popup cannot be dismissed by tapping the background. Its outer size is
                    // 140 by 240, and its requested content size is 120 by 220.
                    var Popup = new AlertPopupPage(ErrorType.Internet, "", LanguageHelper.CommonDestroyApp1)
                    {
                        CloseWhenBackgroundIsClicked = false,
                        BindingContext = new ViewModel.AlertPopupViewModel
                        {
                            PopupHeight = 140,
                            PopupWidth = 240,
                            PopupHeightRequest = 120,
                            PopupWidthRequest = 220,
                            TitleMaxLines = 0,
                            MessageMaxLines = 3,
                        }
                    };

                    await Navigation.PushPopupAsync(Popup, false);

                    // Returning here keeps the button enabled, so the user can try again once back
                    // online.
                    return;
                }
                // The button is disabled before the first await, so a second tap cannot start a
                // second submission while this one is in flight.
                BtnSubmit.IsEnabled = false;
                var restInit = new RestInitConfig(ServiceConfig._endPoint);

                // Every file becomes "FileType;FileName;FilesNumber|" with a trailing pipe,
                // including the last one. For example, two documents give
                // "T1;a.jpg;1|T2;b.jpg;2|", and no files would give an empty string.
                string fileDetail = "";
                // The loops run in a fixed order: documents, account/certificate, commercial
                // invoices, other documents, policy errors, then attachments. That order is the
                // order of entries in fileDetail.
                for (int i = 0; i < ClaimListRegist.Regists.DocumentList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.DocumentList[i].FileType + ";" + ClaimListRegist.Regists.DocumentList[i].FileName + ";" + ClaimListRegist.Regists.DocumentList[i].FilesNumber + "|";
                    // System.Diagnostics.Debug.WriteLine is only compiled into DEBUG builds, so
                    // these traces do not reach release output.
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists11 : " + ClaimListRegist.Regists.DocumentList[i].FileType + ";" + ClaimListRegist.Regists.DocumentList[i].FileName + ";" + ClaimListRegist.Regists.DocumentList[i].FilesNumber);
                }
                for (int i = 0; i < ClaimListRegist.Regists.AccountCertList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.AccountCertList[i].FileType + ";" + ClaimListRegist.Regists.AccountCertList[i].FileName + ";" + ClaimListRegist.Regists.AccountCertList[i].FilesNumber + "|";
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists22 : " + ClaimListRegist.Regists.AccountCertList[i].FileType + ";" + ClaimListRegist.Regists.AccountCertList[i].FileName + ";" + ClaimListRegist.Regists.AccountCertList[i].FilesNumber);
                }
                for (int i = 0; i < ClaimListRegist.Regists.ComInvList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.ComInvList[i].FileType + ";" + ClaimListRegist.Regists.ComInvList[i].FileName + ";" + ClaimListRegist.Regists.ComInvList[i].FilesNumber + "|";
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists33 : " + ClaimListRegist.Regists.ComInvList[i].FileType + ";" + ClaimListRegist.Regists.ComInvList[i].FileName + ";" + ClaimListRegist.Regists.ComInvList[i].FilesNumber);
                }
                for (int i = 0; i < ClaimListRegist.Regists.OtherDocumentList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.OtherDocumentList[i].FileType + ";" + ClaimListRegist.Regists.OtherDocumentList[i].FileName + ";" + ClaimListRegist.Regists.OtherDocumentList[i].FilesNumber + "|";
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists44 : " + ClaimListRegist.Regists.OtherDocumentList[i].FileType + ";" + ClaimListRegist.Regists.OtherDocumentList[i].FileName + ";" + ClaimListRegist.Regists.OtherDocumentList[i].FilesNumber);
                }
                for (int i = 0; i < ClaimListRegist.Regists.PolicyErrorList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.PolicyErrorList[i].FileType + ";" + ClaimListRegist.Regists.PolicyErrorList[i].FileName + ";" + ClaimListRegist.Regists.PolicyErrorList[i].FilesNumber + "|";
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists55 : " + ClaimListRegist.Regists.PolicyErrorList[i].FileType + ";" + ClaimListRegist.Regists.PolicyErrorList[i].FileName + ";" + ClaimListRegist.Regists.PolicyErrorList[i].FilesNumber);
                }
                for (int i = 0; i < ClaimListRegist.Regists.AttachList.Count; i++)
                {
                    fileDetail += ClaimListRegist.Regists.AttachList[i].FileType + ";" + ClaimListRegist.Regists.AttachList[i].FileName + ";" + ClaimListRegist.Regists.AttachList[i].FilesNumber + "|";
                    System.Diagnostics.Debug.WriteLine("ClaimListRegist.Regists66 : " + ClaimListRegist.Regists.AttachList[i].FileType + ";" + ClaimListRegist.Regists.AttachList[i].FileName + ";" + ClaimListRegist.Regists.AttachList[i].FilesNumber);
                }

                // The claim fields come straight from ClaimListRegist.Regists, as filled before
                // this page. Only fileDetail is built here.
                var ClaimSubmit = await restInit.InitClaimSubmit(ClaimListRegist.Regists.ClaimType, ClaimListRegist.Regists.DateTime, ClaimListRegist.Regists.PolicyNo, ClaimListRegist.Regists.GroupType, fileDetail);

                System.Diagnostics.Debug.WriteLine("ClaimSubmit _1 : " + ClaimSubmit.status);
                System.Diagnostics.Debug.WriteLine("ClaimSubmit _2 : " + ClaimSubmit.message);
                System.Diagnostics.Debug.WriteLine("ClaimSubmit _3 : " + ClaimSubmit.claimNumber);

                // When status is false, the server message is shown for 3000 ms and the button
                // becomes usable again, so the same data can be resubmitted.
                if (ClaimSubmit.status == false)
                {
                    BtnSubmit.IsEnabled = true;
                    await this.DisplayToastAsync(ClaimSubmit.message, 3000);
                    return;
                }
                else
                {
                    // On success the shared progress flag is cleared and the button stays
                    // disabled, so this page cannot send the same claim twice.
                    ExtensionMethods.IsProgressRun = false;

                    // Both messages are sent with true through Messenger.Default. Any page
                    // registered for ClaimSetOpen or ClaimSetNon reacts to them, and this page
                    // does not listen itself.
                    Messenger.Default.Send(new ClaimSetOpen(true));

                    Messenger.Default.Send(new ClaimSetNon(true));

                    await this.DisplayToastAsync(ClaimSubmit.message, 3000);
                }
            }
        }

        /// <summary>
        /// Removes the tapped row's file from whichever of the six lists holds it, matched by
        /// FilesNumber, and then refreshes the list layout and title.
        /// </summary>
        public void ClaimFormListDelete_Tapped(object sender, EventArgs e)
        {
            // The sender is the delete image of a list cell, and its BindingContext is the list
            // item shown in that row.
            var tappedItem = ((View)sender).BindingContext;
            // Reflection reads FilesNumber from any item type that has the property. If there is
            // no binding context, no such property, or a null value, the result is null.
            string textFilesNumber = tappedItem?.GetType().GetProperty("FilesNumber")?.GetValue(tappedItem)?.ToString();

            // Where(...).FirstOrDefault() picks only the first entry whose FilesNumber matches, so
            // one tap removes at most one entry from each list. Remove returns true only when
            // something was actually removed.
            var val1 = ClaimListRegist.Regists.DocumentList.Remove(ClaimListRegist.Regists.DocumentList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            // The refresh runs only after a real removal, so a list without a match leaves the
            // layout unchanged.
            if (val1)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            // The search continues through the remaining lists even after a match. A FilesNumber
            // present in several lists is removed from each one, and SelectedList runs once per
            // removal.
            var val2 = ClaimListRegist.Regists.AccountCertList.Remove(ClaimListRegist.Regists.AccountCertList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val2)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val3 = ClaimListRegist.Regists.ComInvList.Remove(ClaimListRegist.Regists.ComInvList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val3)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val4 = ClaimListRegist.Regists.OtherDocumentList.Remove(ClaimListRegist.Regists.OtherDocumentList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val4)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val5 = ClaimListRegist.Regists.PolicyErrorList.Remove(ClaimListRegist.Regists.PolicyErrorList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val5)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val6 = ClaimListRegist.Regists.AttachList.Remove(ClaimListRegist.Regists.AttachList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val6)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }
        }

        /// <summary>
        /// Recomputes the total file count, sizes the list area to fit it, and writes the count
        /// into the page title.
        /// </summary>
        public void SelectedList()
        {
            // nCount adds the counts of all six lists, using the same sum as BtnSubmit_Clicked.
            int nCount = ClaimListRegist.Regists.DocumentList.Count + ClaimListRegist.Regists.AccountCertList.Count + ClaimListRegist.Regists.ComInvList.Count + ClaimListRegist.Regists.OtherDocumentList.Count + ClaimListRegist.Regists.PolicyErrorList.Count + ClaimListRegist.Regists.AttachList.Count;

            // The default state is collapsed: the list is hidden and the container is one row
            // tall, using whatever RowHeight the list has now.
            stackLayout.HeightRequest = listView.RowHeight;
            listView.IsVisible = false;

            // The list is shown when any of the six AddName values is non-null, even if every list
            // is empty. When all six are null, it stays hidden whatever the counts are.
            if (!(ClaimListRegist.Regists.DocumentAddName == null) ||
                !(ClaimListRegist.Regists.AccountCertAddName == null) ||
                !(ClaimListRegist.Regists.ComInvAddName == null) ||
                !(ClaimListRegist.Regists.OtherDocumentAddName == null) ||
                !(ClaimListRegist.Regists.PolicyErrorAddName == null) ||
                !(ClaimListRegist.Regists.AttachAddName == null))
            {
                // The height allows one 50-unit row beyond the file count. For example, 3 files
                // give 50 × 4 = 200, and 0 files give 50.
                stackLayout.HeightRequest = (50) * (nCount + 1);
                listView.IsVisible = true;
                // A RowHeight of 50 matches the fixed 50-unit row in CreateFileListCell and the
                // multiplier on the line above.
                listView.RowHeight = 50;
            }

            // The title becomes the page-one title text followed by the count in parentheses, for
            // example "… (3)" for three files. It replaces the page-two title set in the
            // constructor.
            this.Title = LanguageHelper.ClaimSubmissionPageOneTitle + " (" + (ClaimListRegist.Regists.DocumentList.Count + ClaimListRegist.Regists.AccountCertList.Count + ClaimListRegist.Regists.ComInvList.Count + ClaimListRegist.Regists.OtherDocumentList.Count + ClaimListRegist.Regists.PolicyErrorList.Count + ClaimListRegist.Regists.AttachList.Count) + ")";
        }

        /// <summary>
        /// Matches ClaimFormListDelete_Tapped step for step. The two differ only in which template
        /// wires them to the delete image.
        /// </summary>
        public void OtherDocListDelete_Tapped(object sender, EventArgs e)
        {
            var tappedItem = ((View)sender).BindingContext;
            string textFilesNumber = tappedItem?.GetType().GetProperty("FilesNumber")?.GetValue(tappedItem)?.ToString();

            var val1 = ClaimListRegist.Regists.DocumentList.Remove(ClaimListRegist.Regists.DocumentList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val1)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val2 = ClaimListRegist.Regists.AccountCertList.Remove(ClaimListRegist.Regists.AccountCertList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val2)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val3 = ClaimListRegist.Regists.ComInvList.Remove(ClaimListRegist.Regists.ComInvList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val3)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val4 = ClaimListRegist.Regists.OtherDocumentList.Remove(ClaimListRegist.Regists.OtherDocumentList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val4)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val5 = ClaimListRegist.Regists.PolicyErrorList.Remove(ClaimListRegist.Regists.PolicyErrorList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val5)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }

            var val6 = ClaimListRegist.Regists.AttachList.Remove(ClaimListRegist.Regists.AttachList.Where(x => x.FilesNumber == textFilesNumber).FirstOrDefault());

            if (val6)
            {
                OnPropertyChanged(nameof(ClaimListRegist));

                SelectedList();
            }
        }

        /// <summary>
        /// Each read of this property builds a new DataTemplate, and the lambda runs once per cell
        /// the list creates. Every cell therefore gets its own controls and tap recognizer.
        /// </summary>
        private DataTemplate ClaimFormListTemplate => new DataTemplate(() => CreateFileListCell(ClaimFormListDelete_Tapped));

        /// <summary>
        /// Uses the same cell layout as ClaimFormListTemplate, but deletion goes through
        /// OtherDocListDelete_Tapped.
        /// </summary>
        private DataTemplate OtherDocListTemplate => new DataTemplate(() => CreateFileListCell(OtherDocListDelete_Tapped));

        /// <summary>
        /// Builds one list row: the file name on the left and a tappable delete icon on the right.
        /// Taps are routed to the handler passed in.
        /// </summary>
        private ViewCell CreateFileListCell(EventHandler deleteTapped)
        {
            var nameLabel = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                FontSize = 26,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromRgb(21, 15, 150),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(nameLabel, 0);
            // The label text comes from the item's AttachImageName. The delete handlers match on
            // FilesNumber instead, so the shown name is not what identifies the entry.
            nameLabel.SetBinding(Label.TextProperty, "AttachImageName");

            var nameGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(nameGrid, 0);
            nameGrid.Children.Add(nameLabel);

            var deleteTap = new TapGestureRecognizer();
            // The handler is attached per cell. When it fires, the sender is the delete image,
            // whose BindingContext the handlers read.
            deleteTap.Tapped += deleteTapped;

            var deleteImage = new Image
            {
                Source = "delete.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 22,
                WidthRequest = 16
            };
            // Only the icon carries the recognizer, so tapping the name does nothing.
            deleteImage.GestureRecognizers.Add(deleteTap);

            var deleteGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(deleteGrid, 1);
            deleteGrid.Children.Add(deleteImage);

            // The star column takes the remaining width for the truncated name, and the fixed
            // 26-unit column holds the 16-wide icon.
            var rowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(26) }
                }
            };
            Grid.SetRow(rowGrid, 0);
            rowGrid.Children.Add(nameGrid);
            rowGrid.Children.Add(deleteGrid);

            // A single row of height 50, with no row spacing, keeps each cell at the 50 units
            // SelectedList uses to size the list area.
            var cellGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) }
                }
            };
            cellGrid.Children.Add(rowGrid);

            // The nested grids are wrapped in a ViewCell, which is the cell type a ListView
            // DataTemplate must produce.
            return new ViewCell { View = cellGrid };
        }
    }
}
