/*
 * Holds one Model value and raises changing and changed notifications named Model around every
 * change. Subclasses hook in by overriding the two notification methods.
 */
using System.ComponentModel;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.Synchronisation
{
  public abstract class AbstractModelProvider<T> : NotifyPropertyChanged
  {
    #region private members

    private T m_model;

    #endregion private members

    #region ctr

    public AbstractModelProvider() { }

    #endregion ctr



    public T Model
    {
      get { return m_model; }

      set
      {
        // The comparison is by reference, so assigning the same instance raises nothing.
        if ( ( object )m_model != ( object )value )
        {
          OnModelChanging();
          m_model = value;
          OnModelChanged();
        }
      }
    }

    #region model event surrogate members

    private static readonly PropertyChangingEventArgs m_modelChangingArgs = new PropertyChangingEventArgs( "Model" );
    private static readonly PropertyChangedEventArgs m_modelChangedArgs = new PropertyChangedEventArgs( "Model" );

    /// <summary>
    /// Overrides must call the base method to keep the Model notifications. The changing hook runs
    /// while the old value is still in place.
    /// </summary>
    protected virtual void OnModelChanging()
    {
      firePropertyChanging( "Model" );
    }

    protected virtual void OnModelChanged()
    {
      firePropertyChanged( m_modelChangedArgs );
    }
    #endregion model event surrogate members
  }
}
