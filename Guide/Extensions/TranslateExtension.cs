/*
 * XAML markup extension that looks up Text as a key in the embedded Guide.Resx.Resources table and
 * returns the localized string, falling back to the key itself when no entry exists. A translation
 * containing a literal backslash-n sequence is returned as a FormattedString with one span per
 * line instead of a plain string.
 */
using System;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Resources;
using Guide.Interfaces;
using System.Globalization;


namespace Guide.Extensions
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        readonly CultureInfo ci;
        const string ResourceId = "Guide.Resx.Resources";

        public TranslateExtension()
        {
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                // On other platforms ci stays null, and ResourceManager then uses the current UI
                // culture.
                ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return "";
            }

            var resourceManager = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
            var translation = resourceManager.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text; // default to the Text as the ID
            }

            if (translation.Contains("\\n"))
            {
                var formattedString = new FormattedString();

                // For the text A\nB the spans are A, newline, B, newline: every line, including
                // the last, is followed by a line break.
                foreach (var line in translation.Split(new string[] {"\\n"}, StringSplitOptions.None))
                {
                    formattedString.Spans.Add(new Span { Text = line });
                    formattedString.Spans.Add(new Span { Text = Environment.NewLine });
                }

                return formattedString;
            }



            return translation;
        }
    }
}
