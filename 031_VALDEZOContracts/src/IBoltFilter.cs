using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Filter zur Standardisierung der Filterung einer <see cref="IBolt"/>-Liste
    /// </summary>
    public interface IBoltFilter
    {

        /// <summary>
        /// Filtert die gewünschte <see cref="IBolt"/>-Liste mit der aktuell ausgewählten Schiene
        /// </summary>
        IEnumerable<IBolt> Filter(IRail rail);

        /// <summary>
        /// Filtert die gewünschte <see cref="IBolt"/>-Liste mit gültigem <see cref="EDesignCode"/>, 
        /// Schienenprofil und <see cref="EBoltStrengthClass"/>-Sortenbezeichnung
        /// </summary>
        [System.Obsolete("Methode sollte nicht verwendet werden, da sie nur für den Datenbankumbau benötigt wird")]
        IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc);

        /// <summary>
        /// Filtert die gewünschte <see cref="IBolt"/>-Liste mit gültigem <see cref="EDesignCode"/> und
        /// Schienenprofil
        /// </summary>
        [System.Obsolete("Methode sollte nicht verwendet werden, da sie nur für den Datenbankumbau benötigt wird")]
        IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile);
    }
}
