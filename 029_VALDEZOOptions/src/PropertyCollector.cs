/*
 * Yields the names of a type's public properties lazily, in the order Type.GetProperties returns
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace VALDEZO.Options
{
    class PropertyCollector
    {
        public PropertyCollector()
        {
        }

        public IEnumerable GetPropNames(Type type)
        {
            foreach (PropertyInfo info in type.GetProperties())
            {
                yield return info.Name;
            }
        }
    }
}
