using System;

namespace SellaVia.Common
{
    /// <summary>
    /// The name a plug-in is shown under instead of its class name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PlugInNameAttribute : Attribute
    {
        public PlugInNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
