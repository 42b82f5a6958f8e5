/*
 * Describes one rail: its type, profile, name, properties, bolts, anchors, proof and a list of
 * occupancy rates. The ExpandableObjectConverter lets a property grid unfold it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRail
    {
        ERailType RailType { get; }
        IRailProfile Profile { get; }
        string Name { get; }
        IRailProperties Properties { get; set; }
        /// <summary>
        /// Properties, Bolts and Proof can be replaced from outside. Anchors and OccupancyRate only
        /// hand out their lists, which callers can still change through IList.
        /// </summary>
        IList<IBolt> Bolts { get; set; }
        IList<IAnchor> Anchors { get; }
        IRailProof Proof { get; set; }
        IList<IRailOccupancyRate> OccupancyRate { get; }
    }
}
