/*
 * XAML markup extension that turns the resource key in Text into a value localized for the app's
 * current culture. ProvideValue looks the key up in AppResources. It returns an ImageSource when
 * the translation is an absolute URI, and otherwise a string, falling back to the key itself. It
 * also sets horizontal alignment on certain custom Entry and Label targets.
 */
using System;
using System.Xml.Serialization;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.BindableProperty;

namespace LORVORIX.MobileCustomer.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no key there is nothing to look up, so an empty string is returned before any
            // culture or resource access.
            if (Text == null)
                return "";


            var ci = CrossMultilingual.Current.CurrentCultureInfo;
            var resmgr = AppResources.ResourceManager;
            var translation = resmgr.GetString(Text, ci);

            // The URI test comes before the null fallback, so only a real translation can become
            // an image, never the key itself.
            if (Uri.IsWellFormedUriString(translation,UriKind.Absolute))
            {
                return ImageSource.FromUri(new Uri(translation));
            }


            if (translation == null)
            {
                translation = Text;
            }

            string EntryHorizontalTextAlignment, LabelHorizontalTextAlignment;

            // Both branches pick Start, so every matched target below gets TextAlignment.Start
            // whatever the language.
            if (ci.TwoLetterISOLanguageName.ToLower() == "th")
            {
                EntryHorizontalTextAlignment = "Start";
                LabelHorizontalTextAlignment = "Start";
            }
            else
            {
                EntryHorizontalTextAlignment = "Start";
                LabelHorizontalTextAlignment = "Start";
            }

            var provider = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provider != null)
            {
                string providerTargetType = provider.TargetObject.GetType().Name;
                if (provider.TargetProperty != null)
                {
                    // Alignment changes only when the extension is assigned to a bindable property
                    // named Text.
                    if (((BindableProperty)provider.TargetProperty).PropertyName == "Text")
                    {
                        // Matching uses the exact runtime type name, so a subclass with another
                        // name is skipped, and the cast needs these types to derive from Entry.
                        if (providerTargetType == "CustomEditor" || providerTargetType == "CustomEntry" || providerTargetType == "CustomEntryWithError")
                        {
                            ((Entry)provider.TargetObject).HorizontalTextAlignment = EntryHorizontalTextAlignment == "Start" ? TextAlignment.Start : TextAlignment.End;
                        }

                        if (providerTargetType == "CustomLabel" || providerTargetType == "CustomNotifyLabel" || providerTargetType == "CustomUnderLinedLabel")
                        {
                            ((Label)provider.TargetObject).HorizontalTextAlignment = LabelHorizontalTextAlignment == "Start" ? TextAlignment.Start : TextAlignment.End;
                        }

                    }
                }
            }

            return translation;
        }
    }
}
