/*
 * Bindable header of a list entry, with text, an icon source path and a background brush. Each
 * property raises PropertyChanged only when its value actually changes. The defaults are empty
 * text, an empty icon path and a white background.
 */
using FentaVan.WPF.Controls;
using System.Windows.Media;
using static VALDEZO.Contracts.IValidation;

namespace VALDEZO.Project.Rail.Selection.ViewModel.Entry
{
  internal class EntryHeader: AbstractViewModel
  {
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_headerArgs
      = new System.ComponentModel.PropertyChangedEventArgs(nameof(Header));
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_iconSourceArgs
      = new System.ComponentModel.PropertyChangedEventArgs(nameof(IconSource));
    private static readonly System.ComponentModel.PropertyChangedEventArgs m_backgroundArgs
      = new System.ComponentModel.PropertyChangedEventArgs(nameof(Background));


    private string m_header = string.Empty;
    private string m_iconSource = string.Empty;

    private Brush m_background = System.Windows.Media.Brushes.White;

    public EntryHeader()
    {
    }

    public string Header
    {
      get => m_header;
      set
      {
        // string.Equals compares by ordinal value, so assigning an equal string raises nothing.
        if (!string.Equals(m_header,value))
        {
          m_header = value;
          firePropertyChangedEvent(m_headerArgs);
        }
      }
    }

    public string IconSource
    {
      get => m_iconSource;
      set
      {
        if (!string.Equals(m_iconSource,value))
        {
          m_iconSource = value;
          firePropertyChangedEvent(m_iconSourceArgs);
        }
      }
    }

    public Brush Background
    {
      get => m_background;
      set
      {
        // Brushes are compared by reference, so a different brush instance with the same colour
        // still raises a change.
        if (!ReferenceEquals(m_background,value))
        {
          m_background = value;
          firePropertyChangedEvent(m_backgroundArgs);
        }
      }
    }
  }
}
