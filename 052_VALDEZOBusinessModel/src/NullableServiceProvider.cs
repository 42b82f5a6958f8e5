/*
 * Maps service types to instances in a Hashtable keyed by Type. Unlike HashTableProvider,
 * GetService answers an unregistered type with null.
 */
using System;
using System.Collections;

namespace VALDEZO.BusinessModel
{
  /// <summary>
  ///   Eine einfache Klasse, die eine Zuordnung der Art Typ to serviceInstance hält.
  /// </summary>
  [Obsolete( "System.ComponentModel.Design.ServiceContainer verwenden." )]
  public class NullableServiceProvider : IServiceProvider

  {
    private readonly Hashtable m_table;

    public NullableServiceProvider()
    {
      m_table = new Hashtable();
    }

    #region IServiceProvider Members

    public object GetService( Type serviceType )
    {
      if ( m_table.ContainsKey( serviceType ) )
      {
        return m_table[serviceType];
      }
      // A miss is not an error, so callers must check the result for null.
      return null;
    }

    #endregion

    
    public void RegisterService<T>( T service )
    {
      // The key is typeof(T), so a second registration for the same T throws ArgumentException
      // from Hashtable.Add.
      m_table.Add( typeof( T ), service );
    }

    public void DeregisterService<T>()
    {
      // Removing a type that is not registered does nothing.
      m_table.Remove( typeof( T ) );
    }
  }
}
