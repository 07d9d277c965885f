/*
 * Android renderer registered for every Xamarin.Forms Editor. On attach it shows a CustomEditor
 * Placeholder as the native hint and removes the native background. It then picks a font from the
 * element's StyleId and GeneralSelectedLang: Cordia New faces for "Thai", otherwise Lato faces
 * with a stepped size reduction. OnElementPropertyChanged reapplies the hint whenever Placeholder
 * changes.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Droid.Renderer;
using Android.Content;
using System;
using System.ComponentModel;

[assembly: ExportRenderer(typeof(Editor), typeof(CustomEditorRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomEditorRenderer : EditorRenderer
    {
        CustomControl.CustomEditor customEditor;

        public CustomEditorRenderer()
        {

        }


        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Skips all setup when the renderer is being detached and no new element is supplied.
            if (e.NewElement != null)
            {

                // Placeholder is read from CustomEditor; a plain Editor reaching this renderer
                // keeps its hint as set.
                var element = e.NewElement as CustomControl.CustomEditor;

                if (element != null)
                    Control.Hint = element.Placeholder;
                Control.Background = null;//Remove entry boarder


                try
                {
                    // StyleId carries the weight name; only "Bold", "Medium", "Regular" and
                    // "Light" change the family, and any other value leaves it as set.
                    var fontIntent = e.NewElement?.StyleId;

                    var fontSize = e.NewElement?.FontSize;

                    // A plain Editor fails this cast, and the empty catch then skips the font
                    // logic entirely while the hint and background changes above stay applied.
                    customEditor = (CustomControl.CustomEditor)Element;

                    if (customEditor.GeneralSelectedLang == "Thai")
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
                        // An element already on a Lato face keeps its size, so an element this
                        // code has already moved to Lato is not shrunk a second time.
                        if (Element.FontFamily != "Lato-Regular.ttf#Lato" && Element.FontFamily != "Lato-Bold.ttf#Lato")
                        {
                            // Only the first matching branch applies, and 17 is tested before the
                            // >15 case: 30 becomes 21, 20 becomes 14, 17 becomes 12, 16 becomes
                            // 13, 18 becomes 15, and 15 or less is unchanged; a null size matches
                            // no branch.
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

                        // The family is set after the size check, so the Lato test above sees the
                        // family as it was before this call.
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


        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only a Placeholder change reapplies the hint; other property changes go to the base
            // renderer alone.
            if (e.PropertyName == CustomControl.CustomEditor.PlaceholderProperty.PropertyName)
            {
                var element = Element as CustomControl.CustomEditor;
                if (element != null)
                    Control.Hint = element.Placeholder;
                Control.Background = null;//Remove entry boarder
            }
        }
    }
}
