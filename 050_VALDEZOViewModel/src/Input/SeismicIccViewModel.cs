/*
 * Holds the texts and the flag for the ICC static-or-seismic design choice. BracketViewModel binds
 * IsSeismic two-way to the position's ICC seismic option and sets the visibility from the design
 * code. The header and both option texts are fixed English literals set in the constructor and are
 * not bound to any resource, so a culture change leaves them as they are.
 */
using FentaVan.Extensions;
using System.ComponentModel;

namespace VALDEZO.ViewModel.Input
{
  public class SeismicIccViewModel : AbstractBindableViewModel
  {
    private string m_header;
    private static readonly PropertyChangedEventArgs m_headerArgs = EventExtensions.CreatePropertyChangedArgs<SeismicIccViewModel>(o => o.Header);
    public string Header
    {
      get => m_header;
      set
      {
        if (string.Equals(m_header, value) == false)
        {
          m_header = value;
          firePropertyChangedEvent(m_headerArgs);
        }
      }
    }

    private string m_staticDesign;
    private static readonly PropertyChangedEventArgs m_staticDesignArgs = EventExtensions.CreatePropertyChangedArgs<SeismicIccViewModel>(o => o.StaticDesign);
    public string StaticDesign
    {
      get => m_staticDesign;
      set
      {
        if (string.Equals(m_staticDesign, value) == false)
        {
          m_staticDesign = value;
          firePropertyChangedEvent(m_staticDesignArgs);
        }
      }
    }

    private string m_seismicDesign;
    private static readonly PropertyChangedEventArgs m_seismicDesignArgs = EventExtensions.CreatePropertyChangedArgs<SeismicIccViewModel>(o => o.SeismicDesign);
    public string SeismicDesign
    {
      get => m_seismicDesign;
      set
      {
        if (string.Equals(m_seismicDesign, value) == false)
        {
          m_seismicDesign = value;
          firePropertyChangedEvent(m_seismicDesignArgs);
        }
      }
    }

    private bool m_isSeismic;
    private static readonly PropertyChangedEventArgs m_isSeismicArgs = EventExtensions.CreatePropertyChangedArgs<SeismicIccViewModel>(o => o.IsSeismic);
    public bool IsSeismic
    {
      get => m_isSeismic;
      set
      {
        // object.Equals compares the two boxed bools by value, so only a real change of the flag
        // raises the notification.
        if (false == Equals(m_isSeismic, value))
        {
          m_isSeismic = value;
          firePropertyChangedEvent(m_isSeismicArgs);
        }
      }
    }

    public SeismicIccViewModel()
    {
      Header = "Design";
      StaticDesign = "Static design";
      SeismicDesign = "Seismic design (SDC C, D, E or F)";
    }
  }
}
