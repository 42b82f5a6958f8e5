namespace VALDEZO.Windows.Controls.Resources
{

    /// <summary>
    ///  Ein stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw..
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ".ResX"-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder generieren Sie Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BELMENOResource
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BELMENOResource()
        {
        }

        /// <summary>
        ///  Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALDEZO.Windows.Controls.Resources.BELMENOResource", typeof(BELMENOResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///  Ressourcen-Zuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Auto ähnelt.
        /// </summary>
        internal static string Auto
        {
            get
            {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die nach Statik ähnelt.
        /// </summary>
        internal static string CalculationReinforcement
        {
            get
            {
                return ResourceManager.GetString("CalculationReinforcement", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Ausgeführt ähnelt.
        /// </summary>
        internal static string DefinedAdjustment
        {
            get
            {
                return ResourceManager.GetString("DefinedAdjustment", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Ermüdungsbelastung ähnelt.
        /// </summary>
        internal static string FatigueLoading
        {
            get
            {
                return ResourceManager.GetString("FatigueLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach F60 ähnelt.
        /// </summary>
        internal static string FireExposureF60
        {
            get
            {
                return ResourceManager.GetString("FireExposureF60", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach F90 ähnelt.
        /// </summary>
        internal static string FireExposureF90
        {
            get
            {
                return ResourceManager.GetString("FireExposureF90", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach aussen, alle Seiten ähnelt.
        /// </summary>
        internal static string FireExposureFourSided
        {
            get
            {
                return ResourceManager.GetString("FireExposureFourSided", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach aussen, eine Seite ähnelt.
        /// </summary>
        internal static string FireExposureOneSided
        {
            get
            {
                return ResourceManager.GetString("FireExposureOneSided", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach R60 ähnelt.
        /// </summary>
        internal static string FireExposureR60
        {
            get
            {
                return ResourceManager.GetString("FireExposureR60", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach R90 ähnelt.
        /// </summary>
        internal static string FireExposureR90
        {
            get
            {
                return ResourceManager.GetString("FireExposureR90", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nach Aussen, drei Seiten ähnelt.
        /// </summary>
        internal static string FireExposureThreeSided
        {
            get
            {
                return ResourceManager.GetString("FireExposureThreeSided", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Volle Variabilität ähnelt.
        /// </summary>
        internal static string FullVariability
        {
            get
            {
                return ResourceManager.GetString("FullVariability", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Ohne ähnelt.
        /// </summary>
        internal static string None
        {
            get
            {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Ohne (FEM) ähnelt.
        /// </summary>
        internal static string NoneFem
        {
            get
            {
                return ResourceManager.GetString("NoneFem", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Präzise Positionierung ähnelt.
        /// </summary>
        internal static string PrecisePositioning
        {
            get
            {
                return ResourceManager.GetString("PrecisePositioning", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Gezackt ähnelt.
        /// </summary>
        internal static string Serrated
        {
            get
            {
                return ResourceManager.GetString("Serrated", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Glätten ähnelt.
        /// </summary>
        internal static string Smooth
        {
            get
            {
                return ResourceManager.GetString("Smooth", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die StainlessSteel50 ähnelt.
        /// </summary>
        internal static string StainlessSteel50
        {
            get
            {
                return ResourceManager.GetString("StainlessSteel50", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die StainlessSteel70 ähnelt.
        /// </summary>
        internal static string StainlessSteel70
        {
            get
            {
                return ResourceManager.GetString("StainlessSteel70", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nichtrostender Stahl A4 ähnelt.
        /// </summary>
        internal static string StainlessSteelA4
        {
            get
            {
                return ResourceManager.GetString("StainlessSteelA4", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nichtrostender Stahl HCR ähnelt.
        /// </summary>
        internal static string StainlessSteelHCR
        {
            get
            {
                return ResourceManager.GetString("StainlessSteelHCR", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Nichtrostender Stahl HCR50 ähnelt.
        /// </summary>
        internal static string StainlessSteelHCR50
        {
            get
            {
                return ResourceManager.GetString("StainlessSteelHCR50", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die B46 ähnelt.
        /// </summary>
        internal static string Steel46
        {
            get
            {
                return ResourceManager.GetString("Steel46", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die B88 ähnelt.
        /// </summary>
        internal static string Steel88
        {
            get
            {
                return ResourceManager.GetString("Steel88", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die SteelHdg ähnelt.
        /// </summary>
        internal static string SteelHdg
        {
            get
            {
                return ResourceManager.GetString("SteelHdg", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Stirrups ähnelt.
        /// </summary>
        internal static string Stirrups
        {
            get
            {
                return ResourceManager.GetString("Stirrups", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die StraightEdge ähnelt.
        /// </summary>
        internal static string StraightEdge
        {
            get
            {
                return ResourceManager.GetString("StraightEdge", resourceCulture);
            }
        }

        /// <summary>
        ///  Sucht eine lokalisierte Zeichenfolge, die Ohne ähnelt.
        /// </summary>
        internal static string WithoutReinforcement
        {
            get
            {
                return ResourceManager.GetString("WithoutReinforcement", resourceCulture);
            }
        }
    }
}
