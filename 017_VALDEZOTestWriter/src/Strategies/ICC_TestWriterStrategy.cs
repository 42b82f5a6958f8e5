/*
 * Builds, as text in sb, the source of an ICC regression test from the current position and
 * calculation. CreateText first writes statements that rebuild the input: geometry, material,
 * rail, bolt, loads and brackets. It then writes a calculation.Start() call, followed by
 * assertions whose expected values are the results the in-memory calculation holds while the text
 * is being generated. Live values are read and spliced into the emitted lines, mostly as
 * Assert.AreEqual(literal, expression, 0.0001). The emitted code forms one statement sequence, so
 * declarations written by earlier sections (index, maxProofs, N_p and others) are reused by later
 * ones, and the call order in CreateText and RailProof must be kept.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VALDEZO.TestWriter.Strategies
{
    /// <summary>
    /// Testgenerator-Strategie fuer ICC
    /// </summary>
    /// <seealso cref="TestWriterStrategyBase" />
    internal class ICC_TestWriterStrategy : TestWriterStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ICC_TestWriterStrategy"/> class.
        /// </summary>
        /// <param name="applicationService">The application service.</param>
        public ICC_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
            //Rekursivtypen anlegen

            m_recursiveProperties.Add(typeof(IVsa_xICC));
            // IVsc_xICC is registered together with IVsa_xICC in the inherited
            // m_recursiveProperties collection. These are the declared types of the Vsa_x and
            // Vsc_x variables that AnchorMaxProofs later hands to PropertyInfoOutput.
            m_recursiveProperties.Add(typeof(IVsc_xICC));
        }

        /// <summary>
        /// Erstellt die Test.
        /// </summary>
        protected override void CreateText()
        {
            // Header runs before anything else, so every line below is appended after whatever it
            // writes for the name ICC_Test.
            Header("ICC_Test");

            // Each input method reads a value from position and emits a statement that assigns the
            // same value. Running the generated test therefore rebuilds this position before it
            // calculates.
            sb.AppendLine("#region Eingabe");
            Geometry();
            Material();
            Rail();
            Bolt();

            // Loads and the Brackets override are the last parts of the input region. Brackets is
            // declared in the base class, but for this strategy it writes into the same region.
            Loads();
            Brackets();

            // Closes the Eingabe region. Every #region written by this class is paired with an
            // #endregion on every path, including the early exit in AnchorProofs.
            sb.AppendLine("#endregion");

            sb.AppendLine("//------------------------------------------------------------------------------------");
            sb.AppendLine("//Berechnung durchführen");
            // Start is only emitted, never called here. The expected values asserted below are
            // taken from the calculation as it already stands when CreateText runs, and the
            // generated test recomputes them after rebuilding the input.
            sb.AppendLine("calculation.Start();");

            // The results region holds assertions only. Each assertion compares a literal captured
            // now with the value the rerun calculation produces.
            sb.AppendLine("#region Ergebnisse");

            // RailProof must come before BoltsProof. BoltsProof emits plain `index = ...`
            // assignments that rely on the `int index` declaration written by ChannelLipsProofs
            // inside RailProof.
            RailProof();

            BoltsProof();

            sb.AppendLine("");
            sb.AppendLine("#endregion");
            // CreateText opens no brace of its own. This closing brace must therefore match one
            // already present in the text written earlier by Header.
            sb.AppendLine("}");
        }

        /// <summary>
        /// Writes all rail-related result sections in a fixed order: channel lips, bending, fire,
        /// fatigue, then anchors. Later sections reuse names declared by earlier ones.
        /// </summary>
        private void RailProof()
        {
            // Called before any proof text is written, so its output precedes the rail proof
            // regions.
            SelectedRailandBolt();

            // ChannelLipsProofs emits the declarations of LipsProofs, diameterProof, lipsProof and
            // int index. Any code emitted later that refers to these names depends on it running
            // first.
            ChannelLipsProofs();
            BendingResistanceProofs();
            FireExposureRailProofs();
            FatigueLoadingRailProofs();

            // AnchorProofs comes last among the rail sections. It emits its own block of anchor
            // variable declarations and then per-anchor assignments to them.
            AnchorProofs();
        }


        /// <summary>
        /// Geometries this instance.
        /// </summary>
        private void Geometry()
        {
            // Every length is read and written through the Linear.mm indexer. The emitted literal
            // is therefore in the same unit the generated test assigns, and no conversion happens.
            sb.AppendLine("//---- Geometrie");

            sb.AppendLine("//Bauteildicke");
            sb.AppendLine($"position.Geometry.ComponentThickness[Linear.mm] = {position.Geometry.ComponentThickness[Linear.mm]};");

            sb.AppendLine("//Randabstand Lastrichtung");
            // bool.ToString yields "True" or "False". ToLower turns that into the C# literals true
            // and false, so the emitted line compiles. The same pattern is used for every boolean
            // in this class.
            sb.AppendLine($"position.Geometry.EdgeC11 = {position.Geometry.EdgeC11.ToString().ToLower()};");
            sb.AppendLine($"position.Geometry.c11[Linear.mm] = {position.Geometry.c11[Linear.mm]};");

            sb.AppendLine("//Randabstand lastabgewande Seite");
            sb.AppendLine($"position.Geometry.EdgeC12 = {position.Geometry.EdgeC12.ToString().ToLower()};");
            sb.AppendLine($"position.Geometry.c12[Linear.mm] = {position.Geometry.c12[Linear.mm]};");

            sb.AppendLine("//Randabstand senkrecht zur Lastrichtung");
            sb.AppendLine($"position.Geometry.EdgeE1 = {position.Geometry.EdgeE1.ToString().ToLower()};");
            sb.AppendLine($"position.Geometry.e1[Linear.mm] = {position.Geometry.e1[Linear.mm]};");

            sb.AppendLine("//Randabstand senkrecht zur lastabgewande Seite");
            sb.AppendLine($"position.Geometry.EdgeE2 = {position.Geometry.EdgeE2.ToString().ToLower()};");
            sb.AppendLine($"position.Geometry.e2[Linear.mm] = {position.Geometry.e2[Linear.mm]};");

            sb.AppendLine("//Betondeckung");
            sb.AppendLine($"position.Geometry.ConcreteCoverBack[Linear.mm] = {position.Geometry.ConcreteCoverBack[Linear.mm]};");

            sb.AppendLine("//Inspektionsintervale");
            // Enum values are emitted as TypeName.Member. For example, an interval whose ToString
            // is Monthly becomes `EInspectionInterval.Monthly;` in the generated code.
            sb.AppendLine($"position.Common.InspectionInterval = EInspectionInterval.{position.Common.InspectionInterval};");

            sb.AppendLine();

        }
        /// <summary>
        /// Materials this instance.
        /// </summary>
        private void Material()
        {
            // Writes the concrete, reinforcement and seismic settings. The section mixes members
            // of Material, Reinforcement and DesignCodeOptions.Icc.
            sb.AppendLine("//---- Material");
            sb.AppendLine("//Beton");
            // The concrete name is wrapped in quotes with no escaping. It must not contain a quote
            // or backslash, or the emitted string literal breaks.
            sb.AppendLine($"position.Material.Concrete = \"{position.Material.Concrete}\";");

            sb.AppendLine("//Eigenschaft, ob der Beton gerissen ist oder nicht");
            sb.AppendLine($"position.Material.CrackedConcrete = ECrackedConcreteType.{position.Material.CrackedConcrete};");

            sb.AppendLine("//Art der Randbewehrung");
            sb.AppendLine($"position.Material.EdgeReinforcement = EEdgeReinforcementType.{position.Material.EdgeReinforcement};");

            sb.AppendLine("//Art des Betonversagens am Rand");
            sb.AppendLine($"position.Material.ConcreteEdgeFailureType = EConcreteEdgeFailureType.{position.Material.ConcreteEdgeFailureType};");


            sb.AppendLine("//Art der Bewehrung");
            // Reinforcement type, diameter and yield strength follow the same read-then-emit
            // pattern as the material enums above.
            sb.AppendLine($"position.Reinforcement.Type = EReinforcementType.{position.Reinforcement.Type};");

            sb.AppendLine("//Durchmesser der Bewehrung");
            sb.AppendLine($"position.Reinforcement.Diameter[Linear.mm] = {position.Reinforcement.Diameter[Linear.mm]};");

            sb.AppendLine("//Streckgrenze der Bewehrung");
            // The yield strength is read and written in MN/m2 through the Distributedload indexer,
            // so the value round-trips in that unit.
            sb.AppendLine($"position.Reinforcement.Fyk[Distributedload.MN_m2] = {position.Reinforcement.Fyk[Distributedload.MN_m2]};");

            sb.AppendLine("//Erdbeben");
            // The seismic flag lives under DesignCodeOptions.Icc, not under Material. It is
            // written with the lowercase bool pattern.
            sb.AppendLine($"position.DesignCodeOptions.Icc.IsSeismicDesign = {position.DesignCodeOptions.Icc.IsSeismicDesign.ToString().ToLower()};");

            sb.AppendLine();

        }
        /// <summary>
        /// Rails this instance.
        /// </summary>
        private void Rail()
        {
            // The rail profile name is emitted as a quoted string literal with no escaping, like
            // the concrete name.
            sb.AppendLine("//---- Schiene");
            sb.AppendLine($"position.Rail.Profil = \"{position.Rail.Profil}\";");

            sb.AppendLine("//Schienentyp");
            // The default value of the enum may have no named member, in which case ToString
            // yields a number and `ERailProfileType.0` would not compile. Writing
            // default(ERailProfileType) avoids relying on a name.
            if (position.Rail.RailProfileType == default(ERailProfileType))
            {
                sb.AppendLine($"position.Rail.RailProfileType = default(ERailProfileType);");
            }
            else
            {
                sb.AppendLine($"position.Rail.RailProfileType = ERailProfileType.{position.Rail.RailProfileType};");
            }

            sb.AppendLine("//warmgewalzt oder kaltgewalzt");
            // The combined Hot|Cold value is written as an explicit OR of both members. This keeps
            // the line from depending on how ToString renders a combination; any single value goes
            // through the member-name pattern.
            if (position.Rail.RolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                sb.AppendLine($"position.Rail.RolledType = ERolledType.Hot | ERolledType.Cold;");
            }
            else
            {
                sb.AppendLine($"position.Rail.RolledType = ERolledType.{position.Rail.RolledType};");
            }


            sb.AppendLine("//Material");
            sb.AppendLine($"position.Rail.Material = ERailMaterial.{position.Rail.Material};");

            sb.AppendLine("//Schienenlänge");
            // The standard-length flag and the length are always written together, whichever way
            // the flag is set.
            sb.AppendLine($"position.Rail.IsStandardLength = {position.Rail.IsStandardLength.ToString().ToLower()};");
            sb.AppendLine($"position.Rail.Length[Linear.mm] = {position.Rail.Length[Linear.mm]};");

            sb.AppendLine();

        }
        /// <summary>
        /// Bolts this instance.
        /// </summary>
        private void Bolt()
        {
            // Writes the bolt inputs. Diameter and strength class need special handling because
            // their live values may not format as valid C#.
            sb.AppendLine("//---- Schraube");
            sb.AppendLine("//Schraubendurchmesser");
            // A NaN diameter would be spliced in as text that is not a C# expression. The NaN case
            // therefore emits the constant double.NaN instead.
            if (double.IsNaN(position.Bolt.Diameter[Linear.mm]))
            {
                sb.AppendLine($"position.Bolt.Diameter[Linear.mm] = double.NaN;");
            }
            else
            {
                sb.AppendLine($"position.Bolt.Diameter[Linear.mm] = {position.Bolt.Diameter[Linear.mm]};");
            }

            sb.AppendLine("//Schraubenlänge");
            sb.AppendLine($"position.Bolt.Length[Linear.mm] = {position.Bolt.Length[Linear.mm]};");

            sb.AppendLine("//Schraubenfestigkeit");
            // When the strength class is None, the line assigns default(EBoltStrengthClass) rather
            // than a member name. Every other class goes through the TypeName.Member pattern.
            sb.AppendLine(position.Bolt.StrengthClass == EBoltStrengthClass.None
                ? $"position.Bolt.StrengthClass = default(EBoltStrengthClass);"
                : $"position.Bolt.StrengthClass = EBoltStrengthClass.{position.Bolt.StrengthClass};");
            sb.AppendLine($"position.Bolt.Material = EBoltMaterial.{position.Bolt.Material};");

            sb.AppendLine("//Klemmlänge");
            // The clamping flag and the clamping length are always written as a pair, as are the
            // stand-off flag and the lever arm below.
            sb.AppendLine($"position.Bolt.IsClampingLength = {position.Bolt.IsClampingLength.ToString().ToLower()};");
            sb.AppendLine($"position.Bolt.ClampingLength[Linear.mm] = {position.Bolt.ClampingLength[Linear.mm]};");


            sb.AppendLine("//Abstandsmontage");
            sb.AppendLine($"position.Bolt.IsStandOffFixing = {position.Bolt.IsStandOffFixing.ToString().ToLower()};");
            sb.AppendLine($"position.Bolt.LeverArm[Linear.mm] = {position.Bolt.LeverArm[Linear.mm]};");

            // DegreeOfRestraint is inserted without a type prefix. Its ToString output must itself
            // be a valid C# expression for the assignment to compile.
            sb.AppendLine($"position.Bolt.DegreeOfRestraint = {position.Bolt.DegreeOfRestraint};");

            sb.AppendLine();
        }
        /// <summary>
        /// Loads this instance.
        /// </summary>
        private void Loads()
        {


            // Writes the load cases. The branch taken depends on the load type, and the load
            // corridor is written after it.
            sb.AppendLine("//---- Lasten");
            // Clearing the list in the generated test means only the loads emitted below are
            // present, whatever the fresh position already contains.
            sb.AppendLine("position.Loads.Pointloads.Clear();");
            sb.AppendLine($"position.Loads.LoadType = ELoadType.{position.Loads.LoadType};");
            sb.AppendLine($"position.Loads.AdditionalLoadProof = EAdditionalLoadProof.{position.Loads.AdditionalLoadProof};");

            // Characteristic loads carry split dead/live components and partial factors. Design
            // loads carry only Nd, Vd and Nxd, so each kind needs its own factory call and
            // property set.
            if (position.Loads.LoadType == ELoadType.characteristic)
            {
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    // The explicit cast throws InvalidCastException if a point load in a
                    // characteristic position is not an ICharacteristicLoad.
                    var lastFall = (ICharacteristicLoad)position.Loads.Pointloads[i];
                    sb.AppendLine($"//- {i + 1}. Last");
                    // Only the first load declares the variable. With three loads, the output is
                    // `ICharacteristicLoad load = ...` once, then `load = ...` twice. With no
                    // loads, nothing is declared and the loop emits no lines.
                    sb.AppendLine($"{(i == 0 ? "ICharacteristicLoad " : string.Empty)}load = factoryService.createCharacteristicLoad();");
                    sb.AppendLine($"load.s[Linear.mm] = {lastFall.s[Linear.mm]};");
                    sb.AppendLine($"load.Nkg[Pointload.kN] = {lastFall.Nkg[Pointload.kN]};");
                    sb.AppendLine($"load.Nkq[Pointload.kN] = {lastFall.Nkq[Pointload.kN]};");
                    sb.AppendLine($"load.Nxkq[Pointload.kN] = {lastFall.Nxkq[Pointload.kN]};");
                    sb.AppendLine($"load.Vkg[Pointload.kN] = {lastFall.Vkg[Pointload.kN]};");
                    sb.AppendLine($"load.Vkq[Pointload.kN] = {lastFall.Vkq[Pointload.kN]};");
                    sb.AppendLine($"load.Delta_N[Pointload.kN] = {lastFall.Delta_N[Pointload.kN]};");
                    // Each load is added right after its properties are set. The same variable can
                    // then be reassigned for the next load without losing the previous one.
                    sb.AppendLine($"position.Loads.Pointloads.Add(load);");
                    sb.AppendLine();
                }


                sb.AppendLine($"//Teilsicherheitsbeiwerte");
                // The partial safety factors are only written for characteristic loads; the design
                // branch emits none.
                sb.AppendLine($"position.Loads.DeadLoadFactor = {position.Loads.DeadLoadFactor};");
                sb.AppendLine($"position.Loads.LiveLoadFactor = {position.Loads.LiveLoadFactor};");
            }
            else
            {
                // Design loads use the point loads as they are, with no cast, and only Nd, Vd and
                // Nxd.
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    var lastFall = position.Loads.Pointloads[i];
                    sb.AppendLine($"//- {i + 1}. Last");
                    // Same declare-once pattern as the characteristic branch: the first iteration
                    // emits the IDesignLoad declaration and later iterations only reassign.
                    sb.AppendLine($"{(i == 0 ? "IDesignLoad " : string.Empty)}load = factoryService.createDesignLoad();");
                    sb.AppendLine($"load.s[Linear.mm] = {lastFall.s[Linear.mm]};");
                    sb.AppendLine($"load.Nd[Pointload.kN] = {lastFall.Nd[Pointload.kN]};");
                    sb.AppendLine($"load.Vd[Pointload.kN] = {lastFall.Vd[Pointload.kN]};");
                    sb.AppendLine($"load.Nxd[Pointload.kN] = {lastFall.Nxd[Pointload.kN]};");
                    sb.AppendLine($"position.Loads.Pointloads.Add(load);");
                    sb.AppendLine();
                }
            }

            sb.AppendLine($"//Lastverschiebung");
            // The load corridor is written after both branches, so it is emitted for either load
            // type.
            sb.AppendLine($"position.Loads.LoadCorridor.LoadCorridorType = ELoadCorridorType.{position.Loads.LoadCorridor.LoadCorridorType};");
            sb.AppendLine($"position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] = {position.Loads.LoadCorridor.maxLoadMovement[Linear.mm]};");
            sb.AppendLine($"position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] = {position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm]};");

            sb.AppendLine();

        }

        #region Nachweise

        /// <summary>
        /// Writes the channel-lip proofs for the selected bolt diameter. It covers every per-load
        /// entry, followed by the governing cases for tension, shear and the two interactions.
        /// </summary>
        private void ChannelLipsProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region ChannelLips");

            sb.AppendLine("//Nachweis Schienenlippen");

            // The cast throws InvalidCastException if the selected rail's proof is not an
            // IRailProofICC. The same cast appears in the bending, fire and fatigue sections.
            var lipsProofs = ((IRailProofICC)calculation.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;

            // Fetches the list of lip proofs for the selected bolt's diameter. The generated code
            // fetches it the same way, so both sides index the same list.
            var diameterProof = lipsProofs.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);
            // Holds the current entry only so it can be passed to PropertyInfoOutput; the
            // generated code has its own lipsProof variable.
            ILocalFlexureOfLipsBoltProofICC lipsProof = null;

            // These three declarations are emitted once. The per-entry lines below only assign
            // lipsProof, and int index is declared a few lines later.
            sb.AppendLine($" ILocalFlexureOfLipsProofTotalICC LipsProofs = ((IRailProofICC)calculation.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;");
            sb.AppendLine($" IList<ILocalFlexureOfLipsBoltProofICC> diameterProof = LipsProofs.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"ILocalFlexureOfLipsBoltProofICC lipsProof = null;");

            sb.AppendLine("");
            // The diameter is formatted with 0.0##. For example, 12 becomes 12.0 and 12.3456
            // becomes 12.346 under a culture that uses a decimal point.
            sb.AppendLine($"//[{calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm):0.0##} mm - Schraubendurchmesser]");

            // One block per list entry, labelled as the (i+1)-th load. An empty list yields only
            // the header comment before the governing cases.
            for (int i = 0; i < diameterProof.Count; i++)
            {
                sb.AppendLine($"//[{i + 1}. Last]");
                // The emitted assignment and the live assignment below use the same index. The
                // generated lipsProof and the live one then describe the same entry.
                sb.AppendLine($"lipsProof = diameterProof[{i}];");

                lipsProof = diameterProof[i];

                sb.AppendLine("");
                // The live object and the name of the matching generated variable are passed
                // together, so the emitted lines refer to lipsProof.
                PropertyInfoOutput(lipsProof, "lipsProof");
                sb.AppendLine("");

            }


            sb.AppendLine("");
            sb.AppendLine("//[maßgebende Nachweise]");


            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Zug");

            // Asks for the entry index with the largest tension utilisation. The result both
            // becomes an expected literal and selects which entry's values are asserted.
            var index = lipsProofs.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);

            sb.AppendLine($"int index = LipsProofs.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            // With index 2, this emits `Assert.AreEqual(2, index);`, which checks that the rerun
            // calculation picks the same governing entry.
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            // The 0.0001 tolerance lets the recomputed beta differ slightly from the spliced
            // literal and still pass.
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaNsl}, diameterProof[index].BetaNsl, 0.0001);");

            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Querzug");

            // The live index variable is overwritten for the shear case, and the generated code
            // reassigns its own index in the same step.
            index = lipsProofs.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);

            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaVsl}, diameterProof[index].BetaVsl, 0.0001);");
            // Both partial shear utilisations of the governing shear entry are asserted next to
            // the combined one.
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaVsl_1}, diameterProof[index].BetaVsl_1, 0.0001);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaVsl_2}, diameterProof[index].BetaVsl_2, 0.0001);");

            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Interaktion");

            // Governing index for the tension/shear interaction; both interaction values of that
            // entry are asserted.
            index = lipsProofs.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);

            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");

            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaNV1}, diameterProof[index].BetaNV1, 0.0001);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaNV2}, diameterProof[index].BetaNV2, 0.0001);");

            // For the moment/shear interaction, only the two beta values are emitted; no assertion
            // is written on the index itself.
            index = lipsProofs.GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);

            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaMsflexV1}, diameterProof[index].BetaMsflexV1, 0.0001);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaMsflexV2}, diameterProof[index].BetaMsflexV2, 0.0001);");


            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the bending proof of the selected rail as a single object passed to
        /// PropertyInfoOutput.
        /// </summary>
        private void BendingResistanceProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region BendingResistance");

            sb.AppendLine("//Nachweis Biegewiderstand");

            // One bending proof per rail, so unlike the lips section there is no per-load loop.
            var proof = ((IRailProofICC)calculation.SelectedRail.Proof).BendingResistance;

            sb.AppendLine($"IBendingResistanceChannelProofICC bendingProof = ((IRailProofICC)calculation.SelectedRail.Proof).BendingResistance;");

            sb.AppendLine("");
            // The object is passed with the generated variable name bendingProof, which the line
            // emitted above declares.
            PropertyInfoOutput(proof, "bendingProof");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the fire exposure proof of the selected rail. Values are asserted only when both
        /// the total and its selected proof exist.
        /// </summary>
        private void FireExposureRailProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region FireExposureRail");

            sb.AppendLine("//Nachweis Brandbeanspruchung der Schiene");

            var fireExposureRailProof = ((IRailProofICC)calculation.SelectedRail.Proof).FireExposureRailProofTotal;

            sb.AppendLine($"IFireExposureRailProofTotal fireExposureRailProof = ((IRailProofICC)calculation.SelectedRail.Proof).FireExposureRailProofTotal;");

            // Three outcomes are possible. If there is no total, its absence is asserted; if there
            // is a total without a selected proof, the selected proof's absence is asserted;
            // otherwise its values are asserted.
            if (fireExposureRailProof == null)
            {
                sb.AppendLine($"Assert.IsNull(fireExposureRailProof);");
            }
            else
            {
                // SelectedProof is read only after the null check on the total, so a missing total
                // does not cause a dereference.
                var selectedfireExposureRailProof = fireExposureRailProof.SelectedProof;

                sb.AppendLine($"IFireExposureRailProof selectedfireExposureRailProof = fireExposureRailProof.SelectedProof;");

                if (selectedfireExposureRailProof != null)
                {
                    // Literals here are formatted with ci, so the decimal separator in the emitted
                    // number follows that format provider. The trailing //[mm] becomes a unit note
                    // in the generated test.
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.x.Value(Linear.mm).ToString(ci)}, selectedfireExposureRailProof.x[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.BoltDiameter.Value(Linear.mm).ToString(ci)}, selectedfireExposureRailProof.BoltDiameter[Linear.mm], 0.0001); //[mm]");

                    sb.AppendLine($"//Einwirkung");
                    // The action values Nd and Vd are asserted in kN, the same unit used to read
                    // them.
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.Nd.Value(Pointload.kN).ToString(ci)}, selectedfireExposureRailProof.Nd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.Vd.Value(Pointload.kN).ToString(ci)}, selectedfireExposureRailProof.Vd[Pointload.kN], 0.0001); //[kN]");

                    sb.AppendLine($"//Widerstände");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.NRd_fi_l.Value(Pointload.kN).ToString(ci)}, selectedfireExposureRailProof.NRd_fi_l[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.VRd_fi_l.Value(Pointload.kN).ToString(ci)}, selectedfireExposureRailProof.VRd_fi_l[Pointload.kN], 0.0001); //[kN]");

                    sb.AppendLine($"//Auslastung");
                    // The utilisations are plain doubles, so they are formatted directly with ci
                    // and need no unit.
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.BetaNdfil2_BetaVdfil2.ToString(ci)}, selectedfireExposureRailProof.BetaNdfil2_BetaVdfil2, 0.0001); ");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.BetaNRd_fi_l.ToString(ci)}, selectedfireExposureRailProof.BetaNRd_fi_l, 0.0001); ");
                    sb.AppendLine($"Assert.AreEqual({selectedfireExposureRailProof.BetaVRd_fi_l.ToString(ci)}, selectedfireExposureRailProof.BetaVRd_fi_l, 0.0001); ");


                }
                else
                {
                    sb.AppendLine($"Assert.IsNull(selectedfireExposureRailProof);");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");

        }

        /// <summary>
        /// Writes the fatigue proof of the selected rail with the same null handling as the fire
        /// section.
        /// </summary>
        private void FatigueLoadingRailProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region FatigueLoadingRail");


            sb.AppendLine("//Nachweis Ermüdung der Schiene");

            var fatigueLoadingRailProofTotal = ((IRailProofICC)calculation.SelectedRail.Proof).FatigueLoadingRailProofTotal;

            sb.AppendLine($"IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = ((IRailProofICC)calculation.SelectedRail.Proof).FatigueLoadingRailProofTotal;");

            // A missing total yields only an IsNull assertion, and the SelectedProof check is
            // skipped.
            if (fatigueLoadingRailProofTotal == null)
            {
                sb.AppendLine($"Assert.IsNull(fatigueLoadingRailProofTotal);");
            }
            else
            {
                var selectedfatigueLoadingRailProof = fatigueLoadingRailProofTotal.SelectedProof;

                sb.AppendLine($"IFatigueLoadingRailProof selectedfatigueLoadingRailProof = fatigueLoadingRailProofTotal.SelectedProof;");

                if (selectedfatigueLoadingRailProof != null)
                {
                    sb.AppendLine($"Assert.AreEqual({selectedfatigueLoadingRailProof.x.Value(Linear.mm).ToString(ci)}, selectedfatigueLoadingRailProof.x[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine($"Assert.AreEqual({selectedfatigueLoadingRailProof.BoltDiameter.Value(Linear.mm).ToString(ci)}, selectedfatigueLoadingRailProof.BoltDiameter[Linear.mm], 0.0001); //[mm]");

                    sb.AppendLine($"//Einwirkung");
                    // Only the load range DeltaNd is asserted as the action, in kN.
                    sb.AppendLine($"Assert.AreEqual({selectedfatigueLoadingRailProof.DeltaNd.Value(Pointload.kN).ToString(ci)}, selectedfatigueLoadingRailProof.DeltaNd[Pointload.kN], 0.0001); //[kN]");

                    sb.AppendLine($"//Widerstände");
                    sb.AppendLine($"Assert.AreEqual({selectedfatigueLoadingRailProof.DeltaNRd_l.Value(Pointload.kN).ToString(ci)}, selectedfatigueLoadingRailProof.DeltaNRd_l[Pointload.kN], 0.0001); //[kN]");

                    sb.AppendLine($"//Auslastung");
                    // The fatigue utilisation is the last value asserted when a selected proof
                    // exists.
                    sb.AppendLine($"Assert.AreEqual({selectedfatigueLoadingRailProof.BetaDeltaNRd_l.ToString(ci)}, selectedfatigueLoadingRailProof.BetaDeltaNRd_l, 0.0001); ");


                }
                else
                {
                    sb.AppendLine($"Assert.IsNull(selectedfatigueLoadingRailProof);");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");

        }

        /// <summary>
        /// Writes the location and the maximum proofs of every anchor on the selected rail.
        /// </summary>
        private void AnchorProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Anchors");
            sb.AppendLine("//Nachweis Anker");
            // Without a selected rail, the region is closed immediately and the method returns.
            // This keeps the #region/#endregion pair balanced in the output.
            if (calculation.SelectedRail == null) { sb.AppendLine("#endregion"); return; }

            // Live counterparts of the generated anchor and anchorProof variables, reassigned on
            // each loop pass.
            IAnchor anchor = default;
            IAnchorProofICC proof = default;

            // All anchor variables are declared once, before the loop. Each anchor block then only
            // assigns them, which lets the block repeat for any number of anchors without
            // duplicate declarations.
            sb.AppendLine($"IAnchor anchor = null;");
            sb.AppendLine($"IAnchorProofICC anchorProof = null;");
            sb.AppendLine($"IAnchorMaxProofsICC maxProofs = null;");
            sb.AppendLine($"ITensionAnchorProofICC N_p = null;");
            sb.AppendLine($"ITensionAnchorProofICC N_sc = null;");
            sb.AppendLine($"ITensionAnchorProofICC N_sa = null;");
            sb.AppendLine($"ITensionAnchorProofICC N_cb = null;");
            sb.AppendLine($"IShearAnchorProofICC V_cp = null;");
            sb.AppendLine($"IShearAnchorProofICC V_sc = null;");
            sb.AppendLine($"IShearAnchorProofICC V_sa = null;");
            sb.AppendLine($"IShearAnchorProofICC V_cb = null;");
            sb.AppendLine($"IShearAnchorProofICC V_cb90 = null;");
            sb.AppendLine($"IVsa_xICC Vsa_x = null;");
            sb.AppendLine($"IVsc_xICC Vsc_x = null;");
            sb.AppendLine($"IVcb_xICC Vcb_x = null;");
            sb.AppendLine($"IVcb_x1ICC Vcb_x1 = null;");
            sb.AppendLine($"IVcp_xICC Vcp_x = null;");
            sb.AppendLine("");
            // One block per anchor on the selected rail. With no anchors, only the declarations
            // are written.
            for (int i = 0; i < calculation.SelectedRail.Anchors.Count; i++)
            {
                sb.AppendLine($"//Anker {i + 1}");
                sb.AppendLine($"anchor = calculation.SelectedRail.Anchors[{i}];");

                // The live anchor is taken at the same index as the emitted assignment, keeping
                // both sides aligned.
                anchor = calculation.SelectedRail.Anchors[i];
                sb.AppendLine($"anchorProof = anchor.Proof as IAnchorProofICC;");

                // The `as` cast yields null for a proof that is not IAnchorProofICC, and reading
                // MaxProofs two steps later then throws NullReferenceException.
                proof = anchor.Proof as IAnchorProofICC;

                sb.AppendLine("");
                sb.AppendLine("//Ankerlage");
                // The anchor position is asserted in mm before its proofs.
                sb.AppendLine($"Assert.AreEqual({anchor.x.Value(Linear.mm).ToString(ci)}, anchor.x[Linear.mm], 0.0001); //[mm]");

                sb.AppendLine("");
                // Passes this anchor's maximum proofs. The generated code reads the same object
                // through anchorProof.MaxProofs.
                AnchorMaxProofs(proof.MaxProofs);

                sb.AppendLine("");
            }
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes assertions for one anchor's maximum proofs. The sections are tension, shear,
        /// shear parallel to the edge and interactions, and each optional proof is checked for
        /// presence before its values.
        /// </summary>
        private void AnchorMaxProofs(IAnchorMaxProofsICC maxProofs)
        {
            sb.AppendLine("//+++ Maximalwerte je Ankernachweis");

            sb.AppendLine("#region Ankerzugbeanspruchung");

            sb.AppendLine("//Betonversagen - Herausziehen");
            // Assigns the generated maxProofs variable from the anchorProof assigned just before.
            // It mirrors the maxProofs parameter of this method.
            sb.AppendLine("maxProofs=anchorProof.MaxProofs;");
            sb.AppendLine("");

            // Each proof kind follows the same pattern: read it live, emit the matching
            // assignment, then emit either IsNotNull plus the values, or IsNull alone.
            var N_p = maxProofs.N_p;


            sb.AppendLine($"N_p = maxProofs.N_p;");
            // When the proof exists, IsNotNull is asserted first, so a missing proof in the rerun
            // fails there instead of at a member access.
            if (N_p != null)
            {
                sb.AppendLine($"Assert.IsNotNull(N_p);");

                // dx is asserted in mm for every proof kind. The remaining values come from the
                // nested result object, here Npn.
                sb.AppendLine($"Assert.AreEqual({N_p.dx.Value(Linear.mm).ToString(ci)}, N_p.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Npn.Value(Pointload.kN).ToString(ci)}, N_p.Npn.Npn[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Nua.Value(Pointload.kN).ToString(ci)}, N_p.Npn.Nua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Psi_cp.ToString(ci)}, N_p.Npn.Psi_cp, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Phi_pn.ToString(ci)}, N_p.Npn.Phi_pn, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Phi_x_Npn.Value(Pointload.kN).ToString(ci)}, N_p.Npn.Phi_x_Npn[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({N_p.Npn.Beta.ToString(ci)}, N_p.Npn.Beta, 0.0001); ");
            }
            else
            {
                sb.AppendLine($"Assert.IsNull(N_p);");
            }

            sb.AppendLine("//Stahlversagen - Anker");
            sb.AppendLine("");
            // Steel failure of the anchor: the Nsa result is asserted in kN, together with its
            // factors and beta.
            var N_sa = maxProofs.N_sa;
            sb.AppendLine($"N_sa = maxProofs.N_sa;");
            if (N_sa != null)
            {
                sb.AppendLine($"Assert.IsNotNull(N_sa);");
                sb.AppendLine($"Assert.AreEqual({N_sa.dx.Value(Linear.mm).ToString(ci)}, N_sa.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({N_sa.Nsa.Nsa.Value(Pointload.kN).ToString(ci)}, N_sa.Nsa.Nsa[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sa.Nsa.Nua.Value(Pointload.kN).ToString(ci)}, N_sa.Nsa.Nua[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sa.Nsa.Phi_Nsa.ToString(ci)}, N_sa.Nsa.Phi_Nsa, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sa.Nsa.Phi_x_Nsa.Value(Pointload.kN).ToString(ci)}, N_sa.Nsa.Phi_x_Nsa[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sa.Nsa.Beta.ToString(ci)}, N_sa.Nsa.Beta, 0.0001);");
            }
            else
            {
                sb.AppendLine($"Assert.IsNull(N_sa);");
            }

            sb.AppendLine("//Stahlversagen - Verbindung Schiene/Anker");
            sb.AppendLine("");
            // Steel failure of the rail/anchor connection mirrors the Nsa block, using Nsc.
            var N_sc = maxProofs.N_sc;
            sb.AppendLine($"N_sc = maxProofs.N_sc;");
            if (N_sc != null)
            {
                sb.AppendLine($"Assert.IsNotNull(N_sc);");
                sb.AppendLine($"Assert.AreEqual({N_sc.dx.Value(Linear.mm).ToString(ci)}, N_sc.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({N_sc.Nsc.Nsc.Value(Pointload.kN).ToString(ci)}, N_sc.Nsc.Nsc[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sc.Nsc.Nua.Value(Pointload.kN).ToString(ci)}, N_sc.Nsc.Nua[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sc.Nsc.Phi_Nsc.ToString(ci)}, N_sc.Nsc.Phi_Nsc, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sc.Nsc.Phi_x_Nsc.Value(Pointload.kN).ToString(ci)}, N_sc.Nsc.Phi_x_Nsc[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_sc.Nsc.Beta.ToString(ci)}, N_sc.Nsc.Beta, 0.0001);");
            }
            else
            {
                sb.AppendLine($"Assert.IsNull(N_sc);");
            }

            sb.AppendLine("//Betonversagen - Betonausbruch");
            sb.AppendLine("");
            // The concrete breakout block asserts both critical distances in mm and every Psi
            // factor before beta.
            var N_cb = maxProofs.N_cb;
            sb.AppendLine($"N_cb = maxProofs.N_cb;");
            if (N_cb != null)
            {
                sb.AppendLine($"Assert.IsNotNull(N_cb);");

                sb.AppendLine($"Assert.AreEqual({N_cb.dx.Value(Linear.mm).ToString(ci)}, N_cb.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.C_cr_N.Value(Linear.mm).ToString(ci)}, N_cb.Ncb.C_cr_N[Linear.mm], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.S_cr_N.Value(Linear.mm).ToString(ci)}, N_cb.Ncb.S_cr_N[Linear.mm], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Nb.Value(Pointload.kN).ToString(ci)}, N_cb.Ncb.Nb[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Ncb.Value(Pointload.kN).ToString(ci)}, N_cb.Ncb.Ncb[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Nua.Value(Pointload.kN).ToString(ci)}, N_cb.Ncb.Nua[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Phi_Ncb.ToString(ci)}, N_cb.Ncb.Phi_Ncb, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Phi_x_Ncb.Value(Pointload.kN).ToString(ci)}, N_cb.Ncb.Phi_x_Ncb[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Psi_cN.ToString(ci)}, N_cb.Ncb.Psi_cN, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Psi_coN.ToString(ci)}, N_cb.Ncb.Psi_coN, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Psi_cpN.ToString(ci)}, N_cb.Ncb.Psi_cpN, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Psi_edN.ToString(ci)}, N_cb.Ncb.Psi_edN, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Psi_sN.ToString(ci)}, N_cb.Ncb.Psi_sN, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({N_cb.Ncb.Beta.ToString(ci)}, N_cb.Ncb.Beta, 0.0001);");
            }
            else
            {
                sb.AppendLine($"Assert.IsNull(N_cb);");
            }
            // Closes the tension region. The shear region that follows uses the same per-proof
            // pattern.
            sb.AppendLine("#endregion");

            sb.AppendLine("");
            sb.AppendLine("#region Ankerquerzugbeanspruchung");

            sb.AppendLine("//Betonversagen - Pryout");
            sb.AppendLine("");
            // The pryout proof reuses tension-side quantities (Nb, Ncb and the Psi_*N factors)
            // alongside its own shear values.
            var V_cp = maxProofs.V_cp;
            sb.AppendLine($"V_cp = maxProofs.V_cp;");
            if (V_cp != null)
            {
                sb.AppendLine($"Assert.IsNotNull(V_cp);");
                sb.AppendLine($"Assert.AreEqual({V_cp.dx.Value(Linear.mm).ToString(ci)}, V_cp.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.kcp.ToString(ci)}, V_cp.Vcp.kcp, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Nb.Value(Pointload.kN).ToString(ci)}, V_cp.Vcp.Nb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Ncb.Value(Pointload.kN).ToString(ci)}, V_cp.Vcp.Ncb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Phi_Vcp.ToString(ci)}, V_cp.Vcp.Phi_Vcp, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Phi_x_Vcp.Value(Pointload.kN).ToString(ci)}, V_cp.Vcp.Phi_x_Vcp[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Psi_cN.ToString(ci)}, V_cp.Vcp.Psi_cN, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Psi_coN.ToString(ci)}, V_cp.Vcp.Psi_coN, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Psi_cpN.ToString(ci)}, V_cp.Vcp.Psi_cpN, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Psi_edN.ToString(ci)}, V_cp.Vcp.Psi_edN, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Psi_sV.ToString(ci)}, V_cp.Vcp.Psi_sV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Vcp.Value(Pointload.kN).ToString(ci)}, V_cp.Vcp.Vcp[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Vua.Value(Pointload.kN).ToString(ci)}, V_cp.Vcp.Vua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cp.Vcp.Beta.ToString(ci)}, V_cp.Vcp.Beta, 0.0001); ");


            }
            else
            {
                sb.AppendLine($"Assert.IsNull(V_cp);");
            }
            sb.AppendLine("//Stahlversagen - Anker");
            sb.AppendLine("");
            var V_sa = maxProofs.V_sa;
            sb.AppendLine($"V_sa = maxProofs.V_sa;");
            if (V_sa != null)
            {
                sb.AppendLine($"Assert.IsNotNull(V_sa);");
                sb.AppendLine($"Assert.AreEqual({V_sa.dx.Value(Linear.mm).ToString(ci)}, V_sa.dx[Linear.mm], 0.0001); //[mm]");
                // The steel shear proof asserts both the full resistance Vsa and the reduced
                // Vsa_red, each with its own beta.
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Lambda_Vsa.ToString(ci)}, V_sa.Vsa.Lambda_Vsa, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Nsa.Value(Pointload.kN).ToString(ci)}, V_sa.Vsa.Nsa[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Phi_Vsa.ToString(ci)}, V_sa.Vsa.Phi_Vsa, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Vsa.Value(Pointload.kN).ToString(ci)}, V_sa.Vsa.Vsa[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Vsa_red.Value(Pointload.kN).ToString(ci)}, V_sa.Vsa.Vsa_red[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Vua.Value(Pointload.kN).ToString(ci)}, V_sa.Vsa.Vua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Beta.ToString(ci)}, V_sa.Vsa.Beta, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Beta_Vsa.ToString(ci)}, V_sa.Vsa.Beta_Vsa, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sa.Vsa.Beta_Vsa_red.ToString(ci)}, V_sa.Vsa.Beta_Vsa_red, 0.0001); ");


            }
            else
            {
                sb.AppendLine($"Assert.IsNull(V_sa);");
            }
            sb.AppendLine("");
            // No null check is made for the x-variant. It is passed straight to PropertyInfoOutput
            // under the name declared as IVsa_xICC, one of the types the constructor registers.
            var Vsa_x = maxProofs.Vsa_x;
            sb.AppendLine($"Vsa_x = maxProofs.Vsa_x;");
            PropertyInfoOutput(Vsa_x, "Vsa_x");

            sb.AppendLine("//Stahlversagen - Verbindung Schiene/Anker");
            sb.AppendLine("");
            // The steel shear proof of the rail/anchor connection mirrors the V_sa block, using
            // Vsc.
            var V_sc = maxProofs.V_sc;
            sb.AppendLine($"V_sc = maxProofs.V_sc;");
            if (V_sc != null)
            {
                sb.AppendLine($"Assert.IsNotNull(V_sc);");
                sb.AppendLine($"Assert.AreEqual({V_sc.dx.Value(Linear.mm).ToString(ci)}, V_sc.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Lambda_Vsc.ToString(ci)}, V_sc.Vsc.Lambda_Vsc, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Nsc.Value(Pointload.kN).ToString(ci)}, V_sc.Vsc.Nsc[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Phi_Vsc.ToString(ci)}, V_sc.Vsc.Phi_Vsc, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Vsc.Value(Pointload.kN).ToString(ci)}, V_sc.Vsc.Vsc[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Vsc_red.Value(Pointload.kN).ToString(ci)}, V_sc.Vsc.Vsc_red[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Vua.Value(Pointload.kN).ToString(ci)}, V_sc.Vsc.Vua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Beta.ToString(ci)}, V_sc.Vsc.Beta, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Beta_Vsc.ToString(ci)}, V_sc.Vsc.Beta_Vsc, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_sc.Vsc.Beta_Vsc_red.ToString(ci)}, V_sc.Vsc.Beta_Vsc_red, 0.0001); ");


            }
            else
            {
                sb.AppendLine($"Assert.IsNull(V_sc);");
            }
            sb.AppendLine("");
            // Vsc_x is handled like Vsa_x: assigned, then passed to PropertyInfoOutput without a
            // null check.
            var Vsc_x = maxProofs.Vsc_x;
            sb.AppendLine($"Vsc_x = maxProofs.Vsc_x;");
            PropertyInfoOutput(Vsc_x, "Vsc_x");

            sb.AppendLine("//Betonversagen - Betonkantenbruch");
            sb.AppendLine("");
            // The concrete edge proof asserts the critical distances in mm and the Psi factors
            // before the resistances.
            var V_cb = maxProofs.V_cb;
            sb.AppendLine($"V_cb = maxProofs.V_cb;");
            if (V_cb != null)
            {
                sb.AppendLine($"Assert.IsNotNull(V_cb);");
                sb.AppendLine($"Assert.AreEqual({V_cb.dx.Value(Linear.mm).ToString(ci)}, V_cb.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.C_cr_V.Value(Linear.mm).ToString(ci)}, V_cb.Vcb.C_cr_V[Linear.mm], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.S_cr_V.Value(Linear.mm).ToString(ci)}, V_cb.Vcb.S_cr_V[Linear.mm], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Lambda_Vcb.ToString(ci)}, V_cb.Vcb.Lambda_Vcb, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Phi_Vcb.ToString(ci)}, V_cb.Vcb.Phi_Vcb, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Phi_x_Vcb.Value(Pointload.kN).ToString(ci)}, V_cb.Vcb.Phi_x_Vcb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Psi_coV.ToString(ci)}, V_cb.Vcb.Psi_coV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Psi_cV.ToString(ci)}, V_cb.Vcb.Psi_cV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Psi_hV.ToString(ci)}, V_cb.Vcb.Psi_hV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Psi_sV.ToString(ci)}, V_cb.Vcb.Psi_sV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Vb.Value(Pointload.kN).ToString(ci)}, V_cb.Vcb.Vb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Vcb.Value(Pointload.kN).ToString(ci)}, V_cb.Vcb.Vcb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Vua.Value(Pointload.kN).ToString(ci)}, V_cb.Vcb.Vua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb.Vcb.Beta.ToString(ci)}, V_cb.Vcb.Beta, 0.0001); ");
            }
            else
            {
                sb.AppendLine($"Assert.IsNull(V_cb);");
            }
            sb.AppendLine("");
            // The three remaining x-variants (Vcb_x, Vcb_x1, Vcp_x) are each assigned and passed
            // to PropertyInfoOutput in turn.
            var Vcb_x = maxProofs.Vcb_x;
            sb.AppendLine($"Vcb_x = maxProofs.Vcb_x;");
            PropertyInfoOutput(Vcb_x, "Vcb_x");

            var Vcb_x1 = maxProofs.Vcb_x1;
            sb.AppendLine($"Vcb_x1 = maxProofs.Vcb_x1;");
            PropertyInfoOutput(Vcb_x1, "Vcb_x1");

            var Vcp_x = maxProofs.Vcp_x;
            sb.AppendLine($"Vcp_x = maxProofs.Vcp_x;");
            PropertyInfoOutput(Vcp_x, "Vcp_x");

            sb.AppendLine("#endregion");

            sb.AppendLine("");
            // The shear parallel to the edge uses the separate V_cb90 proof in its own region.
            sb.AppendLine("#region Lastparallel zum Rand");
            sb.AppendLine("//Betonversagen - Betonkantenbruch");
            sb.AppendLine("");
            var V_cb90 = maxProofs.V_cb90;
            sb.AppendLine($"V_cb90 = maxProofs.V_cb90;");
            if (V_cb90 != null)
            {
                sb.AppendLine($"Assert.IsNotNull(V_cb90);");
                sb.AppendLine($"Assert.AreEqual({V_cb90.dx.Value(Linear.mm).ToString(ci)}, V_cb90.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.C_cr_V.Value(Linear.mm).ToString(ci)}, V_cb90.Vcb90.C_cr_V[Linear.mm], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.S_cr_V.Value(Linear.mm).ToString(ci)}, V_cb90.Vcb90.S_cr_V[Linear.mm], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Lambda_Vcb.ToString(ci)}, V_cb90.Vcb90.Lambda_Vcb, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Phi_Vcb.ToString(ci)}, V_cb90.Vcb90.Phi_Vcb, 0.0001); ");
                // Phi_x_Vcb90 is the one member here whose name differs from the V_cb block above.
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Phi_x_Vcb90.Value(Pointload.kN).ToString(ci)}, V_cb90.Vcb90.Phi_x_Vcb90[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Psi_coV.ToString(ci)}, V_cb90.Vcb90.Psi_coV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Psi_cV.ToString(ci)}, V_cb90.Vcb90.Psi_cV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Psi_hV.ToString(ci)}, V_cb90.Vcb90.Psi_hV, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Vb.Value(Pointload.kN).ToString(ci)}, V_cb90.Vcb90.Vb[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Vcb90.Value(Pointload.kN).ToString(ci)}, V_cb90.Vcb90.Vcb90[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Vua.Value(Pointload.kN).ToString(ci)}, V_cb90.Vcb90.Vua[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual({V_cb90.Vcb90.Beta.ToString(ci)}, V_cb90.Vcb90.Beta, 0.0001); ");

            }
            else
            {
                sb.AppendLine($"Assert.IsNull(V_cb90);");
            }
            sb.AppendLine("");
            sb.AppendLine("#endregion");


            sb.AppendLine("");
            // Interaction results are written only when present. No IsNull assertion is emitted
            // for a missing one, so their absence is not checked.
            sb.AppendLine("#region Interaktion");
            if (maxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
            {
                sb.AppendLine("");
                // The braces give each `var` declaration its own scope. The same name can then be
                // declared again for the next anchor in the loop without a compile error.
                sb.AppendLine("{");
                sb.AppendLine($"var NsaNsc_VsaVsc_VsaxVscxInteraction = maxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;");
                PropertyInfoOutput(maxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction, "NsaNsc_VsaVsc_VsaxVscxInteraction");
                sb.AppendLine("}");
            }

            // Same braced pattern for the second interaction result.
            if (maxProofs.Nnc_Vncy_VncxInteraction != null)
            {
                sb.AppendLine("");
                sb.AppendLine("{");
                sb.AppendLine($"var Nnc_Vncy_VncxInteraction = maxProofs.Nnc_Vncy_VncxInteraction;");
                PropertyInfoOutput(maxProofs.Nnc_Vncy_VncxInteraction, "Nnc_Vncy_VncxInteraction");
                sb.AppendLine("}");
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the bolt proofs: the governing bolt proof in detail, then the governing load
        /// cases for tension, shear and interaction.
        /// </summary>
        private void BoltsProof()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Bolts");
            sb.AppendLine("//Schraubennachweis");

            // getAs converts the calculation's bolt proof total to the ICC interface. The
            // generated code performs the same conversion.
            var boltProofTotal = calculation.BoltProofTotal.getAs<IBoltProofTotalICC>();

            sb.AppendLine($"IBoltProofTotalICC boltProofTotal = calculation.BoltProofTotal.getAs<IBoltProofTotalICC>();");

            sb.AppendLine("");
            // Writes the bolt name and diameter only as comments. They label the block and are not
            // asserted here.
            sb.AppendLine($"//[{calculation.SelectedBolt.Name}]");
            sb.AppendLine($"//[{calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm):0.0##} mm - Schraubendurchmesser]");


            // Without a selected bolt proof, only its absence is asserted and the max sections are
            // skipped.
            if (boltProofTotal.SelectedBoltProof == null)
            {
                sb.AppendLine("");
                sb.AppendLine("Assert.IsNull(boltProofTotal.SelectedBoltProof);");
            }
            else
            {
                sb.AppendLine("");
                // The index is shown 1-based. A SelectedBoltProofIndex of 0 appears as Index von
                // Links=1, with the distance formatted with 0.0## mm.
                sb.AppendLine($"//maßgebender Nachweis: Index von Links={boltProofTotal.SelectedBoltProofIndex + 1}, Abstand von Links = {boltProofTotal.SelectedBoltProof.x.Value(Linear.mm) :0.0##} mm");
                // The bolt name is spliced into a quoted literal without escaping, so the name
                // must not contain a quote or backslash.
                sb.AppendLine($"Assert.AreEqual(\"{calculation.SelectedBolt.Name}\", calculation.SelectedBolt.Name);");

                sb.AppendLine("");
                var boltProof = boltProofTotal.SelectedBoltProof;

                sb.AppendLine($"IBoltProofICC boltProof = boltProofTotal.SelectedBoltProof;");
                // The whole selected proof goes through PropertyInfoOutput first; the explicit
                // assertions below follow it.
                PropertyInfoOutput(boltProof, "boltProof");

                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Zug");
                // Tension values are asserted in kN, with the factors and beta as plain doubles
                // formatted with ci.
                sb.AppendLine($"Assert.AreEqual({boltProof.Nua.Value(Pointload.kN).ToString(ci)}, boltProof.Nua[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual({boltProof.Nss.Value(Pointload.kN).ToString(ci)}, boltProof.Nss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual({boltProof.Phi_Nss.ToString(ci)}, boltProof.Phi_Nss, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({boltProof.Phi_x_Nss.Value(Pointload.kN).ToString(ci)}, boltProof.Phi_x_Nss[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({boltProof.Phi_Nss.ToString(ci)}, boltProof.Phi_Nss, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaN_ss.ToString(ci)}, boltProof.BetaN_ss, 0.0001);");

                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Querzug");
                // Shear values follow the same layout as the tension block.
                sb.AppendLine($"Assert.AreEqual({boltProof.Vua.Value(Pointload.kN).ToString(ci)}, boltProof.Vua[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual({boltProof.Vss.Value(Pointload.kN).ToString(ci)}, boltProof.Vss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual({boltProof.Phi_Vss.ToString(ci)}, boltProof.Phi_Vss, 0.0001);");
                sb.AppendLine($"Assert.AreEqual({boltProof.Phi_x_Vss.Value(Pointload.kN).ToString(ci)}, boltProof.Phi_x_Vss[Pointload.kN], 0.0001);");
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaV_ss.ToString(ci)}, boltProof.BetaV_ss, 0.0001);");


                // The bending section is written only when the proof has a VssM value, and is
                // skipped without any assertion otherwise.
                if (boltProof.VssM != null)
                {
                    sb.AppendLine("");
                    sb.AppendLine("//Nachweis auf Schraubenbiegung");
                    sb.AppendLine($"Assert.AreEqual({boltProof.VssM.Value(Pointload.kN).ToString(ci)}, boltProof.VssM[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine($"Assert.AreEqual({boltProof.M0ss.Value(PointMoment.kNm).ToString(ci)}, boltProof.M0ss[PointMoment.kNm], 0.0001); //[kNm]");
                    sb.AppendLine($"Assert.AreEqual({boltProof.Mss.Value(PointMoment.kNm).ToString(ci)}, boltProof.Mss[PointMoment.kNm], 0.0001); //[kNm]");
                    sb.AppendLine($"Assert.AreEqual({boltProof.Phi_M0ss.ToString(ci)}, boltProof.Phi_M0ss, 0.0001);");
                    sb.AppendLine($"Assert.AreEqual({boltProof.Phi_x_VssM.Value(Pointload.kN).ToString(ci)}, boltProof.Phi_x_VssM[Pointload.kN], 0.0001);");
                    sb.AppendLine($"Assert.AreEqual({boltProof.BetaV_ssM.ToString(ci)}, boltProof.BetaV_ssM, 0.0001);");

                }

                sb.AppendLine("");
                sb.AppendLine($"//Interaktion");
                // The interaction utilisation of the selected proof closes the detail block.
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaNss2_BetaVss2.ToString(ci)}, boltProof.BetaNss2_BetaVss2, 0.0001);");

                sb.AppendLine("");
                sb.AppendLine("//[maßgebende Nachweise]");

                sb.AppendLine("");
                sb.AppendLine("//max. Nachweis auf Zug");

                // Index of the load case with the largest tension utilisation for this bolt. It is
                // asserted as a literal so the rerun must pick the same case.
                var index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);

                // This assigns, not declares, index. It compiles only because ChannelLipsProofs
                // has already emitted `int index` in the same generated method.
                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                // Both the live and the generated boltProof are replaced with the proof of the
                // governing load case. The value asserted next then belongs to that case on both
                // sides.
                boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);

                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");

                sb.AppendLine($"Assert.AreEqual({boltProof.BetaN_ss}, boltProof.BetaN_ss, 0.0001);");

                sb.AppendLine("");
                sb.AppendLine("//max. Nachweis auf Querzug");

                // The shear lookup uses the reassigned boltProof.Bolt on both sides. Expected and
                // actual therefore stay aligned even though boltProof now refers to another load
                // case.
                index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);

                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);

                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaV_ss}, boltProof.BetaV_ss, 0.0001);");

                // The bending check here looks at the governing shear case's proof, not the
                // originally selected one.
                if (boltProof.VssM != null)
                {
                    sb.AppendLine("");
                    sb.AppendLine("//max. Nachweis auf Schraubenbiegung");
                    sb.AppendLine($"Assert.AreEqual({boltProof.BetaV_ssM.ToString(ci)}, boltProof.BetaV_ssM, 0.0001);");

                }

                sb.AppendLine("");
                sb.AppendLine("//max. Nachweis auf Interaktion");

                // The interaction lookup again uses the current boltProof.Bolt, then reassigns
                // boltProof to the governing interaction case.
                index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);

                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);

                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                // The last assertion compares the interaction utilisation of that governing case.
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaNss2_BetaVss2}, boltProof.BetaNss2_BetaVss2, 0.0001);");

            }


            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        #endregion
        /// <summary>
        /// Writes the bracket inputs when a bracket type other than None is set. It rebuilds the
        /// bracket list in the generated position.
        /// </summary>
        protected override void Brackets()
        {
            sb.AppendLine("//---- Anbauteil");
            sb.AppendLine($"position.Common.BracketType = EFixture.{position.Common.BracketType};");
            // With bracket type None, only the type is written and no bracket list is
            // generated.
            if (!object.Equals(position.Common.BracketType, EFixture.None))
            {
                // The variable is declared once, and each bracket below only reassigns it, so any
                // number of brackets can follow.
                sb.AppendLine($"IBracket bracket = null;");
                // Clearing first means the generated list contains only the brackets emitted here.
                sb.AppendLine($"position.Brackets.Clear();");

                // One block per bracket in the live position. An empty list leaves only the
                // declaration and the Clear call.
                foreach (var bracket in position.Brackets)
                {
                    // Each new bracket is created with the common bracket type, and then its own
                    // Type is assigned on the next line.
                    sb.AppendLine($"bracket = position.Brackets.AddNew(EFixture.{position.Common.BracketType});");
                    sb.AppendLine($"bracket.Type = EFixture.{bracket.Type};");
                    // Bracket geometry is read and written in cm, unlike the mm used for the rail
                    // and the bolt.
                    sb.AppendLine($"bracket.Distance[Linear.cm] = {bracket.Distance[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.Length[Linear.cm] = {bracket.Geometry.Length[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.BoltSpacing[Linear.cm] = {bracket.Geometry.BoltSpacing[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.DistanceBracketTopChannel[Linear.cm] = {bracket.Geometry.DistanceBracketTopChannel[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.DistanceBracketTopLoad[Linear.cm] = {bracket.Geometry.DistanceBracketTopLoad[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.DistanceConcreteSurfaceLoad[Linear.cm] = {bracket.Geometry.DistanceConcreteSurfaceLoad[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.FrontProtrusion[Linear.cm] = {bracket.Geometry.FrontProtrusion[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.Height[Linear.cm] = {bracket.Geometry.Height[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.zFx[Linear.cm] = {bracket.Geometry.zFx[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.zFy[Linear.cm] = {bracket.Geometry.zFy[Linear.cm]};");
                    // The bolt count is an integer and has no unit indexer.
                    sb.AppendLine($"bracket.Geometry.NumberOfBolts = {bracket.Geometry.NumberOfBolts};");
                    sb.AppendLine($"bracket.Geometry.Thickness[Linear.cm] = {bracket.Geometry.Thickness[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.WebSpacing[Linear.cm] = {bracket.Geometry.WebSpacing[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.Width[Linear.cm] = {bracket.Geometry.Width[Linear.cm]};");
                    // Bracket forces are written in kN.
                    sb.AppendLine($"bracket.Load.Fx[Pointload.kN] = {bracket.Load.Fx[Pointload.kN]};");
                    sb.AppendLine($"bracket.Load.Fy[Pointload.kN] = {bracket.Load.Fy[Pointload.kN]};");
                    sb.AppendLine($"bracket.Load.Fz[Pointload.kN] = {bracket.Load.Fz[Pointload.kN]};");
                    // Bracket moments are written in Nmm, read through the same unit so the value
                    // round-trips.
                    sb.AppendLine($"bracket.Load.Mx[PointMoment.Nmm] = {bracket.Load.Mx[PointMoment.Nmm]};");
                    sb.AppendLine($"bracket.Load.My[PointMoment.Nmm] = {bracket.Load.My[PointMoment.Nmm]};");
                    sb.AppendLine($"bracket.Load.Mz[PointMoment.Nmm] = {bracket.Load.Mz[PointMoment.Nmm]};");
                    sb.AppendLine($"bracket.Geometry.zFx[Linear.cm] = {bracket.Geometry.zFx[Linear.cm]};");
                    sb.AppendLine($"bracket.Geometry.zFy[Linear.cm] = {bracket.Geometry.zFy[Linear.cm]};");

                }
            }
        }
    }
}
