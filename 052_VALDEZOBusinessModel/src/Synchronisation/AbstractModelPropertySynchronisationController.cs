/*
 * Keeps a source model and a target model in step by following two model providers. Weak listeners
 * on each provider's Model property copy the provider's current value into Model or Target. A
 * listener on all properties of the current source model forwards every change to OnSourceChanged,
 * which subclasses implement. Model swaps move that listener from the old model to the new one.
 * Events not handled here go to the overridable ReceiveWeakEvent overload.
 */
using System;
using System.ComponentModel;
using System.Windows;

using FentaVan.Extensions;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.Synchronisation
{
  public abstract class AbstractModelPropertySynchronisationController<SourceType, TargetType> :
    AbstractModelProvider<SourceType>,
    IWeakEventListener
    where SourceType : INotifyPropertyChanged
  {
    #region private members

    private readonly AbstractModelProvider<SourceType> m_sourceProvider;
    private readonly AbstractModelProvider<TargetType> m_targetProvider;
    private TargetType m_target;

    #endregion private members

    #region ctr

    public AbstractModelPropertySynchronisationController(
      AbstractModelProvider<SourceType> sourceProvider,
      AbstractModelProvider<TargetType> targetProvider )
    {
      m_sourceProvider = sourceProvider.ThrowIfNull( "sourceProvider" );
      // The listener is limited to the Model property, but the manager also delivers empty-name
      // events, which the handler accepts too.
      PropertyChangedEventManager.AddListener( sourceProvider, this, "Model" );

      m_targetProvider = targetProvider.ThrowIfNull( "targetProvider" );
      PropertyChangedEventManager.AddListener( targetProvider, this, "Model" );

      // Setting Model runs OnModelChanged and hooks the source model. Setting Target calls the
      // virtual OnTargetChanging and OnTargetChanged, so derived overrides run before the derived
      // constructor body.
      Model = sourceProvider.Model;
      Target = targetProvider.Model;
    }
    #endregion ctr



    public TargetType Target
    {
      get { return m_target; }
      set
      {
        // The comparison is by reference, so assigning the same instance again raises no events.
        if ( ( object )m_target != ( object )value )
        {
          OnTargetChanging();
          m_target = value;
          OnTargetChanged();
        }
      }
    }


    protected abstract void OnSourceChanged( SourceType sender, PropertyChangedEventArgs args );


    #region IWeakEventListener Members

    bool IWeakEventListener.ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
    {
      if ( typeof( PropertyChangedEventManager ).IsAssignableFrom( managerType ) )
      {
        var args = ( PropertyChangedEventArgs )e;

        // Senders are checked in order: source provider, then target provider, then the current
        // source model. Property names other than "" or Model from a provider fall through to the
        // overridable overload.
        if ( m_sourceProvider == sender )
        {
          // ReSharper disable once SwitchStatementMissingSomeCases
          switch ( args.PropertyName )
          {
            case "":
            case "Model":
              Model = m_sourceProvider.Model;
              return true;
          }
        }
        else if ( m_targetProvider == sender )
        {
          // ReSharper disable once SwitchStatementMissingSomeCases
          switch ( args.PropertyName )
          {
            case "":
            case "Model":
              Target = m_targetProvider.Model;
              return true;
          }
        }
        else if ( ( object )Model == sender )
        {
          // Only the current Model reaches here, because an old model's listener is removed when
          // the model changes.
          OnSourceChanged( Model, args );
          return true;
        }
      }

      // This binds to the protected virtual overload, not to the explicit interface method, so
      // there is no recursion.
      return ReceiveWeakEvent( managerType, sender, e );
    }

    #endregion IWeakEventListener Members

    #region AbstractModelProvider<SourceType> Member

    /// <summary>
    /// Unhooking the old model before the swap stops its later changes from arriving.
    /// </summary>
    protected override void OnModelChanging()
    {
      if ( Model != null )
      {
        PropertyChangedEventManager.RemoveListener( Model, this, string.Empty );
      }

      base.OnModelChanging();
    }

    protected override void OnModelChanged()
    {
      if ( Model != null )
      {
        PropertyChangedEventManager.AddListener( Model, this, string.Empty );
      }

      base.OnModelChanged();
    }

    #endregion AbstractModelProvider<SourceType> Member


    #region target event surrogate members

    private static readonly PropertyChangingEventArgs m_targetChangingArgs = new PropertyChangingEventArgs( "Target" );
    private static readonly PropertyChangedEventArgs m_targetChangedArgs = new PropertyChangedEventArgs( "Target" );

    protected virtual void OnTargetChanging()
    {
      firePropertyChanging( "Target" );
    }

    protected virtual void OnTargetChanged()
    {
      firePropertyChanged( m_targetChangedArgs );
    }
    #endregion target event surrogate members



    /// <summary>
    /// Subclasses override this to handle further events. The default false reports them as
    /// unhandled.
    /// </summary>
    protected virtual bool ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
    {
      return false;
    }
  }
}
