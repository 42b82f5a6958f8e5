/*
 * Turns one database row into an anchor geometry object whose concrete class depends on the anchor
 * type of the profile the row refers to. The constructor takes the already mapped profiles. Map
 * looks up the row's ProfileId among them, builds the shape-specific geometry from millimetre
 * columns, and then adds the optional AnchorHeight. The profiles must therefore be loaded before
 * any geometry row is mapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Data.Elements.Anchors;
using VALDEZO.Data.Elements.Anchors.Geometrie;

namespace VALDEZO.Data.Mapping.Mappers.Anchors
{
    public class AnchorGeometryMapper : IDataRecordMapper<AbstractGeometry>
    {
        /// <summary>
        /// Profiles searched by Id for every geometry row.
        /// </summary>
        private readonly IEnumerable<Profile> m_profiles;

        public AnchorGeometryMapper(IEnumerable<Profile> profiles)
        {
            if (profiles == null)
            {
                throw new ArgumentNullException(nameof(profiles));
            }

            // ToList enumerates the caller's sequence once here, so each Map call searches this
            // in-memory list rather than enumerating the caller's sequence again.
            m_profiles = profiles.ToList();
        }

        public AbstractGeometry Map(IDataRecord record)
        {
            // SingleOrDefault returns null when no profile has this Id and throws
            // InvalidOperationException when more than one does. A null profile makes the switch
            // below throw NullReferenceException. The cast requires ProfileId to hold a boxed int.
            var profile = m_profiles.Where(p => p.Id == (int)record["ProfileId"]).SingleOrDefault();

            AbstractGeometry geometry = null;

            // Only types B6, I, T and R are mapped; any other type throws ArgumentException. Each
            // branch reads its own set of columns, so columns of other shapes may be null.
            switch (profile.AnchorType)
            {
                // Type B6 is mapped to GeometryB6 and reads the ShaftDiameterB6 column.
                case Contracts.EAnchorType.B6:
                    geometry = new GeometryB6()
                    {
                        HeadHeight = Linear.Create((double)record["HeadHeight"], Linear.mm),
                        HeadWidth = Linear.Create((double)record["HeadWidth"], Linear.mm),
                        ShaftDiameter = Linear.Create((double)record["ShaftDiameterB6"], Linear.mm),
                        ShaftHeight = Linear.Create((double)record["ShaftHeight"], Linear.mm),
                        HeadJunctionHeight = Linear.Create((double)record["HeadJunctionHeight"], Linear.mm),
                        Profile = profile,
                    };
                    break;
                // I and T share the same GeometryI layout with shaft depth and width.
                case Contracts.EAnchorType.I:
                    geometry = new GeometryI()
                    {
                        HeadHeight = Linear.Create((double)record["HeadHeight"], Linear.mm),
                        HeadWidth = Linear.Create((double)record["HeadWidth"], Linear.mm),
                        ShaftHeight = Linear.Create((double)record["ShaftHeight"], Linear.mm),

                        ShaftDepth = Linear.Create((double)record["ShaftDepth"], Linear.mm),
                        Width = Linear.Create((double)record["Width"], Linear.mm),
                        Profile = profile,
                    };
                    break;
                // T builds the same GeometryI class and reads the same columns as I, so only
                // Profile.AnchorType still tells the two apart.
                case Contracts.EAnchorType.T:
                    geometry = new GeometryI()
                    {
                        HeadHeight = Linear.Create((double)record["HeadHeight"], Linear.mm),
                        HeadWidth = Linear.Create((double)record["HeadWidth"], Linear.mm),
                        ShaftHeight = Linear.Create((double)record["ShaftHeight"], Linear.mm),

                        ShaftDepth = Linear.Create((double)record["ShaftDepth"], Linear.mm),
                        Width = Linear.Create((double)record["Width"], Linear.mm),
                        Profile = profile,
                    };
                    break;
                // Type R reads its shaft diameter from ShaftDiameterR and additionally
                // AnchorHeightLwc.
                case Contracts.EAnchorType.R:
                    geometry = new GeometryR()
                    {
                        HeadHeight = Linear.Create((double)record["HeadHeight"], Linear.mm),
                        HeadWidth = Linear.Create((double)record["HeadWidth"], Linear.mm),
                        ShaftHeight = Linear.Create((double)record["ShaftHeight"], Linear.mm),

                        ShaftDiameter = Linear.Create((double)record["ShaftDiameterR"], Linear.mm),
                        AnchorHeightLwc = Linear.Create((double)record["AnchorHeightLwc"], Linear.mm),
                        Profile = profile,
                    };
                    break;
                default:
                    throw new ArgumentException();
            }

            // AnchorHeight is read for every anchor type and may be DBNull, in which case the
            // property keeps the default the geometry class gives it. For example, a row with
            // AnchorHeight 12.5 yields an AnchorHeight of 12.5 mm.
            var anchorDepth = record["AnchorHeight"];

            if (anchorDepth != DBNull.Value)
            {
                geometry.AnchorHeight = Linear.Create((double)anchorDepth, Linear.mm);
            }

            return geometry;
        }
    }
}
