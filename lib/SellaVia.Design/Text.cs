/*
 * Looks up localized UI strings by key from the embedded resources whose base name is
 * SellaVia.Design.Text in this assembly. The ResourceManager is created on first use and then
 * reused by every property. Each string property passes its own name as the key, together with
 * Culture. When Culture is null, the ResourceManager uses the thread's current UI culture and
 * falls back to the neutral resources. Setting Culture once forces all later lookups into that
 * language.
 */
using System.Globalization;
using System.Resources;

namespace SellaVia.Design
{
    /// <summary>
    /// The program's shared UI texts (menus, tool bars), read from Text.resx in the current UI culture.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// Stays null until ResourceManager is first read; from then on, the same instance and its
        /// cache of loaded resource sets serve every lookup.
        /// </summary>
        private static ResourceManager m_resourceManager;

        /// <summary>
        /// Public, so callers can look up keys that have no typed property here while using the
        /// same base name and assembly.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the root namespace plus the resource file name. The
                // constructor does not check this; a mismatch surfaces as a
                // MissingManifestResourceException on the first GetString call instead.
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.Design.Text", typeof(Text).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property below uses its own name as the key. Renaming a property without renaming
        /// the resx entry, or the reverse, makes the getter return null rather than fail.
        /// </summary>
        public static string Application1Log
        {
            get { return ResourceManager.GetString("Application1Log", Culture); }
        }

        public static string ApplyPosition
        {
            get { return ResourceManager.GetString("ApplyPosition", Culture); }
        }

        /// <summary>
        /// If Culture names a culture that has no resource file of its own, the lookup falls back
        /// through its parent cultures to the neutral Text.resx value.
        /// </summary>
        public static string OK
        {
            get { return ResourceManager.GetString("OK", Culture); }
        }

        public static string CADExport
        {
            get { return ResourceManager.GetString("CADExport", Culture); }
        }

        public static string Calculation
        {
            get { return ResourceManager.GetString("Calculation", Culture); }
        }

