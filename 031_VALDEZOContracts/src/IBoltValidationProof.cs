using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert eine Validierungseigenschaft, welche das Ende des Schraubengewindes zur Schienenendkante darstellt.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltValidationProof : IProof
    {

        /// <summary>
        /// Ermittelt eine Liste aller vordefinierter Valideriengsnachrichten einer <see cref="IBoltProof"/> als 
        /// <see cref="IValidationMessage"/>-Liste
        /// </summary>
        IList<IValidationMessage> MessageList { get; }
    }
}
