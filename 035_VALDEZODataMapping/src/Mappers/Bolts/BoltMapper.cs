/*
 * Maps one row of a bolt query into a Bolt with its name, rail profile, a design-code profile, a
 * geometry and strength values. Map fills the simple fields first, and then two helpers read
 * further columns of the same row. GetGeometry picks a geometry class by BoltGeometryTypeID, and
 * GetValues picks a values class by design code. An unknown geometry type throws, whereas an
 * unknown design code falls back to basic values.
 */
using System;
using System.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Bolts;
using VALDEZO.Data.Elements.Bolts.Geometrie;
using VALDEZO.Data.Elements.Bolts.Values;

namespace VALDEZO.Data.Mapping.Mappers.Bolts
{
    public class BoltMapper : IDataRecordMapper<Bolt>
    {
        public BoltMapper()
        {
        }

        public Bolt Map(IDataRecord record)
        {
            // The Profile is created fresh for each bolt and gets only DesignCode and Name. It
            // carries no Id and is not looked up anywhere.
            var bolt = new Bolt()
            {
                AssoziatedRailProfile = (string)record["RailProfile"],
                Name = (string)record["BoltName"],
                Profile = new Profile
                {
                    DesignCode = (EDesignCode)record["DesignCodeId"],
                    Name = (string)record["BoltProfileName"]
                }
            };

            // If either helper throws, the exception propagates and no Bolt is returned.
            bolt.Geometry = GetGeometry(record);
            bolt.Values = GetValues(record);

            return bolt;
        }

        [Obsolete("Auslagern in eigenes Repository")]
        private IBoltGeometry GetGeometry(IDataRecord record)
        {
            // Type ids 1, 2 and 3 select Geometry1, Geometry2 and Geometry3. Ids 1 and 2 read the
            // same five columns, while 3 also reads B3. Any other id throws an ArgumentException
            // without a message. All lengths are in millimetres.
            switch ((int)record["BoltGeometryTypeID"])
            {
                case 1:
                    return new Geometry1
                    {
                        Diameter = Linear.Create((double)record["BoltGeometryDiameter"], Linear.mm),
                        Length = Linear.Create((double)record["BoltGeometryLength"], Linear.mm),
                        B1 = Linear.Create((double)record["BoltGeometryB1"], Linear.mm),
                        B2 = Linear.Create((double)record["BoltGeometryB2"], Linear.mm),
                        K = Linear.Create((double)record["BoltGeometryK"], Linear.mm),
                    };
                case 2:
                    return new Geometry2
                    {
                        Diameter = Linear.Create((double)record["BoltGeometryDiameter"], Linear.mm),
                        Length = Linear.Create((double)record["BoltGeometryLength"], Linear.mm),
                        B1 = Linear.Create((double)record["BoltGeometryB1"], Linear.mm),
                        B2 = Linear.Create((double)record["BoltGeometryB2"], Linear.mm),
                        K = Linear.Create((double)record["BoltGeometryK"], Linear.mm),
                    };
                case 3:
                    return new Geometry3
                    {
                        Diameter = Linear.Create((double)record["BoltGeometryDiameter"], Linear.mm),
                        Length = Linear.Create((double)record["BoltGeometryLength"], Linear.mm),
                        B1 = Linear.Create((double)record["BoltGeometryB1"], Linear.mm),
                        B2 = Linear.Create((double)record["BoltGeometryB2"], Linear.mm),
                        B3 = Linear.Create((double)record["BoltGeometryB3"], Linear.mm),

                        K = Linear.Create((double)record["BoltGeometryK"], Linear.mm)
                    };
                default:
                    throw new ArgumentException();
            }
        }

        [Obsolete("Auslagern in eigenes Repository")]
        private IBoltValues GetValues(IDataRecord record)
        {
            // Only the three ETA design codes read the resistance columns, so rows with other
            // codes may leave those columns null without failing.
            switch ((EDesignCode)record["DesignCodeID"])
            {
                // Design codes ETA-D, ETA-CN and ETA-AUS carry characteristic resistances and partial factors;
                // loads are read in kN and the moment in Nm.
                case EDesignCode.ETAD:
                case EDesignCode.ETACN:
                case EDesignCode.ETAAUS:
                    // The two gamma columns are copied as plain doubles with no unit.
                    return new BoltValuesEta()
                    {
                        StrengthClass = (EBoltStrengthClass)record["StrengthClassID"],
                        Material = (EBoltMaterial)record["Material"],
                        NRkss = Pointload.Create((double)record["BoltValuesNRkss"], Pointload.kN),
                        VRkss = Pointload.Create((double)record["BoltValuesVRkss"], Pointload.kN),
                        M0Rks = PointMoment.Create((double)record["BoltValuesM0Rks"], PointMoment.Nm),
                        GammaNMss = (double)record["BoltValuesGammaNMss"],
                        GammaMss = (double)record["BoltValuesGammaMss"]
                    };
                default:
                    // Every other design code gets only strength class and material.
                    return new BoltValues()
                    {
                        StrengthClass = (EBoltStrengthClass)record["StrengthClassID"],
                        Material = (EBoltMaterial)record["Material"],
                    };
            }
        }
    }
}
