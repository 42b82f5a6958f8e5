// Stand-in for Teigha .NET (ODA, commercial, not served): the Teigha.Core runtime classes that
// 002's PdfExporter calls. No ODA engine is present, so modules load as empty objects and the class
// dictionary holds no classes.
namespace Teigha.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base of the ODA runtime objects.
    /// </summary>
    public class OdRxObject
    {
        /// <summary>Casts <paramref name="obj"/> to an OdRxObject (null stays null).</summary>
        public static OdRxObject cast(OdRxObject obj)
        {
            return obj;
        }
    }

    /// <summary>
    /// A runtime class description that can create instances.
    /// </summary>
    public class OdRxClass : OdRxObject
    {
        /// <summary>Casts <paramref name="obj"/> to an OdRxClass, or null when it is none.</summary>
        public static OdRxClass cast(OdRxObject obj)
        {
            return obj as OdRxClass;
        }

        /// <summary>Creates an instance of the class.</summary>
        public virtual OdRxObject create()
        {
            return new OdRxObject();
        }
    }

    /// <summary>
    /// A loaded ODA module.
    /// </summary>
    public class OdRxModule : OdRxObject
    {
        /// <summary>Gets the native handle of <paramref name="module"/> (none here).</summary>
        public static HandleRef getCPtr(OdRxModule module)
        {
            return new HandleRef(module, IntPtr.Zero);
        }
    }

    /// <summary>
    /// Loads ODA modules by name.
    /// </summary>
    public class OdRxDynamicLinker : OdRxObject
    {
        /// <summary>Loads the module <paramref name="moduleName"/>.</summary>
        public OdRxModule loadApp(string moduleName)
        {
            return new OdRxModule();
        }

        /// <summary>Loads the module <paramref name="moduleName"/>.</summary>
        public OdRxModule loadApp(string moduleName, bool silent)
        {
            return new OdRxModule();
        }
    }

    /// <summary>
    /// The dictionary of registered runtime classes.
    /// </summary>
    public class OdRxDictionary : OdRxObject
    {
        /// <summary>Gets the entry <paramref name="key"/>, or null when it is not registered.</summary>
        public OdRxObject getAt(string key)
        {
            return null;
        }
    }

    /// <summary>
    /// Global entry points of the ODA runtime.
    /// </summary>
    public static class Globals
    {
        private static readonly OdRxDynamicLinker m_linker = new OdRxDynamicLinker();
        private static readonly OdRxDictionary m_classes = new OdRxDictionary();

        /// <summary>Gets the module loader.</summary>
        public static OdRxDynamicLinker odrxDynamicLinker()
        {
            return m_linker;
        }

        /// <summary>Gets the class dictionary.</summary>
        public static OdRxDictionary odrxClassDictionary()
        {
            return m_classes;
        }
    }

    /// <summary>
    /// A stream buffer of ODA output.
    /// </summary>
    public class OdStreamBuf : OdRxObject
    {
        /// <summary>Moves to the start of the stream.</summary>
        public void rewind()
        {
        }
    }
}
