/*
 * Service-level database contract. It combines command building and table reading with change
 * notification, anchor and bolt lists, and a settable ShowInternalRails switch.
 */
using SellaVia.Common;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IDataBaseService : IService, IDataBaseConnection, INotifyPropertyChanged
    {
        /// <summary>
        /// AnchorGeometries and AnchorProfiles are obsolete; AnchorProperties is the anchor list
        /// left unmarked.
        /// </summary>
        [System.Obsolete]
        IEnumerable<IAnchorGeometry> AnchorGeometries { get; }
        [System.Obsolete]
        IEnumerable<IAnchorProfile> AnchorProfiles { get;}
        IEnumerable<IAnchorProperties> AnchorProperties { get;}
        IEnumerable<IBolt> Bolts { get; }
        bool ShowInternalRails { get; set; }
    }
}
