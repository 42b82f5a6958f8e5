/*
 * Immutable holder that pairs a culture with a display text and an image. Culture is copied from
 * cultureInfo.Name once, at construction, so it always matches the CultureInfo passed in.
 */
using System.Windows.Media;
using System.Windows;
using System.Globalization;

namespace VALDEZO.ViewModel
{
    public class Country
    {
        private ImageSource imageSource;
        private string culture = string.Empty;
        private string text;
        private CultureInfo cultureInfo;

        public Country(CultureInfo cultureInfo, string text, ImageSource imageSource)
        {
            this.cultureInfo = cultureInfo;
            // A null cultureInfo throws here.
            this.culture = cultureInfo.Name;
            this.text = text;
            this.imageSource = imageSource;
        }

        public string Culture
        {
            get { return this.culture; }
        }

        public CultureInfo CultureInfo
        {
            get { return this.cultureInfo; }
        }

        public System.Windows.Media.ImageSource ImageSource
        {
            get { return this.imageSource; }
        }

        public string Text
        {
            get { return text; }
        }
    }
}
