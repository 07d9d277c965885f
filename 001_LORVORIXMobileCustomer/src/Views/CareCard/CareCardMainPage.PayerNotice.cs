/*
 * Builds, in code, a card view with a header bar that shows a bold policy number between two
 * tappable arrow images, and a body below it that shows a translated payer notice. The views take
 * their values from bindings on PolicyNumber, LeftImgVisible and RightImgVisible, so they show
 * defaults until a binding context that exposes those properties is set. Taps on the arrow cells
 * go to LeftImg_Tapped and RightImg_Tapped in this class. The body carries the header's background
 * color into its upper half, so the notice block seems to hang from the header bar.
 */
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.CustomControl;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
		/// <summary>
		/// Each call returns a new view tree with its own gesture recognizers and bindings, so
		/// callers never share an instance; the result is typed object but holds a Grid.
		/// </summary>
		private object LoadDataTemplate()
		{
			// The recognizer sits on the grid that fills the whole 50-unit column rather than on
			// the 16-unit image, so the whole cell takes the tap.
			var leftImgTap = new TapGestureRecognizer();
			leftImgTap.Tapped += LeftImg_Tapped;

			var leftImgGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				GestureRecognizers =
				{
					leftImgTap
				},
				Children =
				{
					new Image
					{
						Source="lefImg.png",
						WidthRequest=16,
						HorizontalOptions=LayoutOptions.Center,
						Aspect=Aspect.AspectFit,
						VerticalOptions=LayoutOptions.Center,
						HeightRequest = new OnIdiom<double>
						{
							Phone=16,
							Tablet=20
						}
					}
				}
			};
			// When the bound LeftImgVisible is false, the cell is hidden and also stops taking
			// taps.
			leftImgGrid.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");

			var policyNumberLabel = new CustomLabel
			{
				StyleId="Bold",
				FontFamily="DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize= new OnPlatform<double>
				{
					iOS = new OnIdiom<double>
					{
						Phone=20,
						Tablet=25
					},
					Android = new OnIdiom<double>
					{
						Phone=25,
						Tablet=30
					}
				},
				HorizontalOptions=LayoutOptions.CenterAndExpand,
				VerticalOptions=LayoutOptions.CenterAndExpand,
				TextColor=Color.FromRgb(21,15,150),
				HorizontalTextAlignment=TextAlignment.Center,
				VerticalTextAlignment=TextAlignment.Center,
				FixCenterText=true
			};
			// The text comes only from this binding, so the label stays empty if the context has
			// no PolicyNumber.
			policyNumberLabel.SetBinding(Label.TextProperty, "PolicyNumber");

			var rightImgTap = new TapGestureRecognizer();
			rightImgTap.Tapped += RightImg_Tapped;

			var rightImgGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				GestureRecognizers =
				{
					rightImgTap
				},
				Children =
				{
					new Image
					{
						Source="RightImg.png",
						WidthRequest=16,
						HorizontalOptions=LayoutOptions.Center,
						Aspect=Aspect.AspectFit,
						VerticalOptions=LayoutOptions.Center,
						HeightRequest = new OnIdiom<double>
						{
							Phone=16,
							Tablet=20
						}
					}
				}
			};
			rightImgGrid.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");

			// Row 0 is the auto-height header and row 1 takes the rest of the height; phones and
			// tablets get the same two rows.
			return new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				BackgroundColor = Color.Transparent,
				RowDefinitions = new OnIdiom<RowDefinitionCollection>
				{
					Phone = new RowDefinitionCollection
					{
						new RowDefinition{ Height = GridLength.Auto },
						new RowDefinition{ Height = GridLength.Star }
					},
					Tablet = new RowDefinitionCollection
					{
						new RowDefinition{ Height = GridLength.Auto },
						new RowDefinition{ Height = GridLength.Star }
					}
				},
				Children =
				{
					new Grid
					{
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = LayoutOptions.FillAndExpand,
						Padding = new Thickness(0),
						BackgroundColor = new Color(1,0.4,0,1),
						ColumnDefinitions =
						{
							new ColumnDefinition
							{
								// The columns are star, 50, auto, 50 and star, and the two star
								// columns split the leftover width equally, which centers the
								// arrows and number as a group. For example, on a 400-wide bar
								// with a 100-wide number, 400 - 100 - 50 - 50 leaves 200, so each
								// outer column gets 100.
								Width=GridLength.Star
							},
							new ColumnDefinition
							{
								Width=new GridLength(50)
							},
							new ColumnDefinition
							{
								Width=GridLength.Auto
							},
							new ColumnDefinition
							{
								Width=new GridLength(50)
							},
							new ColumnDefinition
							{
								Width=GridLength.Star
							}
						},
						Children =
						{
							{ leftImgGrid, 1, 0 },
							{ policyNumberLabel, 2, 0 },
							{ rightImgGrid, 3, 0 }
						}
					},
					{
						new Grid
						{
							// Two equal star rows sit behind an overlay grid that spans both of
							// them, and the whole body is placed in row 1 of the outer grid.
							HorizontalOptions=LayoutOptions.FillAndExpand,
							VerticalOptions=LayoutOptions.FillAndExpand,
							BackgroundColor=Color.Transparent,
							RowDefinitions=
							{
								new RowDefinition{Height=GridLength.Star},
								new RowDefinition{Height=GridLength.Star}
							},
							Children=
							{
								{
									new StackLayout
									{
										// This row uses the header's color, so the header color
										// extends behind the upper half of the notice.
										VerticalOptions=LayoutOptions.FillAndExpand,
										HorizontalOptions=LayoutOptions.FillAndExpand,
										BackgroundColor=new Color(1,0.4,0,1),
									},
									0, 0
								},
								{
									new StackLayout
									{
										VerticalOptions=LayoutOptions.FillAndExpand,
										HorizontalOptions=LayoutOptions.FillAndExpand,
										BackgroundColor=Color.Transparent
									},
									0, 1
								},
								{
									new Grid
									{
										// It is added with 0, 1, 0, 2, which places it in column 0
										// across rows 0 and 1, so it lies over both background
										// rows; StartAndExpand keeps it at the top.
										Padding=0,
										HorizontalOptions=LayoutOptions.CenterAndExpand,
										VerticalOptions=LayoutOptions.StartAndExpand,
										RowSpacing=0,
										ColumnSpacing=0,
										Margin=new OnIdiom<Thickness>
										{
											Phone=new Thickness(25,0),
											Tablet=new Thickness(50,25)
										},
										Children =
										{
											new Grid
											{
												HorizontalOptions = LayoutOptions.FillAndExpand,
												VerticalOptions = LayoutOptions.FillAndExpand,
												RowSpacing=-3,
												Padding=0,
												Margin=new OnPlatform<Thickness>
												{
													iOS = new OnIdiom<Thickness>
													{
														Phone =new Thickness(20,25,20,0),
														Tablet =new Thickness(35,25,35,0)
													},
													Android = new OnIdiom<Thickness>
													{
														Phone =new Thickness(25,20,25,0),
														Tablet =new Thickness(35,20,35,0)
													}
												},
												Children =
												{
													new CustomLabel
													{
														// The translation is read once, when the view is
														// built, and stored as plain text, so it keeps that
														// text until the view is rebuilt.
														Text = (string)new TranslateExtension { Text = "LabelPayerNoCard" }.ProvideValue(null),
														StyleId="Medium",
														FontFamily="Prompt-Medium.ttf#Prompt-Medium",
														CardFont=true,
														HorizontalOptions=LayoutOptions.FillAndExpand,
														VerticalOptions=LayoutOptions.Start,
														TextColor=new Color(1,1,1,1),
														HorizontalTextAlignment=TextAlignment.Center,
														VerticalTextAlignment=TextAlignment.Start,
														FontSize = new OnIdiom<double>
														{
															Phone=16,
															Tablet=20
														}
													}
												}
											}
										}
									},
									0, 1, 0, 2
								}
							}
						},
						0, 1
					}
				}
			};
        }
    }
}
