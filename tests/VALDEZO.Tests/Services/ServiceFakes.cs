using System;
using System.Collections.Generic;
using System.Reflection;
using VALDEZO.Contracts;

namespace VALDEZO.Tests.Services
{
    /// <summary>
    /// Answers each call with the value stored under the member's name (getters without "get_",
    /// GetService&lt;T&gt; under T's name, list[i] under "Item" + i). An interface left unset answers with a fake of its own,
    /// a measurement with a MeasurementProperty, a value type with its default.
    /// </summary>
    public class Fake : DispatchProxy
    {
        public Dictionary<string, object> Values = new Dictionary<string, object>();

        public static T Of<T>(Dictionary<string, object> values = null)
        {
            object proxy = DispatchProxy.Create(typeof(T), typeof(Fake));
            ((Fake)proxy).Values = values ?? new Dictionary<string, object>();
            return (T)proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            string name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
            if (targetMethod.IsGenericMethod)
                name = targetMethod.GetGenericArguments()[0].Name;
            else if (name == "Item" && args.Length == 1)
                name = "Item" + args[0];
            object value;
            if (Values.TryGetValue(name, out value))
                return value;

            Type type = targetMethod.ReturnType;
            if (type == typeof(void))
                return null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IMeasurementProperty<>))
                value = Activator.CreateInstance(typeof(MeasurementProperty<>).MakeGenericType(type.GetGenericArguments()), name);
            else if (type.IsInterface && targetMethod.Name.StartsWith("get_"))
                value = DispatchProxy.Create(type, typeof(Fake));
            else if (type == typeof(string))
                value = string.Empty;
            else
                return type.IsValueType ? Activator.CreateInstance(type) : null;

            Values[name] = value;
            return value;
        }
    }
}
