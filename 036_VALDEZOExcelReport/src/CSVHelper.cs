/*
 * Turns the current model, taken as an IPosition from the view controller, into a block of
 * semicolon-separated CSV text. Header builds the column heading rows and Position builds the
 * matching data row. InputValues is the only public entry: it looks up the model through the
 * application service given to the constructor and joins the two parts with line breaks. Header
 * and Position must emit their columns in the same order, for the same load type and the same
 * number of point loads, or values end up under the wrong headings.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;
using System.Text;


namespace VALDEZO.ExcelReport
{
    /// <summary>
    /// Holds no state beyond the application service, so each InputValues result depends only on
    /// the model current at the moment of the call.
    /// </summary>
    class CSVHelper
    {
        /// <summary>
        /// Used on each InputValues call to reach the view controller; it is only assigned in the
        /// constructor.
        /// </summary>
        IApplicationService applicationService;
        public CSVHelper(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        /// <summary>
        /// Produces three heading rows. The first two end in line breaks, while the third row, the
        /// column keys, is left open so the per-load columns can be appended to it. The load
        /// columns depend on the position's load type and repeat once per point load, numbered from
        /// 1.
        /// </summary>
        private string Header(IPosition position)
        {
            var sbText = new StringBuilder();

            sbText.AppendLine("Allgemeine Angabe;;;;Beton;;;;Schiene;;;;;;;Schraube;;;;;;;;;Geometrie;;;;;Bewehrung;;;Lasten;;;;;;;;;;");
            sbText.AppendLine("Bezeichnung der Position;Berechnungnorm: ETAD oder DiBt;Beschreibung;Anzahl der Position;Beton;Beton gerissen=Cracked oder ungerissen =NonCracked;Typ der Randbewehrung normal, compact;Art des Randversagens: CrackedConcreteWithoutReinforcement,CrackedConcreteAndReinforcement, NonCrackedConcreteOrReinforcementWithLittleDistance;Typ der Schiene: Smooth, Toothed;RolledType: Hot, Cold;Schienenmaterial: fv, wb, A2, A4, HCR;;RailProfil;Standardlänge;Länge der Schiene in mm;Schraubendurchmesser;Schraubenlänge;Schraubenmaterial;Festigkeitsklasse der Schraube;Ist Klemmlänge;Klemmlänge; Ist Abstandsmontage;Länge der Auskragung;Einspanngrad;Bauteildicke in [mm];Randabstände [mm];;;;Bewehrungart nach: Auto, ETA, CEN;Bügeldurchmesser [mm];Streckgrenze [MN/m²];Lastkorridor: DefinedAdjustment, PrecisePositioning, FullVariability;seitliche Verschiebung beidseits [mm];Interval der Lastverschiebung;zusätzliche Nachweise: None, FatigueLoading, FireExposureR60 , FireExposureR90;Lasttyp: DesignLoad, CharacteristicLoad;;;;;;");
            sbText.Append("Position;DesignCode;Remark;Count;Concrete;CrackedConcrete;EdgeReinforcementType;ConcreteEdgeFailureType;RailProfileType;RolledType;RailMaterial;RailType;RailProfil;IsStandardLength;RailLength;BoltDiameter;BoltLength;BoltMaterial;BoltStrengthClass;IsClampingLength;ClampingLength;IsStandOffFixing;LeverArm;DegreeOfRestraint;Width;c11;c12;e1;e2;Type;ds;fyk;Corridortype;max. shift;shift interval;AdditionalLoadProof;LoadType;");
            // For two characteristic point loads, the key row ends with GammaG;GammaQ; followed by
            // twelve numbered columns, six per load. A load type that matches neither case adds no
            // load columns at all.
            switch (position.Loads.LoadType)
            {
                case ELoadType.characteristic:
                    sbText.Append("GammaG;GammaQ;");
                    for (int index = 0; index < position.Loads.Pointloads.Count; index++)
                    {
                        sbText.Append(string.Format("delta s {0};Nkg {0};Nkq {0};Vkg {0};Vkq {0};deltaN {0};", index + 1));
                    }
                    break;
                // Design loads carry no partial factors, so each point load adds only its position
                // and its two design forces, three columns per load.
                case ELoadType.design:
                    for (int index = 0; index < position.Loads.Pointloads.Count; index++)
                    {
                        sbText.Append(string.Format("delta s {0};Nd {0};Vd {0};", index + 1));
                    }
                    break;
            }

            // The returned text has no trailing line break; InputValues adds one.
            return sbText.ToString();
        }
       
        /// <summary>
        /// Builds one data row whose fields follow the key row of Header one by one. Each field
        /// ends in a semicolon, so the row also ends with a trailing separator. Lengths are read in
        /// millimetres, forces in kN and the yield strength in MN/m².
        /// </summary>
        private string Position(IPosition position)
        {
            var sbText = new StringBuilder();
            sbText.Append(position.Name + ";");
            sbText.Append(position.Common.DesignCode.ToString() + ";");
            sbText.Append(position.Common.Remark + ";");
            sbText.Append(position.Common.Count.ToString() + ";");
            sbText.Append(position.Material.Concrete + ";");
            sbText.Append(position.Material.CrackedConcrete.ToString() + ";");
            sbText.Append(position.Material.EdgeReinforcement.ToString() + ";");
            sbText.Append(position.Material.ConcreteEdgeFailureType.ToString() + ";");
            sbText.Append(position.Rail.RailProfileType.ToString() + ";");
            sbText.Append(position.Rail.RolledType.ToString() + ";");
            sbText.Append(position.Rail.Material.ToString() + ";");
            sbText.Append(position.Rail.RailType.ToString() + ";");
            sbText.Append(position.Rail.Profil.ToString() + ";");
            sbText.Append(position.Rail.IsStandardLength.ToString() + ";");
            // The format 0.0## keeps at least one and at most three decimals, so 250 becomes 250.0
            // and 12.34567 becomes 12.346. string.Format uses the current culture, so the decimal
            // separator may be a comma.
            sbText.Append(string.Format("{0:0.0##};",position.Rail.Length[Linear.mm]));
            sbText.Append(string.Format("{0:0.0##};",position.Bolt.Diameter[Linear.mm]));
            sbText.Append(string.Format("{0:0.0##};",position.Bolt.Length[Linear.mm]));
            sbText.Append(position.Bolt.Material.ToString() + ";");
            sbText.Append(position.Bolt.StrengthClass.ToString() + ";");
            sbText.Append(position.Bolt.IsClampingLength.ToString() + ";");
            sbText.Append(string.Format("{0:0.0##};",position.Bolt.ClampingLength[Linear.mm]));
            sbText.Append(position.Bolt.IsStandOffFixing.ToString() + ";");
            sbText.Append(string.Format("{0:0.0##};",position.Bolt.LeverArm[Linear.mm]));
            // DegreeOfRestraint is written as a plain number, without any unit conversion.
            sbText.Append(string.Format("{0:0.0##};",position.Bolt.DegreeOfRestraint));
            sbText.Append(string.Format("{0:0.0##};",position.Geometry.ComponentThickness[Linear.mm]));
            // An edge distance whose flag is off still produces an empty field, so the four edge
            // columns keep their places whichever flags are set.
            if (position.Geometry.EdgeC11)
            {
                sbText.Append(string.Format("{0:0.0##};",position.Geometry.c11[Linear.mm]));
            }
            else
            {
                sbText.Append(";");
            }
            if (position.Geometry.EdgeC12)
            {
                sbText.Append(string.Format("{0:0.0##};",position.Geometry.c12[Linear.mm]));
            }
            else
            {
                sbText.Append(";");
            }
            if (position.Geometry.EdgeE1)
            {
                sbText.Append(string.Format("{0:0.0##};",position.Geometry.e1[Linear.mm]));
            }
            else
            {
                sbText.Append(";");
            }
            if (position.Geometry.EdgeE2)
            {
                sbText.Append(string.Format("{0:0.0##};",position.Geometry.e2[Linear.mm]));
            }
            else
            {
                sbText.Append(";");
            }
            sbText.Append(position.Reinforcement.Type.ToString() + ";");
            // Unlike the other lengths, the format 0.### drops a trailing zero decimal: a 12 mm
            // diameter becomes 12 and 8.5 stays 8.5.
            sbText.Append(string.Format("{0:0.###};",position.Reinforcement.Diameter[Linear.mm]));
            sbText.Append(string.Format("{0:0.###};",position.Reinforcement.Fyk[Distributedload.MN_m2]));
            sbText.Append(position.Loads.LoadCorridor.LoadCorridorType.ToString() + ";");
            sbText.Append(string.Format("{0:0.0##};", position.Loads.LoadCorridor.maxLoadMovement[Linear.mm]));
            sbText.Append(string.Format("{0:0.0##};", position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm]));
            sbText.Append(position.Loads.AdditionalLoadProof.ToString() + ";");
            sbText.Append(position.Loads.LoadType.ToString() + ";");
            // This switch mirrors the one in Header, so the factors and the per-load fields must
            // stay in the same order as the headings written there.
            switch (position.Loads.LoadType)
            {
                case ELoadType.characteristic:
                    sbText.Append(string.Format("{0:0.0##};", position.Loads.DeadLoadFactor));
                    sbText.Append(string.Format("{0:0.0##};", position.Loads.LiveLoadFactor));
                    for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                    {
                        // Characteristic point loads are read through ICharacteristicLoad to reach
                        // their dead and live load parts, while the position s comes from the base
                        // point load.
                        var load = (position.Loads.Pointloads[i]) as ICharacteristicLoad;
                        sbText.Append(string.Format("{0:0.0##};",position.Loads.Pointloads[i].s[Linear.mm]));
                        sbText.Append(string.Format("{0:0.0##};",load.Nkg[Pointload.kN]));
                        sbText.Append(string.Format("{0:0.0##};",load.Nkq[Pointload.kN]));
                        sbText.Append(string.Format("{0:0.0##};",load.Vkg[Pointload.kN]));
                        sbText.Append(string.Format("{0:0.0##};",load.Vkq[Pointload.kN]));
                        sbText.Append(string.Format("{0:0.0##};",load.Delta_N[Pointload.kN]));
                    }
                    break;
                case ELoadType.design:
                    for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                    {
                        sbText.Append(string.Format("{0:0.0##};",position.Loads.Pointloads[i].s[Linear.mm]));
                        sbText.Append(string.Format("{0:0.0##};",position.Loads.Pointloads[i].Nd[Pointload.kN]));
                        sbText.Append(string.Format("{0:0.0##};",position.Loads.Pointloads[i].Vd[Pointload.kN]));
                    }
                    break;
            }

            return sbText.ToString();
        }

        /// <summary>
        /// Returns the heading rows and the data row, each ended with a line break. Both calls read
        /// the model from the view controller at call time, so the header and the row describe the
        /// same position only if the model does not change between them.
        /// </summary>
        public string InputValues()
        {
            var sbText = new StringBuilder();
            var position = applicationService.GetService<IViewController>().Model as IPosition;
            sbText.AppendLine(Header(position));
            sbText.AppendLine(Position(applicationService.GetService<IViewController>().Model as IPosition));

            return sbText.ToString();
        }
    }
}
