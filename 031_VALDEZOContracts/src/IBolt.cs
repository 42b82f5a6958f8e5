using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Schraube mit Versatzstück//Unterlegscheibe
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBolt
    {
        /// <summary>
        /// Profildaten der Scheibe/Versatzstück mit 50mm Länge, 54mm Breite und 6mm Höhe
        /// </summary>
        IBoltProfile Profile { get; }

        /// <summary>
        /// B1, B2, B3, D, K
        /// </summary>
        IBoltGeometry Geometry { get; }

        /// <summary>
        /// Code-specific values; cast with ValuesAs to reach the design-code members.
        /// </summary>
        IBoltValues Values { get; }

        /// <summary>
        /// Kept only for older callers; read the material from Values instead.
        /// </summary>
        [System.Obsolete("Values besitzt die Information über das Schraubenmaterial.")]
        IBoltMetaData MetaData { get; }

        /// <summary>
        /// Name der Scheibe, im Format VxxxxxMxxBasiert auf DIN EN xxxxxMxx wie z.B. VS235M12
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Typed access to Values for one design code, for example IBoltValuesEOTA.
        /// </summary>
        T ValuesAs<T>() where T : class, IBoltValues;

        /// <summary>
        /// Gibt die Schiene an und damit die Einbindetiefe der jeweiligen Schraube an.
        /// </summary>
        IRail Rail { get; set; }
    }
}
