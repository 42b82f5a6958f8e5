/*
 * Exposes the view controller's current model as Model when that model implements IPosition, and
 * null otherwise. It listens weakly for IModel changes on the controller and re-reads the model on
 * each one. Dispose only sets a flag, and the next event after that removes the listener.
 */
using System;
using System.ComponentModel;
using System.Windows;

using FentaVan.Extensions;

using SellaVia.Common;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.Synchronisation
{
  public sealed class PositionProvider : AbstractModelProvider<IPosition>, IWeakEventListener, IDisposable
  {
    #region private members

    private bool m_isDisposed;

    #endregion private members

    #region ctr

    public PositionProvider( IApplicationService serviceContainer )
    {
      var viewController = serviceContainer.ThrowIfNull( "serviceContainer" ).GetService<VALDEZO.Contracts.IViewController>();
      // GetService returned no controller, so there is nothing to track.
      if ( viewController == null )
      {
        throw new ArgumentException();
      }

      // The subscription is made before the first read, so a change that comes right after
      // construction is still seen.
      PropertyChangedEventManager.AddListener( viewController, this, "IModel" );
      Model = GetPosition( viewController );
    }

    public PositionProvider( VALDEZO.Contracts.IViewController viewController )
    {
      PropertyChangedEventManager.AddListener( viewController.ThrowIfNull( "ViewController" ), this, "IModel" );
      Model = GetPosition( viewController );
    }

    #endregion ctr



    #region IWeakEventListener Members

    bool IWeakEventListener.ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
    {
      if ( typeof( PropertyChangedEventManager ).IsAssignableFrom( managerType ) )
      {
        // After Dispose, the first delivered event unsubscribes, and Model stops updating.
        if ( m_isDisposed )
        {
          PropertyChangedEventManager.RemoveListener( ( VALDEZO.Contracts.IViewController )sender, this, "IModel" );
          return true;
        }

        var args = ( PropertyChangedEventArgs )e;
        switch ( args.PropertyName )
        {
          case "":
          case "IModel":
            // The sender is cast to the controller. This works because only controllers are
            // subscribed.
            Model = GetPosition( ( VALDEZO.Contracts.IViewController )sender );
            return true;
        }
      }

      return false;
    }

    #endregion IWeakEventListener Members

    #region Implementation of IDisposable

    public void Dispose()
    {
      m_isDisposed = true;
      GC.SuppressFinalize( this );
    }

    #endregion

    private IPosition GetPosition( VALDEZO.Contracts.IViewController viewController )
    {
      var model = viewController.Model;
      // The interface is matched by full name with case-sensitive comparison. A model that
      // implements IPosition is returned, and any other model gives null.
      return ( model != null && model.GetType().GetInterface( typeof( IPosition ).FullName, false ) != null ) ?
        ( IPosition )model :
        null;
    }
  }
}
