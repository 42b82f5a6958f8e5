/*
 * Stands in for any interface with a DispatchProxy whose calls are answered from one dictionary
 * shared by every proxy built from it. Unset interface results become nested proxies, so a chain
 * of member accesses resolves to a single dotted key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VALDEZO.Tests.Graphic
{
    /// <summary>Answers each interface member from a value table keyed by its path ("Geometry.c11"); void calls
    /// are listed under "calls" when the table has that key.</summary>
    public class Fake : DispatchProxy
    {
        private string m_path;
        private IDictionary<string, object> m_values;

        public static T Of<T>(IDictionary<string, object> values, string path = "")
        {
            return (T)Create(typeof(T), values, path);
        }

        private static object Create(Type type, IDictionary<string, object> values, string path)
        {
            // DispatchProxy.Create<T, TProxy>() is reached by reflection because nested proxies
            // know their interface only at run time.
            object proxy = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, Type.EmptyTypes)
                .MakeGenericMethod(type, typeof(Fake)).Invoke(null, null);
            ((Fake)proxy).m_path = path;
            ((Fake)proxy).m_values = values;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The key part is a generic method's return type name, an indexer's first argument, or
            // a getter's name without get_; any other member uses its raw name, so setters stay
            // set_X.
            string name = method.IsGenericMethod ? method.ReturnType.Name
                        : method.Name == "get_Item" ? args[0].ToString()
                        : method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            // Void calls are recorded with their first argument, or null when there is none.
            if (method.ReturnType == typeof(void) && m_values.TryGetValue("calls", out object calls))
                ((List<(string, object)>)calls).Add((m_path + name, args.FirstOrDefault()));
            if (m_values.TryGetValue(m_path + name, out object value))
                return value;
            Type type = method.ReturnType;
            if (type == typeof(void))
                return null;
            if (type.IsInterface)
                return Create(type, m_values, m_path + name + ".");
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
