/*
 * Label renderer registered only for CustomUnderLinedLAbel. On attach it underlines the native
 * text through its paint flags. It then runs the same StyleId and language font rules as the entry
 * and editor renderers: Cordia New faces when GeneralSelectedLang is "Thai", otherwise Lato faces
 * with a stepped size reduction. The font step sits in a try block with an empty catch, so a
 * failure leaves the remaining font changes unapplied.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using LORVORIX.MobileCustomer.Droid.Renderer;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomUnderLinedLAbel), typeof(CustomUnderLinedLabelRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomUnderLinedLabelRenderer: LabelRenderer
    {
        /// <summary>
        /// Element cast to the custom label, kept only so OnElementChanged can read
        /// GeneralSelectedLang.
        /// </summary>
        CustomUnderLinedLAbel customUnderLinedLAbel;

        public CustomUnderLinedLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if(Control != null)
            {
                try
                {
                    // The flags are assigned rather than combined, so UnderlineText becomes the
                    // full flag set of the native paint.
                    Control.PaintFlags = PaintFlags.UnderlineText;

                    var fontIntent = e.NewElement?.StyleId;

                    var fontSize = e.NewElement?.FontSize;

                    // The export registers this renderer for CustomUnderLinedLAbel alone, so this
                    // cast matches the element type whenever Element is set.
                    customUnderLinedLAbel = (CustomUnderLinedLAbel)Element;

                    // Any language value other than "Thai", null included, takes the Lato branch.
                    if (customUnderLinedLAbel.GeneralSelectedLang == "Thai")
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

                            // Example: 28 exceeds 27 and becomes 19, 19 exceeds 18 and becomes 13,
                            // and 15 or less is left as is.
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

                        // Because the family is written after the size check, a label moved to
                        // Lato here skips the reduction if this method runs on it again.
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
                catch (System.Exception)
                {

                }
             
            }

        }
    }
}
