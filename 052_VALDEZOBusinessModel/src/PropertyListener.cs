/*
 * Routes PropertyChanged events from one source to per-property callbacks. Subscriptions go
 * through the weak PropertyChangedEventManager, so the source does not keep this listener alive,
 * and the owner must hold a reference to it. Each RegisterCallback adds one manager subscription
 * for that name, and DeregisterCallback removes it. Events arrive through ReceiveWeakEvent, which
 * looks up the callback for the changed name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using FentaVan.Extensions;

namespace VALDEZO.BusinessModel
{
  public sealed class
    PropertyChangedListener<T> :
      IWeakEventListener
    where T : INotifyPropertyChanged
  {
    #region private members

    private readonly T m_eventSource;
    private readonly bool m_acceptSourceEventsForAllProperties;
    /// <summary>
    /// Holds at most one callback per property name. Duplicate registration throws.
    /// </summary>
    private IDictionary<string, Action<T, PropertyChangedEventArgs>> m_callbacks;

    #endregion private members


    #region ctr

    public PropertyChangedListener( T eventSource, bool acceptSourceEventsForAllProperties = true )
    {
      if ( eventSource == null )
      {
        throw new ArgumentNullException( "eventSource" );
      }

      m_eventSource = eventSource;
      m_acceptSourceEventsForAllProperties = acceptSourceEventsForAllProperties;
      m_callbacks = new Dictionary<string, Action<T, PropertyChangedEventArgs>>();
    }
    #endregion ctr



    #region CallBack de/-Registration

    public void RegisterCallback( string propertyName, Action<T, PropertyChangedEventArgs> callback )
    {
      callback.ThrowIfNull( "callback" );

      if ( m_callbacks.ContainsKey( propertyName ) )
      {
        // A second callback for the same name is rejected rather than chained.
        throw new ArgumentException();
      }

      m_callbacks.Add( propertyName, callback );

      // The dictionary entry is added before subscribing, so an event raised during subscription
      // already finds its callback.
      PropertyChangedEventManager.AddListener( m_eventSource, this, propertyName );
    }

    public void DeregisterCallback( string propertyName )
    {
      if ( !m_callbacks.ContainsKey( propertyName ) )
      {
        throw new ArgumentException();
      }

      m_callbacks.Remove( propertyName );

      PropertyChangedEventManager.RemoveListener( m_eventSource, this, propertyName );
    }

    #endregion CallBack de/-Registration

    #region IWeakEventListener Members

    bool IWeakEventListener.ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
    {
      if ( typeof( PropertyChangedEventManager ).IsAssignableFrom( managerType ) )
      {
        // A direct cast throws on a wrong type instead of yielding null, so the null check only
        // catches a null e.
        var args = ( PropertyChangedEventArgs )e;
        if ( args != null )
        {
          // An empty or null name means all properties changed, so every registered callback runs.
          if ( string.IsNullOrEmpty( args.PropertyName ) )
          {
            foreach ( var p in m_callbacks.Values )
            {
              p( m_eventSource, args );
            }

            return true;
          }

          if ( m_callbacks.ContainsKey( args.PropertyName ) )
          {
            m_callbacks[args.PropertyName]( m_eventSource, args );
            return true;
          }

          // Unmatched names are reported as handled only when this flag is set. Example: with only
          // "" registered, an event for "X" invokes no callback and returns the flag.
          if ( m_acceptSourceEventsForAllProperties )
          {
            return true;
          }
        }
      }

      return false;
    }

    #endregion IWeakEventListener Members
  }
}
