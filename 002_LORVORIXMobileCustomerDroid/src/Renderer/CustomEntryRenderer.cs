/*
 * Android renderer registered for every Xamarin.Forms Entry. On attach it replaces the native
 * background with a transparent drawable and turns off keyboard suggestions. It then applies the
 * same StyleId and language font rules as the editor renderer: Cordia New faces for "Thai",
 * otherwise Lato faces plus a stepped size reduction. Unlike the editor, this step runs whenever a
 * native control exists, without checking for a new element.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using LORVORIX.MobileCustomer.Droid.Renderer;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Holds Element cast to CustomEntry for the GeneralSelectedLang check; it is set and read
        /// only inside OnElementChanged.
        /// </summary>
        CustomControl.CustomEntry customEntry;

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                try
                {
                    // A transparent GradientDrawable stands in for the default EditText
                    // background, so no underline or box is drawn.
                    GradientDrawable gradientBackground = new GradientDrawable();

                    gradientBackground.SetColor(global::Android.Graphics.Color.Transparent);
                    Control.SetBackgroundDrawable(gradientBackground);

                    // The raw input type is set to the no-suggestions flag alone, which changes
                    // the reported type without swapping the key listener.
                    Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);

                    var fontIntent = e.NewElement?.StyleId;

                    var fontSize = e.NewElement?.FontSize;

                    // Background and input type are already applied when this cast runs; a plain
                    // Entry throws here, and the empty catch leaves its font untouched.
                    customEntry = (CustomControl.CustomEntry)Element;

                    if (customEntry.GeneralSelectedLang == "Thai")
                    {
                        if (fontIntent == "Bold")
                        {
                            Element.FontFamily = "CordiaNew-Bold.ttf#Cordia New Bold";
                        }

                        if (fontIntent == "Medium")
                        {
                            Element.FontFamily = "CordiaNew.ttf#Cordia New";
                        }

                        if (fontIntent == "Regular")
                        {
                            Element.FontFamily = "CordiaNew.ttf#Cordia New";
                        }

                        if (fontIntent == "Light")
                        {
                            Element.FontFamily = "CordiaNew.ttf#Cordia New";
                        }
                    }
                    else
                    {
                        if (Element.FontFamily != "Lato-Regular.ttf#Lato" && Element.FontFamily != "Lato-Bold.ttf#Lato")
                        {
                            // Example: a size of 24 matches the >18 branch and becomes 18; 17 is
                            // caught by its own branch and becomes 12 before the >15 test is
                            // reached.
                            if (fontSize > 27)
                            {
                                fontSize -= 9;
                                Element.FontSize = (double)fontSize;
                            }
                            else if (fontSize > 18)
                            {
                                fontSize -= 6;
                                Element.FontSize = (double)fontSize;
                            }
                            else if (fontSize == 17)
                            {
                                fontSize -= 5;
                                Element.FontSize = (double)fontSize;
                            }
                            else if (fontSize > 15)
                            {
                                fontSize -= 3;
                                Element.FontSize = (double)fontSize;
                            }
                        }

                        // Weight names other than "Bold", "Medium", "Regular" and "Light" leave
                        // the family unchanged, so such an entry can be shrunk again if this runs
                        // on it a second time.
                        if (fontIntent == "Bold")
                        {
                            Element.FontFamily = "Lato-Bold.ttf#Lato";
                        }

                        if (fontIntent == "Medium")
                        {
                            Element.FontFamily = "Lato-Regular.ttf#Lato";
                        }

                        if (fontIntent == "Regular")
                        {
                            Element.FontFamily = "Lato-Regular.ttf#Lato";
                        }

                        if (fontIntent == "Light")
                        {
                            Element.FontFamily = "Lato-Regular.ttf#Lato";
                        }
                    }


                }
                catch (Exception)
                {

                }
            }

        }
    }
}
