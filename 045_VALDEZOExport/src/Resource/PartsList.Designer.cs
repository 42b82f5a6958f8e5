namespace VALDEZO.Export.Resource {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PartsList {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PartsList() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALDEZO.Export.Resource.PartsList", typeof(PartsList).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CompositionHeader {
            get {
                return ResourceManager.GetString("CompositionHeader", resourceCulture);
            }
        }

        internal static string ElementCount {
            get {
                return ResourceManager.GetString("ElementCount", resourceCulture);
            }
        }

        internal static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }

        internal static string PositionCount {
            get {
                return ResourceManager.GetString("PositionCount", resourceCulture);
            }
        }

        internal static string SheetHeader {
            get {
                return ResourceManager.GetString("SheetHeader", resourceCulture);
            }
        }

        internal static string SheetName {
            get {
                return ResourceManager.GetString("SheetName", resourceCulture);
            }
        }

        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
    }
}
