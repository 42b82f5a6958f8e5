using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace VALDEZO.Tests.TestWriter
{
    /// <summary>
    /// Test stand-in for any contract interface: properties answer from Values (unset interface
    /// properties give a nested stand-in, unset measurements zero), GetService&lt;T&gt; answers from
    /// Values under T's name, a stand-in with a "List" forwards the list members to it, and one
    /// with a "Measurement" answers its indexer with the measurement's value in that unit.
    /// </summary>
    public class StandIn : DispatchProxy
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public static T Of<T>(params (string Name, object Value)[] values) where T : class
        {
            var proxy = (T)Create(typeof(T), typeof(StandIn));
            foreach (var (name, value) in values)
                ((StandIn)(object)proxy).Values[name] = value;
            return proxy;
        }

        public static object Of(Type type)
        {
            return Create(type, typeof(StandIn));
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.IsGenericMethod && method.Name == "GetService")
                return Values.TryGetValue(method.GetGenericArguments()[0].Name, out var service) ? service : null;
            if (Values.TryGetValue("List", out var list) && method.DeclaringType.IsInstanceOfType(list))
                return method.Invoke(list, args);
            if (Values.TryGetValue("Measurement", out var measurement) && (method.Name == "get_Item" || method.Name == "Value"))
                return measurement.GetType().GetMethod("Value", new[] { args[0].GetType() }).Invoke(measurement, args);
            if (method.Name.StartsWith("set_"))
            {
                Values[method.Name.Substring(4)] = args[0];
                return null;
            }

            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            if (Values.TryGetValue(name, out var value))
                return value;

            Type type = method.ReturnType;
            if (type == typeof(void) || type == typeof(string))
                return null;
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (type.IsInterface && !typeof(IEnumerable).IsAssignableFrom(type) && method.Name.StartsWith("get_") && args.Length == 0)
                return Values[name] = Of(type);
            if (!type.IsInterface && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
