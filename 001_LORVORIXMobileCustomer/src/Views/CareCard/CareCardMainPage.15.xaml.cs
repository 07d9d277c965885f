/*
 * Shows a swipeable carousel of cards built from values stored in app settings, and rebuilds it
 * each time the page appears. The constructor sets the page as its own binding context, loads the
 * XAML and links the carousel to its page indicator. OnAppearing sets the swipe threshold, empties
 * CardItems and calls ScrollCardview. ScrollCardview fills a loyalty record from stored points
 * values, reads a JSON list of card names and adds one card object for each name it handles. The
 * constructor also builds a data template for a row of two claim label and value pairs.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Services;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using Newtonsoft.Json;
using PanCardView;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
		/// <summary>
		/// Starts true and is set to false only when ScrollCardview meets "Open Health" or a card
		/// name it does not handle; nothing shown sets it back to true.
		/// </summary>
		private bool isNewCard = true;
		/// <summary>
		/// An ObservableCollection raises change notifications, so the Clear in OnAppearing and the
		/// Adds in ScrollCardview reach any view bound to it without reassigning the property.
		/// </summary>
		public ObservableCollection<CardItem> CardItems { get; set; } = new ObservableCollection<CardItem>();

		public CareCardMainPage ()
		{
            var loadTemplate = new DataTemplate(()=>
            {
                // The outer grid's two 50* columns split the row into equal halves. In each inner
                // grid the "auto" column is as wide as its value label and the "*" column takes
                // what is left. For example, a 300-wide row gives 150 per half, and a value
                // needing 40 leaves 110 for its claim label.
                var LHS = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50*") };
                var RHS = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50*") };
                var Leftcol = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") };
                var Rightcol = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto") };
                var Leftcol2 = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") };
                var Rightcol2 = new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto") };

                // The four labels share font, colour and alignment settings and differ only in
                // their bound property and horizontal option; value labels use End so they sit
                // against the right edge of their half.
                var claim1Label = new CustomLabel{
                                    StyleId = "Light",
                                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                    FontSize = 7,
                                    CardFont=true,
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = new Xamarin.Forms.Color(0.0, 0.0, 0.0, 1.0),
                                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                                };
                // The binding path is resolved against each item's binding context when the
                // template is applied, so items need a Claim1 property for this label to show
                // text.
                claim1Label.SetBinding(Label.TextProperty, "Claim1");
                // This assignment replaces the FontSize of 7 from the initializer, giving 6 on
                // phones and 13 on tablets through OnIdiom's conversion to double.
                claim1Label.FontSize = new OnIdiom<double>{ Phone = 6, Tablet = 13 };

                var claimValue1Label = new CustomLabel{
                                    StyleId = "Light",
                                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                    FontSize = 7,
                                    CardFont=true,
                                    HorizontalOptions = LayoutOptions.End,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = new Xamarin.Forms.Color(0.0, 0.0, 0.0, 1.0),
                                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                                };
                claimValue1Label.SetBinding(Label.TextProperty, "ClaimValue1");
                claimValue1Label.FontSize = new OnIdiom<double>{ Phone = 6, Tablet = 13 };

                var claim2Label = new CustomLabel{
                                    StyleId = "Light",
                                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                    FontSize = 7,
                                    CardFont=true,
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = new Xamarin.Forms.Color(0.0, 0.0, 0.0, 1.0),
                                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                                };
                claim2Label.SetBinding(Label.TextProperty, "Claim2");
                claim2Label.FontSize = new OnIdiom<double>{ Phone = 6, Tablet = 13 };

                var claimValue2Label = new CustomLabel{
                                    StyleId = "Light",
                                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                    FontSize = 7,
                                    CardFont=true,
                                    HorizontalOptions = LayoutOptions.End,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = new Xamarin.Forms.Color(0.0, 0.0, 0.0, 1.0),
                                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                                };
                claimValue2Label.SetBinding(Label.TextProperty, "ClaimValue2");
                claimValue2Label.FontSize = new OnIdiom<double>{ Phone = 6, Tablet = 13 };

                // The top margin of 3 separates consecutive cells, and Spacing 0 keeps the grid
                // flush with the stack.
                var viewcell = new ViewCell { View = new StackLayout
                	{ 
					HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0,3,0,0),
                    Spacing=0,
                    Children = {
                        new Grid
                        {
                            ColumnDefinitions = {
                                    LHS,
                                    RHS
                            },
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Children = {
                                {
                                    new Grid
                                    { 
                                        ColumnDefinitions = {
                                                Leftcol,
                                                Rightcol
                                        },
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        RowSpacing =0,
                                        Children = {
                                            { claim1Label, 0, 0 },
                                            { claimValue1Label, 1, 0 }
                                        }
                                    }, 0, 0
                                },
                                {
                                    new Grid {
                                        ColumnDefinitions = {
                                                Leftcol2,
                                                Rightcol2
                                        },
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        RowSpacing =0,
                                        Children = {
                                            { claim2Label, 0, 0 },
                                            { claimValue2Label, 1, 0 }
                                        }
                                    }, 1, 0
                                }
                            }
                        }
                    }
                }};
                return viewcell;
            });


            // Setting the binding context before InitializeComponent lets bindings in the XAML
            // resolve against this page, such as its CardItems, as soon as they are created.
            BindingContext = this;
            InitializeComponent ();
            // CardView and PageControl are named XAML elements, so they are only available after
            // InitializeComponent has run.
            CardView.CarouselPageControl = PageControl;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The threshold is 10% of the card width with a floor of 30. For example, a width of
			// 400 gives 40, and a width of 200 gives 20, which is raised to 30.
			var ThresholdDistance = CardView.ItemWidth * 0.10;
			CardView.ThresholdDistance = ThresholdDistance > 30 ? ThresholdDistance : 30;
			// Clearing first means each appearance rebuilds the list from settings instead of
			// adding cards on top of the previous set.
			this.CardItems.Clear();
			ScrollCardview();
		}

		void ScrollCardview()
		{
            var Loyality = new LoyalityProgram();
            // Both values are read as stored strings; a missing key returns the null default.
            Loyality.PointsExpiring = CrossSettings.Current.GetValueOrDefault("PointsExpirationResult", default(string));
            Loyality.PointsBalance = CrossSettings.Current.GetValueOrDefault("CurrentPointsResult", default(string));
			Loyality.LoyalityType = "Tier1";
			// PointsToNext is set only when the next-tier value does not contain "NA". It is then
			// the member status and the next-tier value on two lines, for example "Gold" and
			// "1200" give "Gold\n1200".
			if(!CrossSettings.Current.GetValueOrDefault("NextTier1PointsResult", default(string)).Contains("NA"))
			Loyality.PointsToNext = CrossSettings.Current.GetValueOrDefault("MemberStatusResult", default(string)) + "\n"+CrossSettings.Current.GetValueOrDefault("NextTier1PointsResult", default(string));
            
			var converter = new PointsforCardResponse(); 

			// Each property name of PointsforCardResponse is used as a settings key, and the
			// stored string is written to the LoyalityProgram property of the same name. This
			// needs every such name to exist on LoyalityProgram as a string-settable property. It
			// runs after the assignments above, so any property with a matching name is replaced
			// by the value stored under that key.
			foreach (var item in converter.GetType().GetProperties())
			{
				Loyality.GetType().GetProperty(item.Name).SetValue(Loyality, CrossSettings.Current.GetValueOrDefault(item.Name, default(string)));
			}

			// An empty stored card list adds only the loyalty card.
			if (CrossSettings.Current.GetValueOrDefault("CardList", default(string)) == "")
			{
				this.CardItems.Add(new LoyalityCard(Loyality));
			}
			else
			{
				string cardlist = CrossSettings.Current.GetValueOrDefault("CardList", default(string));


				// The setting is parsed as a JSON array of card names, and cards are added in
				// array order. A name that appears twice adds two cards.
				var json = JsonConvert.DeserializeObject<List<string>>(cardlist);

				foreach (var item in json)
				{
					// Names are matched exactly, including case, punctuation and the ellipsis in
					// "AI N More…by NESTLÉ". For example, ["Careline", "How Warrior", "Unknown"]
					// adds a CarelineCard and then an OpenHealth card.
					switch (item)
					{
						case "Beauty & Lifestyle":
							this.CardItems.Add(new BeautyCard());
							break;
						case "Reticle":
                            // This card is added on iOS only; on other platforms the name adds
                            // nothing.
                            if (Device.RuntimePlatform == Device.iOS)
                                this.CardItems.Add(new ScanCareCardItem());
							break;
						case "Careline":
							this.CardItems.Add(new CarelineCard());
							break;
						case "Loyalty Program":
							// Repeats the tier setup done before the list is read and passes the
							// same Loyality object used by the empty-list branch.
							Loyality.LoyalityType = "Tier1";
							if(!CrossSettings.Current.GetValueOrDefault("NextTier1PointsResult", default(string)).Contains("NA"))
								Loyality.PointsToNext = CrossSettings.Current.GetValueOrDefault("MemberStatusResult", default(string)) + "\n"+CrossSettings.Current.GetValueOrDefault("NextTier1PointsResult", default(string));
						    
							this.CardItems.Add(new LoyalityCard(Loyality));
							break;
						case "Golden Solutions":
							this.CardItems.Add(new WellnessCard());
                            break;
                        case "FAT-TO-FIT (18/8)":
                            this.CardItems.Add(new FatToFit188Card());
                            break;
                        // This name is matched so that it adds no card and does not fall through
                        // to the default Open Health card.
                        case "How Warrior":
							break;
						case "1KM Smart Challenge":
                            // As with "Reticle", this card is added on iOS only.
                            if (Device.RuntimePlatform == Device.iOS)
							    this.CardItems.Add(new OneKMSmartChallengeCard());
							break;
						case "Chill Challenge":
							this.CardItems.Add(new EasyChallengeCard());
							break;
						case "Bad Cholesterol Blitz":
							this.CardItems.Add(new CholesterolCard());
							break;
						case "Hydrate to Stay Healthy":
							this.CardItems.Add(new HydrateToStayHealthyCard());
							break;
                        case "AI N More…by NESTLÉ":
                            this.CardItems.Add(new AtNMoreCard());
                            break;
						// "Open Health" and every unhandled name add a plain card with category
						// "OpenHealth" and EnrollStatus false, and clear isNewCard.
						case "Open Health":
						default:
							isNewCard = false;
                            this.CardItems.Add(new CardItem { CardCategory = "OpenHealth", EnrollStatus = false });
							break;
					}

				}
			}
		}
	}
}
