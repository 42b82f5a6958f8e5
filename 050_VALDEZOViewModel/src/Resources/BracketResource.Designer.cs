namespace VALDEZO.ViewModel.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BracketResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BracketResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALDEZO.ViewModel.Resources.BracketResource", typeof(BracketResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Bracket {
            get {
                return ResourceManager.GetString("Bracket", resourceCulture);
            }
        }
        
        public static string BracketBackend {
            get {
                return ResourceManager.GetString("BracketBackend", resourceCulture);
            }
        }
        
        public static string BracketHeight {
            get {
                return ResourceManager.GetString("BracketHeight", resourceCulture);
            }
        }
        
        public static string BracketLength {
            get {
                return ResourceManager.GetString("BracketLength", resourceCulture);
            }
        }
        
        public static string BracketThickness {
            get {
                return ResourceManager.GetString("BracketThickness", resourceCulture);
            }
        }
        
        public static string BracketWidth {
            get {
                return ResourceManager.GetString("BracketWidth", resourceCulture);
            }
        }
        
        public static string ConsiderationOfFlexuralStressOfTheChannelBolt {
            get {
                return ResourceManager.GetString("ConsiderationOfFlexuralStressOfTheChannelBolt", resourceCulture);
            }
        }
        
        public static string CurrentBracket {
            get {
                return ResourceManager.GetString("CurrentBracket", resourceCulture);
            }
        }
        
        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        public static string DistanceBracketTopChannel {
            get {
                return ResourceManager.GetString("DistanceBracketTopChannel", resourceCulture);
            }
        }
        
        public static string DistanceBracketTopLoad {
            get {
                return ResourceManager.GetString("DistanceBracketTopLoad", resourceCulture);
            }
        }
        
        public static string DistanceConcreteSurfaceLoad {
            get {
                return ResourceManager.GetString("DistanceConcreteSurfaceLoad", resourceCulture);
            }
        }
        
        public static string FOS {
            get {
                return ResourceManager.GetString("FOS", resourceCulture);
            }
        }
        
        public static string FrontProtrusion {
            get {
                return ResourceManager.GetString("FrontProtrusion", resourceCulture);
            }
        }
        
        public static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        public static string LoadingPointFromBottom {
            get {
                return ResourceManager.GetString("LoadingPointFromBottom", resourceCulture);
            }
        }
        
        public static string Menu_FOS {
            get {
                return ResourceManager.GetString("Menu_FOS", resourceCulture);
            }
        }
        
        public static string Menu_None {
            get {
                return ResourceManager.GetString("Menu_None", resourceCulture);
            }
        }
        
        public static string Menu_TOS {
            get {
                return ResourceManager.GetString("Menu_TOS", resourceCulture);
            }
        }
        
        public static string NoOfTBolts {
            get {
                return ResourceManager.GetString("NoOfTBolts", resourceCulture);
            }
        }
        
        public static string TBoltSpacing {
            get {
                return ResourceManager.GetString("TBoltSpacing", resourceCulture);
            }
        }
        
        public static string TOS {
            get {
                return ResourceManager.GetString("TOS", resourceCulture);
            }
        }
        
        public static string TOS_BOT {
            get {
                return ResourceManager.GetString("TOS_BOT", resourceCulture);
            }
        }
        
        public static string TOS_TOP {
            get {
                return ResourceManager.GetString("TOS_TOP", resourceCulture);
            }
        }
        
        public static string TypeOfBracket {
            get {
                return ResourceManager.GetString("TypeOfBracket", resourceCulture);
            }
        }
        
        public static string WebSpacing {
            get {
                return ResourceManager.GetString("WebSpacing", resourceCulture);
            }
        }
    }
}