        public static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", Culture); }
        }

        public static string Contact
        {
            get { return ResourceManager.GetString("Contact", Culture); }
        }

        public static string Content
        {
            get { return ResourceManager.GetString("Content", Culture); }
        }

        public static string DefaultLayout
        {
            get { return ResourceManager.GetString("DefaultLayout", Culture); }
        }

        public static string DeleteResults
        {
            get { return ResourceManager.GetString("DeleteResults", Culture); }
        }

        public static string Design
        {
            get { return ResourceManager.GetString("Design", Culture); }
        }

        public static string Edit
        {
            get { return ResourceManager.GetString("Edit", Culture); }
        }

        public static string Exit
        {
            get { return ResourceManager.GetString("Exit", Culture); }
        }

        /// <summary>
        /// Within this class, File refers to this string property rather than to System.IO.File;
        /// see System below for how to reach such types from here.
        /// </summary>
        public static string File
        {
            get { return ResourceManager.GetString("File", Culture); }
        }

        public static string Help
        {
            get { return ResourceManager.GetString("Help", Culture); }
        }

        public static string Index
        {
            get { return ResourceManager.GetString("Index", Culture); }
        }

        public static string Info
        {
            get { return ResourceManager.GetString("Info", Culture); }
        }

        public static string Input
        {
            get { return ResourceManager.GetString("Input", Culture); }
        }

        public static string Language
        {
            get { return ResourceManager.GetString("Language", Culture); }
        }

        public static string Layout
        {
            get { return ResourceManager.GetString("Layout", Culture); }
        }

        public static string LoadLayout
        {
            get { return ResourceManager.GetString("LoadLayout", Culture); }
        }

        public static string MergePreview
        {
            get { return ResourceManager.GetString("MergePreview", Culture); }
        }

        public static string MergePrint
        {
            get { return ResourceManager.GetString("MergePrint", Culture); }
        }

        public static string New
        {
            get { return ResourceManager.GetString("New", Culture); }
        }

        public static string NewCalculation
        {
            get { return ResourceManager.GetString("NewCalculation", Culture); }
        }

        public static string OldLayout
        {
            get { return ResourceManager.GetString("OldLayout", Culture); }
        }

        public static string Open
        {
            get { return ResourceManager.GetString("Open", Culture); }
        }

        public static string Options
        {
            get { return ResourceManager.GetString("Options", Culture); }
        }

        public static string OrderList
        {
            get { return ResourceManager.GetString("OrderList", Culture); }
        }

        public static string Output
        {
            get { return ResourceManager.GetString("Output", Culture); }
        }

        /// <summary>
        /// The key keeps this exact casing, because ResourceManager matches keys case-sensitively
        /// unless IgnoreCase is set, and this class never sets it.
        /// </summary>
        public static string PARTcommunityExport
        {
            get { return ResourceManager.GetString("PARTcommunityExport", Culture); }
        }

        public static string PageSettings
        {
            get { return ResourceManager.GetString("PageSettings", Culture); }
        }

        public static string PartsList
        {
            get { return ResourceManager.GetString("PartsList", Culture); }
        }

        public static string PlugIns
        {
            get { return ResourceManager.GetString("PlugIns", Culture); }
        }

        public static string Plus
        {
            get { return ResourceManager.GetString("Plus", Culture); }
        }

        public static string PlusVersion
        {
            get { return ResourceManager.GetString("PlusVersion", Culture); }
        }

        public static string Position
        {
            get { return ResourceManager.GetString("Position", Culture); }
        }

        public static string Preview
        {
            get { return ResourceManager.GetString("Preview", Culture); }
        }

        public static string Print
        {
            get { return ResourceManager.GetString("Print", Culture); }
        }

        public static string PrintExport
        {
            get { return ResourceManager.GetString("PrintExport", Culture); }
        }

        /// <summary>
        /// Returns only the localized label; it holds no project data.
        /// </summary>
        public static string Project
        {
            get { return ResourceManager.GetString("Project", Culture); }
        }

        public static string Recent
        {
            get { return ResourceManager.GetString("Recent", Culture); }
        }

        public static string Redo
        {
            get { return ResourceManager.GetString("Redo", Culture); }
        }

        public static string Registration
        {
            get { return ResourceManager.GetString("Registration", Culture); }
        }

        public static string Save
        {
            get { return ResourceManager.GetString("Save", Culture); }
        }

        public static string SaveAs
        {
            get { return ResourceManager.GetString("SaveAs", Culture); }
        }

        public static string SaveLayout
        {
            get { return ResourceManager.GetString("SaveLayout", Culture); }
        }

        public static string Search
        {
            get { return ResourceManager.GetString("Search", Culture); }
        }

        /// <summary>
        /// This property also hides the System namespace inside the class body. A qualified name
        /// such as System.IO.File written here would bind to this string property, so code added to
        /// this class must start such names with global::System.
        /// </summary>
        public static string System
        {
            get { return ResourceManager.GetString("System", Culture); }
        }

        public static string TenderSpecification
        {
            get { return ResourceManager.GetString("TenderSpecification", Culture); }
        }

        public static string Themes
        {
            get { return ResourceManager.GetString("Themes", Culture); }
        }

        public static string Tools
        {
            get { return ResourceManager.GetString("Tools", Culture); }
        }

        /// <summary>
        /// Every getter does a fresh lookup, so a change to Culture or to the current UI culture
        /// takes effect on the next read.
        /// </summary>
        public static string Undo
        {
            get { return ResourceManager.GetString("Undo", Culture); }
        }

        public static string Update
        {
            get { return ResourceManager.GetString("Update", Culture); }
        }

        public static string View
        {
            // This class raises no change notification, so strings already read and shown are not
            // refreshed when the culture changes; they must be read again.
            get { return ResourceManager.GetString("View", Culture); }
        }
    }
}
