/*
 * Describes a bracket as an editable, change-notifying and cloneable object with a fixture type, a
 * distance, a combined front-end and upstand geometry, and a load. The file also defines the input
 * and output shapes of the bolting-force calculation. IBracketBoltingForcesModel holds Pointload,
 * PointMoment, Linear and Distributedload values, together with bolt and concrete contact
 * coordinates as Vector2D lists. IBracketBoltingForcesResults holds a list of IBoltingForces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using SellaVia.Math;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// IClonable&lt;IBracket&gt;.Clone and ICloneable.Clone share a name but differ in return type,
    /// so an implementation has to implement one of them explicitly.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBracket : INotifyPropertyChanged, INotifyPropertyChanging, IClonable<IBracket>, ICloneable
    {
        /// <summary>
        /// Fixture type.
        /// </summary>
        EFixture Type { get; set; }

        /// <summary>
        /// Distance from 
        /// </summary>
        IMeasurementProperty<Linear> Distance { get; }

        /// <summary>
        /// Geometry of the Bracket.
        /// </summary>
        IBracketGeometryNeutral Geometry { get; }

        /// <summary>
        /// The loads on the bracket.
        /// </summary>
        IBracketLoad Load { get; }
    }

    public interface IBracketBoltingForcesModel
    {
        Pointload Fx { get; }

        Pointload Fy { get; }

        Pointload Fz { get; }

        PointMoment Mx { get; }

        PointMoment My { get; }

        PointMoment Mz { get; }

        Linear ex { get; }

        Linear ey { get; }

        Linear ez { get; }

        List<Vector2D> BoltCoordinates { get; }

        List<Vector2D> ConcreteContactAreaCoordinates { get; }

        Distributedload Es { get; }

        Distributedload Ec { get; }

        Linear BoltDiameter { get; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBracketBoltingForcesResults
    {
        #region Properties

        /// <summary>
        /// All results
        /// </summary>
        List<IBoltingForces> BoltingForces { get; }

        #endregion Properties
    }
}
