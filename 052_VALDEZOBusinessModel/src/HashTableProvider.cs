/*
 * Keeps a map from service Type to instance in a Hashtable. Entries can come from a dictionary at
 * construction or from RegisterService, and GetService throws for any type that is not registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VALDEZO.BusinessModel
{
  /// <summary>
  ///   Eine einfache Klasse, die eine Zuordnung der Art Typ to serviceInstance hält.
  /// </summary>
  public class HashTableProvider : IServiceProvider
  {
    #region private members

    private readonly Hashtable m_table;

    #endregion private members



    #region ctr

    protected HashTableProvider()
    {
      m_table = new Hashtable();
    }

    public HashTableProvider( Dictionary<Type, object> serviceMap )
      : this()
    {
      foreach ( var p in serviceMap )
      {
        // Hashtable.Add throws ArgumentException on a duplicate key, but the source dictionary
        // cannot hold one.
        m_table.Add( p.Key, p.Value );
      }
    }

    #endregion ctr



    public object GetService( Type serviceType )
    {
      if ( m_table.ContainsKey( serviceType ) )
      {
        return m_table[serviceType];
      }

      // Unlike NullableServiceProvider, an unknown type is an error here rather than a null
      // result.
      throw new ArgumentException();
    }



    public void RegisterService<T>( T service )
    {
      // The key is the static type argument T, not service.GetType(), so
      // RegisterService<IFoo>(impl) is found only through typeof(IFoo). Registering the same T
      // twice throws.
      m_table.Add( typeof( T ), service );
    }

    public void DeregisterService<T>()
    {
      m_table.Remove( typeof( T ) );
    }
  }
}
