using SellaVia.Common;
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// A position bundles every input of one design, together with its results. Any new member must
    /// also be handled in Equals, cloning and the XML values.
    /// </summary>
    public interface IPosition : INotifyPropertyChanging,
        IModel,
        INotifyPropertyChanged,
        IDataXMLValues,
        IClonable<IPosition>
    {
        #region Properties

        /// <summary>
        /// Eigener Positionsstatus.
        /// </summary>
        EPositionStatus Status { get; set; }

        /// <summary>
        /// Positionsname.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gemeinsame Eigenschaften.
        /// </summary>
        ICommon Common { get; }

        /// <summary>
        /// Geometrie der Position.
        /// </summary>
        IGeometry Geometry { get; }

        /// <summary>
        /// Lasten der Position.
        /// </summary>
        ILoads Loads { get; }

        /// <summary>
        ///  Materialeigenschaften der Position.
        /// </summary>
        IMaterial Material { get; }

        /// <summary>
        /// Brandschutz-Eigenschaften.
        /// </summary>
        IFireProtection FireProtection { get; }

        /// <summary>
        /// Bewehrungseigenschaften.
        /// </summary>
        IReinforcement Reinforcement { get; }

        /// <summary>
        /// Schiene.
        /// </summary>
        IPositionRail Rail { get; }

        /// <summary>
        /// Schraube.
        /// </summary>
        IPositionBolt Bolt { get; }

        /// <summary>
        /// Optionen der Position.
        /// </summary>
        IOptions Options { get; }

        /// <summary>
        /// Berechnungsergebnis
        /// </summary>
        IResults Results { get; }

        /// <summary>
        /// Liste der Zulagen.
        /// </summary>
        IBracketCollection Brackets { get; }

        /// <summary>
        /// Normeneinstellung der Position.
        /// </summary>
        IDesignCodeOptions DesignCodeOptions { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Gibt an ob die Positionseigenschaften identisch sind.
        /// </summary>
        /// <param name="position">Zu prüfende Position.</param>
        /// <returns>True wenn Positionseigenschaften gleich sind..</returns>
        bool Equals(IPosition position);

        #endregion
    }
}
