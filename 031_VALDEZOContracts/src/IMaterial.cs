/*
 * Concrete material settings held mostly as enum choices, plus a concrete name, a lambda factor
 * and a reinforced flag. Edits raise change notifications before and after, and the object reads
 * and writes itself through IDataXMLValues.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IMaterial : INotifyPropertyChanging, 
        INotifyPropertyChanged, 
        IDataXMLValues
    {
        string Concrete { get; set; }
        ECrackedConcreteType CrackedConcrete { get; set; }
        EEdgeReinforcementType EdgeReinforcement { get; set; }
        /// <summary>
        /// This and the next property share one enum type but are independent settings; nothing
        /// here keeps them in step.
        /// </summary>
        EConcreteEdgeFailureType ConcreteEdgeFailureType { get; set; }
        EConcreteEdgeFailureType ConcreteAllEdgeFailureType { get; set; }
        EConcreteWeight ConcreteWeight { get; set; }
        EConcreteWeightLight ConcreteWeightLight { get; set; }
        /// <summary>
        /// A plain double with no unit, and the interface sets no range on it.
        /// </summary>
        double ModificationFactorLambda { get; set; }
        bool IsReinforcedConcrete { get; set; }

        /// <summary>
        /// Gibt an ob die Materialeigenschaften identisch sind.
        /// </summary>
        /// <param name="obj">Zu prüfendes Materialobjekt.</param>
        /// <returns>True wenn Materialeigenschaften gleich sind..</returns>
        bool Equals(IMaterial obj);
    }
}
