namespace VALDEZO.ViewModel.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BoltResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BoltResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALDEZO.ViewModel.Resources.BoltResource", typeof(BoltResource).Assembly);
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
        
        internal static string BoltHeader {
            get {
                return ResourceManager.GetString("BoltHeader", resourceCulture);
            }
        }
        
        internal static string ClampingLength {
            get {
                return ResourceManager.GetString("ClampingLength", resourceCulture);
            }
        }
        
        internal static string DegreeOfRestraint {
            get {
                return ResourceManager.GetString("DegreeOfRestraint", resourceCulture);
            }
        }
        
        internal static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        internal static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }
        
        internal static string Grade {
            get {
                return ResourceManager.GetString("Grade", resourceCulture);
            }
        }
        
        internal static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        internal static string LeverArm {
            get {
                return ResourceManager.GetString("LeverArm", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string ShearloadWithLevelArm {
            get {
                return ResourceManager.GetString("ShearloadWithLevelArm", resourceCulture);
            }
        }
        
        internal static string StainlessSteel50 {
            get {
                return ResourceManager.GetString("StainlessSteel50", resourceCulture);
            }
        }
        
        internal static string StainlessSteel70 {
            get {
                return ResourceManager.GetString("StainlessSteel70", resourceCulture);
            }
        }
        
        internal static string StainlessSteelHCR50 {
            get {
                return ResourceManager.GetString("StainlessSteelHCR50", resourceCulture);
            }
        }
        
        internal static string Steel46 {
            get {
                return ResourceManager.GetString("Steel46", resourceCulture);
            }
        }
        
        internal static string Steel88 {
            get {
                return ResourceManager.GetString("Steel88", resourceCulture);
            }
        }
    }
}
