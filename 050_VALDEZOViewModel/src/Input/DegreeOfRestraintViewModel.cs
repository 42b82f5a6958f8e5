/*
 * Offers the degree of restraint as a range from 1 to 2. The lower end is labelled "None" and the
 * upper end "Full" through BoltResource. The value starts at 1, and ValueText mirrors it through
 * the base class's binding manager.
 */
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Input
{
  public class DegreeOfRestraintViewModel : AbstractRangeViewModel
  {
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_minimumTextArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<DegreeOfRestraintViewModel>(o => o.MinimumText);
    private string m_minimumText;
    public string MinimumText
    {
      get => m_minimumText;
      set
      {
        if (string.Equals(m_minimumText, value) == false)
        {
          m_minimumText = value;
          firePropertyChangedEvent(m_minimumTextArgs);
        }
      }
    }

    private static readonly System.ComponentModel.PropertyChangedEventArgs m_maximumTextArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<DegreeOfRestraintViewModel>(o => o.MaximumText);
    private string m_maximumText;
    public string MaximumText
    {
      get => m_maximumText;
      set
      {
        if (string.Equals(m_maximumText, value) == false)
        {
          m_maximumText = value;
          firePropertyChangedEvent(m_maximumTextArgs);
        }
      }
    }

    private static readonly System.ComponentModel.PropertyChangedEventArgs m_valueTextArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<DegreeOfRestraintViewModel>(o => o.ValueText);
    private string m_valueText;
    public string ValueText
    {
      get => m_valueText;
      set
      {
        if (string.Equals(m_valueText, value) == false)
        {
          m_valueText = value;
          firePropertyChangedEvent(m_valueTextArgs);
        }
      }
    }

    public DegreeOfRestraintViewModel()
    {
      // Formatted with one decimal in the current culture, so 1.5 shows as "1.5", or "1,5" in a
      // culture that uses a decimal comma.
      m_bindings.AddOneWay(() => this.Value, () => ValueText, v => v.ToString("0.0"));

      // The end labels are read from resources once, at construction.
      MinimumText = BoltResource.None;
      MaximumText = BoltResource.Full;
      Minimum = 1;
      Value = 1;
      Maximum = 2;
    }
  }
}
