/*
 * Holds a culture together with a display text and an image; the culture name is taken from the
 * CultureInfo at construction and exposed through read-only properties.
 */
using System.Globalization;
using System.Windows.Media;

namespace VALDEZO.Windows.Host.ViewModels
{
  public class Country
  {
    private ImageSource imageSource;
    private string culture = string.Empty;
    private string text;
    private CultureInfo cultureInfo;

    public string Culture { get { return culture; } }
    public CultureInfo CultureInfo { get { return cultureInfo; } }
    public ImageSource ImageSource { get { return imageSource; } }
    public string Text { get { return text; } }
    
    public Country(CultureInfo cultureInfo, string text, ImageSource imageSource)
    {
      this.cultureInfo = cultureInfo;
      // A non-null cultureInfo is required; Culture becomes its Name, e.g. "de-DE".
      this.culture = cultureInfo.Name;
      this.text = text;
      this.imageSource = imageSource;
    }
  }
}
