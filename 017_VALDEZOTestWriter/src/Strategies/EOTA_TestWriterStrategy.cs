/*
 * Generates the source text of a unit test for one calculation by appending lines to the inherited
 * builder sb. First it writes setup statements that rebuild the position's loads and material from
 * the values in position now. Then it writes Assert calls that compare results the calculation has
 * already produced (channel lips, bending, anchors, bolts) with what the generated test will
 * compute. Most numbers are formatted through the inherited ci and compared within an absolute
 * tolerance of 0.0001. The emitted text only compiles if the order of AppendLine calls is kept:
 * later emitted lines use variables declared in earlier ones, and every #region must be matched by
 * an #endregion.
 */
using System;
using System.Collections.Generic;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZOContracts = VALDEZO.Contracts;

namespace VALDEZO.TestWriter.Strategies
{
    /// <summary>
    /// Overrides the section writers of ETA_D_TestWriterStrategy. Every override appends to the
    /// shared sb and reads the inherited position and calculation fields when it is called, so a
    /// section can only emit what those objects hold at that moment.
    /// </summary>
    class EOTA_TestWriterStrategy : ETA_D_TestWriterStrategy
    {
        #region Konstruktoren

        /// <summary>
        /// The application service is passed straight to the base constructor and is not kept here.
        /// </summary>
        public EOTA_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
            // The base constructor runs before this body, so this value replaces any headerText
            // the base constructor assigned.
            headerText = "EOTA_Test";
        }

        #endregion

        #region Methoden zum Erzeugen des Codes

        /// <summary>
        /// Emits setup code that rebuilds the load input in the generated test. It writes the load
        /// type and additional proof kind, one creation block per point load, the partial factors
        /// when the loads are characteristic, and the load corridor settings. Every emitted
        /// right-hand side is the value read from position.Loads now, so the test starts from the
        /// same input the current calculation used.
        /// </summary>
        protected override void Loads()
        {
            sb.AppendLine("//---- Lasten");
            // The emitted Clear comes before any Add, so the test's load list ends up holding
            // exactly the loads written below, whatever entries the test position already had;
            // without it the Add calls would append to them.
            sb.AppendLine("position.Loads.Pointloads.Clear();");
            // An enum value interpolates as its member name, so a characteristic load type becomes
            // the source text ELoadType.characteristic. This compiles as long as the value is a
            // named member of the enum.
            sb.AppendLine($"position.Loads.LoadType = ELoadType.{position.Loads.LoadType};");
            sb.AppendLine($"position.Loads.AdditionalLoadProof = EAdditionalLoadProof.{position.Loads.AdditionalLoadProof};");

            // The branch is chosen once for the whole list, so every entry is written as the same
            // kind of load. The characteristic branch writes permanent and variable components and
            // then the two partial factors. Any other load type takes the design branch, which
            // writes design values only.
            if (position.Loads.LoadType == ELoadType.characteristic)
            {
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    // The explicit cast throws InvalidCastException if an entry in a
                    // characteristic list is not an ICharacteristicLoad. Generation then stops
                    // before any text for that load is written.
                    ICharacteristicLoad load = (ICharacteristicLoad)position.Loads.Pointloads[i];
                    sb.AppendLine($"//- {i + 1}. Last");
                    // Only the first load declares the variable; later loads reassign it, because
                    // a second declaration of load in the same scope would not compile. With three
                    // loads the output holds one 'ICharacteristicLoad load = …' line and two 'load
                    // = …' lines. With an empty list nothing is declared, and no generated line
                    // refers to load.
                    sb.AppendLine($"{(i == 0 ? "ICharacteristicLoad " : string.Empty)}load = factoryService.createCharacteristicLoad();");
                    // Each value is read in a fixed unit, and the emitted indexer uses the same
                    // unit. A distance of 250 mm is written as load.s[Linear.mm] = 250; and the
                    // test sets the same quantity.
                    sb.AppendLine($"load.s[Linear.mm] = {load.s[Linear.mm]};");
                    sb.AppendLine($"load.Nkg[Pointload.kN] = {load.Nkg[Pointload.kN]};");
                    sb.AppendLine($"load.Nkq[Pointload.kN] = {load.Nkq[Pointload.kN]};");
                    sb.AppendLine($"load.Nxkq[Pointload.kN] = {load.Nxkq[Pointload.kN]};");
                    sb.AppendLine($"load.Vkg[Pointload.kN] = {load.Vkg[Pointload.kN]};");
                    sb.AppendLine($"load.Vkq[Pointload.kN] = {load.Vkq[Pointload.kN]};");
                    sb.AppendLine($"load.Delta_N[Pointload.kN] = {load.Delta_N[Pointload.kN]};");
                    // Each block ends with the Add of the load just created, so the order of the
                    // test's list matches index i here. The first Add in the test holds entry 0.
                    sb.AppendLine($"position.Loads.Pointloads.Add(load);");
                    sb.AppendLine();
                }

                // Only the characteristic branch writes the partial factors. On the design branch
                // the test position keeps whatever DeadLoadFactor and LiveLoadFactor it already
                // had.
                sb.AppendLine("//Teilsicherheitsbeiwerte");
                sb.AppendLine($"position.Loads.DeadLoadFactor = {position.Loads.DeadLoadFactor};");
                sb.AppendLine($"position.Loads.LiveLoadFactor = {position.Loads.LiveLoadFactor};");
            }
            else
            {
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    // No cast is needed here, because the list elements are used directly through
                    // IDesignLoad. Only the design components s, Nd, Vd and Nxd are reproduced.
                    IDesignLoad load = position.Loads.Pointloads[i];
                    sb.AppendLine($"//- {i + 1}. Last");
                    // The same rule as the characteristic branch applies: only i == 0 emits the
                    // IDesignLoad declaration, and later loads reuse the variable.
                    sb.AppendLine($"{(i == 0 ? "IDesignLoad " : string.Empty)}load = factoryService.createDesignLoad();");
                    sb.AppendLine($"load.s[Linear.mm] = {load.s[Linear.mm]};");
                    sb.AppendLine($"load.Nd[Pointload.kN] = {load.Nd[Pointload.kN]};");
                    sb.AppendLine($"load.Vd[Pointload.kN] = {load.Vd[Pointload.kN]};");
                    sb.AppendLine($"load.Nxd[Pointload.kN] = {load.Nxd[Pointload.kN]};");
                    sb.AppendLine($"position.Loads.Pointloads.Add(load);");
                    sb.AppendLine();
                }
            }

            // The corridor block comes after the branch, so it is written for both load types. The
            // corridor type and its two lengths, in mm, are always part of the rebuilt input.
            sb.AppendLine("//Lastverschiebung");
            sb.AppendLine($"position.Loads.LoadCorridor.LoadCorridorType = ELoadCorridorType.{position.Loads.LoadCorridor.LoadCorridorType};");
            sb.AppendLine($"position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] = {position.Loads.LoadCorridor.maxLoadMovement[Linear.mm]};");
            sb.AppendLine($"position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] = {position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm]};");
            sb.AppendLine();
        }

        /// <summary>
        /// Emits asserts for the channel-lip proof of the selected bolt diameter. It writes one
        /// block per entry of the per-diameter proof list, then the governing indices for tension,
        /// shear, shear in x and interaction. The generator and the generated test both call
        /// GetProofOfDiameter with the selected diameter, and the emitted literal indices address
        /// the test's list. The two lists must therefore come out in the same order for the asserts
        /// to line up.
        /// </summary>
        protected override void ChannelLipsProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region ChannelLips");
            sb.AppendLine("//Nachweis Schienenlippen");

            // getAs reads the rail proof through its IRailProofEOTA view. proofTotal is kept
            // because the four governing-index lookups further down are made on it.
            ILocalFlexureOfLipsProofTotalEOTA proofTotal = calculation.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofEOTA> diameterProof = proofTotal.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);

            // These emitted lines declare LipsProofs and diameterProof in the generated test.
            // Every later emitted lookup and every diameterProof[…] assert in this method uses
            // these two names.
            sb.AppendLine(@" ILocalFlexureOfLipsProofTotalEOTA LipsProofs = ((IRailProofEOTA)calculation.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;");
            sb.AppendLine(@" IList<ILocalFlexureOfLipsBoltProofEOTA> diameterProof = LipsProofs.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);");
            // lipsProof is declared once, before the loop, and each block reassigns it. The loop
            // emits the same variable name for every entry, and a declaration inside the loop
            // would be repeated.
            sb.AppendLine($"ILocalFlexureOfLipsBoltProofEOTA lipsProof = null;");
            sb.AppendLine($"");

            // This local holds the generator's entry for the current index. Its properties become
            // the expected literals, while lipsProof is the test-side name for the same entry.
            ILocalFlexureOfLipsBoltProofEOTA boltProof = null;

            // The format 0.0## always shows one decimal and at most three, using the current
            // culture's separator. For example, 12 prints as 12.0 and 10.2555 as 10.256. The value
            // only goes into a comment line.
            sb.AppendLine($"//[{calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm):0.0##} mm - Schraubendurchmesser]");

            // The literal i goes into the emitted text, so diameterProof[0], diameterProof[1] and
            // so on in the test are compared with the entries read here in the same order. An
            // empty list writes no per-load blocks.
            for (int i = 0; i < diameterProof.Count; i++)
            {
                sb.AppendLine($"//[{i + 1}. Last]");
                sb.AppendLine($"lipsProof = diameterProof[{i}];");

                boltProof = diameterProof[i];

                sb.AppendLine($"");

                // The expected value is formatted with ToString(ci), and the actual side is read
                // in the same unit. Both sides therefore compare as plain numbers within an
                // absolute 0.0001. For example, an expected 3.5 mm passes for any actual value
                // from 3.4999 to 3.5001.
                sb.AppendLine($"Assert.AreEqual(" + boltProof.BoltDistance.Value(Linear.mm).ToString(ci) + ", lipsProof.BoltDistance[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.min_s_s.Value(Linear.mm).ToString(ci) + ", lipsProof.min_s_s[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.s_1.Value(Linear.mm).ToString(ci) + ", lipsProof.s_1[Linear.mm], 0.0001); //[mm]");
                // The Psi factors and the Beta ratios have no unit, so they are written and read
                // as plain doubles with no indexer.
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Psi_1N.ToString(ci) + ", lipsProof.Psi_1N, 0.0001);");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Psi_1V.ToString(ci) + ", lipsProof.Psi_1V, 0.0001);");
                sb.AppendLine($"");
                sb.AppendLine($"//Einwirkung");
                // The action values Nd and Vd are compared in kN, and MchEd is read and compared
                // in Nm on both sides.
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Nd.Value(Pointload.kN).ToString(ci) + ", lipsProof.Nd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Vd.Value(Pointload.kN).ToString(ci) + ", lipsProof.Vd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.MchEd.Value(PointMoment.Nm).ToString(ci) + ", lipsProof.MchEd[PointMoment.Nm], 0.0001); //[kN]");
                sb.AppendLine($"");
                // The tension chain follows the proof's own order: base resistance N0Rk_s_l,
                // characteristic NRk_s_l, design NRd_s_l, then the ratio BetaNRd_s_l.
                sb.AppendLine($"//Nachweis auf Zug");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.N0Rk_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.N0Rk_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.NRk_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.NRk_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.NRd_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.NRd_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.BetaNRd_s_l.ToString(ci) + ", lipsProof.BetaNRd_s_l, 0.0001); ");
                sb.AppendLine($"");
                sb.AppendLine($"//Nachweis auf Querzug");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.VRk_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.VRk_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.VRd_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.VRd_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.BetaVRd_s_l.ToString(ci) + ", lipsProof.BetaVRd_s_l, 0.0001); ");
                sb.AppendLine($"");
                // The interaction block asserts k13, the flexural and reduced resistances, and the
                // four Beta combinations. The overall Beta_Interaction comes last.
                sb.AppendLine($"//Interaktion");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.k13.ToString(ci) + ", lipsProof.k13, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.MRd_s_flex.Value(PointMoment.Nm).ToString(ci) + ", lipsProof.MRd_s_flex[PointMoment.Nm], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.red_VRd_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.red_VRd_s_l[Pointload.kN], 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Beta_NM.ToString(ci) + ", lipsProof.Beta_NM, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Beta_NM2_redV2.ToString(ci) + ", lipsProof.Beta_NM2_redV2, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Beta_NMk13_Vk13.ToString(ci) + ", lipsProof.Beta_NMk13_Vk13, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Beta_Interaction.ToString(ci) + ", lipsProof.Beta_Interaction, 0.0001); ");
                sb.AppendLine($"");
            }

            sb.AppendLine($"");
            sb.AppendLine($"//[maßgebende Nachweise]");
            sb.AppendLine($"");

            // A single generator-side index is reused for the four governing lookups; each lookup
            // overwrites it before it is read.
            int index;

            // Beta_Nsl
            sb.AppendLine($"//max. Nachweis auf Zug");
            // The index is computed here and written as a literal. The generated test then
            // recomputes it with the same call and compares the two. After that, the Beta at that
            // index is asserted.
            index = proofTotal.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            // Only this first emitted lookup declares int index; the three that follow assign to
            // it. The bolt section also emits assignments to index without a declaration, so that
            // generated code compiles only where a declaration like this one is in scope.
            sb.AppendLine($"int index = LipsProofs.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaNRd_s_l}, diameterProof[index].BetaNRd_s_l, 0.0001);");

            // Beta_Vsl
            sb.AppendLine($"");
            sb.AppendLine($"//max. Nachweis auf Querzug");
            // The shear check uses the same pattern: the index is computed and emitted, the test
            // recomputes it, and BetaVRd_s_l at that index is asserted.
            index = proofTotal.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaVRd_s_l}, diameterProof[index].BetaVRd_s_l, 0.0001);");

            // Beta_Vsl_x
            sb.AppendLine($"");
            sb.AppendLine($"//max. Nachweis auf Querzug (x)");
            // BetaVsl_x is checked at the index from its own lookup. The shear index above is not
            // reused for it.
            index = proofTotal.GetMaxBeta_Vsl_x_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Vsl_x_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].BetaVsl_x}, diameterProof[index].BetaVsl_x, 0.0001);");

            // Beta_Interaction
            sb.AppendLine($"");
            sb.AppendLine($"//max. Nachweis auf Interaktion");
            // The interaction index comes from GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex, and
            // Beta_Interaction at that position is asserted.
            index = proofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            sb.AppendLine($"index = LipsProofs.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine($"Assert.AreEqual({index}, index);");
            sb.AppendLine($"Assert.AreEqual({diameterProof[index].Beta_Interaction}, diameterProof[index].Beta_Interaction, 0.0001);");
            // Closes the ChannelLips region opened at the start of the method. The method has no
            // branch that returns before this line.
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Emits one set of bending asserts for the selected rail: the load shift dx in mm, the
        /// design moment, the characteristic and design flexural resistances, and BetaM_flex. The
        /// moments are read and compared in kNm on both sides.
        /// </summary>
        protected override void BendingResistanceProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region BendingResistance");
            sb.AppendLine("//Nachweis Biegewiderstand");

            // The direct cast throws InvalidCastException when the rail proof is not an
            // IRailProofEOTA. By then the region header has already been appended to sb.
            IBendingResistanceChannelProofEOTA proof = ((IRailProofEOTA)calculation.SelectedRail.Proof).BendingResistance;

            // The emitted test line makes the same cast, so bendingProof in the test and proof
            // here are the same property of the same kind of proof object.
            sb.AppendLine("IBendingResistanceChannelProofEOTA bendingProof = ((IRailProofEOTA)calculation.SelectedRail.Proof).BendingResistance;");
            sb.AppendLine("");
            sb.AppendLine("//Lastverschiebung");
            sb.AppendLine($"Assert.AreEqual({proof.dx.Value(Linear.mm).ToString(ci)}, bendingProof.dx[Linear.mm], 0.0001); //[mm]");
            sb.AppendLine("");
            sb.AppendLine("//Einwirkung");
            sb.AppendLine($"Assert.AreEqual({proof.maxMEd.Value(PointMoment.kNm).ToString(ci)}, bendingProof.maxMEd[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine("");
            sb.AppendLine("//Nachweis");
            sb.AppendLine($"Assert.AreEqual({proof.MRk_s_flex.Value(PointMoment.kNm).ToString(ci)}, bendingProof.MRk_s_flex[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine($"Assert.AreEqual({proof.MRd_s_flex.Value(PointMoment.kNm).ToString(ci)}, bendingProof.MRd_s_flex[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine($"Assert.AreEqual({proof.BetaM_flex.ToString(ci)}, bendingProof.BetaM_flex, 0.0001);");
            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// With an empty override this strategy writes nothing for this section.
        /// </summary>
        protected override void FireExposureRailProofs()
        {
        }

        /// <summary>
        /// This override is also empty, so no lines are appended for it.
        /// </summary>
        protected override void FatigueLoadingRailProofs()
        {
        }

        /// <summary>
        /// For each anchor of the selected rail, emits its position and the governing proofs held
        /// in MaxProofs: tension groups, shear groups, supplementary reinforcement, and the two
        /// interaction groups. A group is written only when its entry exists. The region markers
        /// are placed so that every #region in the output has a matching #endregion, whichever
        /// groups are missing.
        /// </summary>
        protected override void AnchorProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Anchors");

            sb.AppendLine("");
            sb.AppendLine("//Nachweis Anker");

            // When there is no selected rail, only the outer Anchors region is written, and it is
            // closed at the end. The section is then empty but balanced.
            if (calculation.SelectedRail != null)
            {
                // The three test variables are declared once, before the loop. A #region does not
                // open a scope in C#, so declaring them inside each anchor region would declare
                // the same names twice and the generated test would not compile.
                sb.AppendLine("IAnchor anchor = null;");
                sb.AppendLine("IAnchorProofEOTA anchorProof = null;");
                sb.AppendLine("IAnchorMaxProofsEOTA maxProofs = null;");

                // Each anchor gets its own numbered region. The label is 1-based while the emitted
                // index stays 0-based: the third anchor is labelled Anker 3 and reads Anchors[2].
                for (int i = 0; i < calculation.SelectedRail.Anchors.Count; i++)
                {
                    sb.AppendLine("");
                    sb.AppendLine($"#region Anker {i + 1}");
                    sb.AppendLine("");

                    IAnchor anchor = calculation.SelectedRail.Anchors[i];
                    // The generator reads MaxProofs through getAs. Every expected literal in this
                    // anchor's asserts comes from this object.
                    IAnchorMaxProofsEOTA maxProofs = anchor.Proof.getAs<IAnchorProofEOTA>().MaxProofs;

                    sb.AppendLine($"anchor = calculation.SelectedRail.Anchors[{i}];");
                    sb.AppendLine($"anchorProof = anchor.Proof as IAnchorProofEOTA;");
                    sb.AppendLine($"maxProofs = anchorProof.MaxProofs;");
                    sb.AppendLine("");

                    sb.AppendLine("//Ankerlage");
                    sb.AppendLine($"Assert.AreEqual({anchor.x.Value(Linear.mm).ToString(ci)}, anchor.x[Linear.mm], 0.0001); //[mm]");

                    // The tension region is opened inside this N_sa block and closed later under
                    // the same N_sa test, so the opening and closing stay paired. When N_sa
                    // exists, the other tension groups land inside the region; when it is missing,
                    // they are written outside any tension region.
                    if (maxProofs.N_sa != null) // [N_sa]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region Nachweis Zugbeanspruchung");
                        sb.AppendLine("");

                        sb.AppendLine("#region N_sa - Stahlversagen - Anker");
                        // Each proof group is wrapped in braces so that its var proof_ variable
                        // lives in its own block. The next anchor emits the same names again, and
                        // without the block the names would clash in the shared scope.
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_N_sa = maxProofs.N_sa;");

                        // The generator-side proof has the same interface as the test-side var.
                        // Each assert therefore pairs a property read here with the identical
                        // property path in the test.
                        ITensionAnchorProofEOTA proof = maxProofs.N_sa;
                        // Forces are read in kN and compared through a [Pointload.kN] indexer. The
                        // partial factor and Beta are plain numbers.
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_sa.Value(Pointload.kN).ToString(ci)}, proof_N_sa.NRk_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_sa.ToString(ci)}, proof_N_sa.GammaM_sa, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_sa.Value(Pointload.kN).ToString(ci)}, proof_N_sa.NRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_N_sa.ToString(ci)}, proof_N_sa.Beta_N_sa, 0.0001); ");
                        
                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.N_sc != null) // [N_sc]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_sc - Stahlversagen - Verbindung Anker/Schiene");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_N_sc = maxProofs.N_sc;");
                        // The steel check of the anchor-to-rail connection uses the same
                        // ITensionAnchorProofEOTA type, read from the N_sc entry, with the _sc
                        // properties.
                        ITensionAnchorProofEOTA proof = maxProofs.N_sc;
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_sc.Value(Pointload.kN).ToString(ci)}, proof_N_sc.NRk_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_sc.ToString(ci)}, proof_N_sc.GammaM_sc, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_sc.Value(Pointload.kN).ToString(ci)}, proof_N_sc.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_N_sc.ToString(ci)}, proof_N_sc.Beta_N_sc, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.N_p != null) // [N_p]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_p - Betonversagen - Herausziehen");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_N_p = maxProofs.N_p;");

                        // The pull-out check asserts NRk_p and NRd_p with the partial factor
                        // GammaM_cp and its Beta_N_p.
                        ITensionAnchorProofEOTA proof = maxProofs.N_p;
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_p.Value(Pointload.kN).ToString(ci)}, proof_N_p.NRk_p[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_cp.ToString(ci)}, proof_N_p.GammaM_cp, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_p.Value(Pointload.kN).ToString(ci)}, proof_N_p.NRd_p[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_N_p.ToString(ci)}, proof_N_p.Beta_N_p, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.N_c != null) // [N_c]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_c - Kegelförmiger Betonausbruch");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_N_c = maxProofs.N_c;");

                        // The cone check asserts the base resistance, the four Psi factors, the
                        // characteristic and design resistances, GammaM_c and Beta_N_c. Forces are
                        // in kN.
                        ITensionAnchorProofEOTA proof = maxProofs.N_c;
                        sb.AppendLine($"Assert.AreEqual({proof.N0Rk_c.Value(Pointload.kN).ToString(ci)}, proof_N_c.N0Rk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_cN.ToString(ci)}, proof_N_c.Psi_ch_cN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_eN.ToString(ci)}, proof_N_c.Psi_ch_eN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_sN.ToString(ci)}, proof_N_c.Psi_ch_sN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_reN.ToString(ci)}, proof_N_c.Psi_reN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_c.Value(Pointload.kN).ToString(ci)}, proof_N_c.NRk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_c.ToString(ci)}, proof_N_c.GammaM_c, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_c.Value(Pointload.kN).ToString(ci)}, proof_N_c.NRd_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_N_c.ToString(ci)}, proof_N_c.Beta_N_c, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.N_sp != null) // [N_sp]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_sp - Betonversagen - Spalten des Betons");
                        sb.AppendLine("{");
                        // For splitting, the asserted values come from the nested Nsp object
                        // rather than from N_sp itself, and the test-side variable points at the
                        // same nested object.
                        sb.AppendLine("var proof_N_sp = maxProofs.N_sp.Nsp;");

                        INspEOTA proof = maxProofs.N_sp.Nsp;
                        sb.AppendLine($"Assert.AreEqual({proof.N0Rk.Value(Pointload.kN).ToString(ci)}, proof_N_sp.N0Rk[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_sN.ToString(ci)}, proof_N_sp.Psi_ch_sN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_eN.ToString(ci)}, proof_N_sp.Psi_ch_eN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_cN.ToString(ci)}, proof_N_sp.Psi_ch_cN, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_h_sp.ToString(ci)}, proof_N_sp.Psi_h_sp, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_re.ToString(ci)}, proof_N_sp.Psi_re, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_sp.Value(Pointload.kN).ToString(ci)}, proof_N_sp.NRk_sp[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_c.ToString(ci)}, proof_N_sp.GammaM_c, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_sp.Value(Pointload.kN).ToString(ci)}, proof_N_sp.NRd_sp[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta.ToString(ci)}, proof_N_sp.Beta, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.N_cb != null) // [N_cb]
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_cb - Betonversagen - lokaler Betonausbruch");
                        sb.AppendLine("{");
                        // The local-failure check also reads a nested object, Ncb, on both the
                        // generator and test sides.
                        sb.AppendLine("var proof_N_cb = maxProofs.N_cb.Ncb;");

                        INcbEOTA proof = maxProofs.N_cb.Ncb;

                        // ValueSI is tested for NaN before the c1 block is written. A NaN base
                        // resistance skips every c1 assert, so this block never writes a NaN value
                        // into the generated source.
                        if (!double.IsNaN(proof.N0Rk_cb_c1.ValueSI))
                        {
                            sb.AppendLine("//Ankerschiene parallel zum Rand");
                            sb.AppendLine($"Assert.AreEqual({proof.N0Rk_cb_c1.Value(Pointload.kN).ToString(ci)}, proof_N_cb.N0Rk_cb_c1[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_c_Nb_c1.ToString(ci)}, proof_N_cb.Psi_ch_c_Nb_c1, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_s_Nb_c1.ToString(ci)}, proof_N_cb.Psi_ch_s_Nb_c1, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_h_Nb_c1.ToString(ci)}, proof_N_cb.Psi_ch_h_Nb_c1, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Ah.Value(Surface.mm2).ToString(ci)}, proof_N_cb.Ah[Surface.mm2], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c1.Value(Linear.mm).ToString(ci)}, proof_N_cb.c1[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c21.Value(Linear.mm).ToString(ci)}, proof_N_cb.c21[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c22.Value(Linear.mm).ToString(ci)}, proof_N_cb.c22[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.f.Value(Linear.mm).ToString(ci)}, proof_N_cb.f[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.fck.Value(Distributedload.N_mm2).ToString(ci)}, proof_N_cb.fck[Distributedload.N_mm2], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Gamma_Mc.ToString(ci)}, proof_N_cb.Gamma_Mc, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.h.Value(Linear.mm).ToString(ci)}, proof_N_cb.h[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.hef.Value(Linear.mm).ToString(ci)}, proof_N_cb.hef[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.k5.ToString(ci)}, proof_N_cb.k5, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Na_Ed.Value(Pointload.kN).ToString(ci)}, proof_N_cb.Na_Ed[Pointload.kN], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.NRk_cb_c1.Value(Pointload.kN).ToString(ci)}, proof_N_cb.NRk_cb_c1[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.NRd_cb_c1.Value(Pointload.kN).ToString(ci)}, proof_N_cb.NRd_cb_c1[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.Beta_c1.ToString(ci)}, proof_N_cb.Beta_c1, 0.0001); ");
                        }

                        // The c2 block is tested independently of c1, so both, one or neither
                        // block can appear, depending on which base resistance is a number. Shared
                        // values such as Ah, f, fck, h, hef, k5 and Na_Ed are asserted again in
                        // each block that is written.
                        if (!double.IsNaN(proof.N0Rk_cb_c2.ValueSI))
                        {
                            sb.AppendLine("//Ankerschiene senkrecht zum Rand");
                            sb.AppendLine($"Assert.AreEqual({proof.N0Rk_cb_c2.Value(Pointload.kN).ToString(ci)}, proof_N_cb.N0Rk_cb_c2[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_c_Nb_c2.ToString(ci)}, proof_N_cb.Psi_ch_c_Nb_c2, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_s_Nb_c2.ToString(ci)}, proof_N_cb.Psi_ch_s_Nb_c2, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_h_Nb_c2.ToString(ci)}, proof_N_cb.Psi_ch_h_Nb_c2, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Ah.Value(Surface.mm2).ToString(ci)}, proof_N_cb.Ah[Surface.mm2], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c2.Value(Linear.mm).ToString(ci)}, proof_N_cb.c2[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c11.Value(Linear.mm).ToString(ci)}, proof_N_cb.c11[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.c12.Value(Linear.mm).ToString(ci)}, proof_N_cb.c12[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.f.Value(Linear.mm).ToString(ci)}, proof_N_cb.f[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.fck.Value(Distributedload.N_mm2).ToString(ci)}, proof_N_cb.fck[Distributedload.N_mm2], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Gamma_Mc.ToString(ci)}, proof_N_cb.Gamma_Mc, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.h.Value(Linear.mm).ToString(ci)}, proof_N_cb.h[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.hef.Value(Linear.mm).ToString(ci)}, proof_N_cb.hef[Linear.mm], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.k5.ToString(ci)}, proof_N_cb.k5, 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.Na_Ed.Value(Pointload.kN).ToString(ci)}, proof_N_cb.Na_Ed[Pointload.kN], 0.0001);");
                            sb.AppendLine($"Assert.AreEqual({proof.NRk_cb_c2.Value(Pointload.kN).ToString(ci)}, proof_N_cb.NRk_cb_c2[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.NRd_cb_c2.Value(Pointload.kN).ToString(ci)}, proof_N_cb.NRd_cb_c2[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.Beta_c2.ToString(ci)}, proof_N_cb.Beta_c2, 0.0001); ");
                        }

                        // The overall Beta and IsSuccessful are asserted whether or not the c1 and
                        // c2 blocks were written.
                        sb.AppendLine($"Assert.AreEqual({proof.Beta.ToString(ci)}, proof_N_cb.Beta, 0.0001); ");

                        // bool.ToString yields True or False. Lowering it gives the C# literals
                        // true and false, so the emitted Assert.AreEqual compiles against a bool.
                        sb.AppendLine($"Assert.AreEqual({proof.IsSuccessful.ToString().ToLower()}, proof_N_cb.IsSuccessful); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }
                    
                    // Closes the tension region only when the N_sa block opened it. This keeps
                    // #region and #endregion balanced when N_sa is missing.
                    if (maxProofs.N_sa != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#endregion");
                    }

                    // The shear region follows the same pairing as tension. It is opened only when
                    // V_sa exists and is closed under the same test after the reinforcement
                    // blocks. V_sc, V_cp, V_c, V_c_90 and the reinforcement groups sit inside it
                    // only in that case.
                    if (maxProofs.V_sa != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region Nachweis Querbeanspruchung");
                        sb.AppendLine("");

                        // [V_sa]
                        sb.AppendLine("#region V_sa - Stahlversagen - Anker");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_V_sa = maxProofs.V_sa;");

                        // V_sa uses the IShearAnchorProofEOTA_Vsa type, which also exposes tension
                        // resistances and red_VRd_sa. These are asserted next to the shear steel
                        // values.
                        IShearAnchorProofEOTA_Vsa proof = maxProofs.V_sa;
                        sb.AppendLine($"Assert.AreEqual({proof.VRk_sa.Value(Pointload.kN).ToString(ci)}, proof_V_sa.VRk_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_sa.ToString(ci)}, proof_V_sa.GammaM_sa, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_sa.Value(Pointload.kN).ToString(ci)}, proof_V_sa.VRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_sa.ToString(ci)}, proof_V_sa.Beta_V_sa, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_sa.Value(Pointload.kN).ToString(ci)}, proof_V_sa.NRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_sc.Value(Pointload.kN).ToString(ci)}, proof_V_sa.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_sa.Value(Pointload.kN).ToString(ci)}, proof_V_sa.VRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_sc.Value(Pointload.kN).ToString(ci)}, proof_V_sa.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.red_VRd_sa.Value(Pointload.kN).ToString(ci)}, proof_V_sa.red_VRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.V_sc != null)
                    {
                        // [V_sc]
                        sb.AppendLine("");
                        sb.AppendLine("#region V_sc - Stahlversagen - Verbindung Anker/Schiene");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_V_sc = maxProofs.V_sc;");

                        // The connection shear check asserts the design resistance, two partial
                        // ratios and the reduced resistance, with Beta_V_sc last.
                        IShearAnchorProofEOTA proof = maxProofs.V_sc;
                        sb.AppendLine($"Assert.AreEqual({proof.VRk_sc.Value(Pointload.kN).ToString(ci)}, proof_V_sc.VRk_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_sc.ToString(ci)}, proof_V_sc.GammaM_sc, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_sc.Value(Pointload.kN).ToString(ci)}, proof_V_sc.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_sc_1.ToString(ci)}, proof_V_sc.Beta_V_sc_1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.red_VRd_sc.Value(Pointload.kN).ToString(ci)}, proof_V_sc.red_VRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_sc_2.ToString(ci)}, proof_V_sc.Beta_V_sc_2, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_sc.ToString(ci)}, proof_V_sc.Beta_V_sc, 0.0001); ");
                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.V_cp != null)
                    {
                        // [V_cp]
                        sb.AppendLine("");
                        sb.AppendLine("#region V_cp - Rückwärtiger Betonausbruch");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_V_cp = maxProofs.V_cp;");

                        // The rear-side concrete check asserts the factor K8 and the tension
                        // resistance NRk_c that it is based on, then the VRk_cp, VRd_cp and
                        // Beta_V_cp chain.
                        IShearAnchorProofEOTA proof = maxProofs.V_cp;
                        sb.AppendLine($"Assert.AreEqual({proof.K8.ToString(ci)}, proof_V_cp.K8, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_c.Value(Pointload.kN).ToString(ci)}, proof_V_cp.NRk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.VRk_cp.Value(Pointload.kN).ToString(ci)}, proof_V_cp.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_cp.ToString(ci)}, proof_V_cp.GammaM_cp, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_cp.Value(Pointload.kN).ToString(ci)}, proof_V_cp.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_cp.ToString(ci)}, proof_V_cp.Beta_V_cp, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.V_c != null)
                    {
                        // [V_c]
                        sb.AppendLine("");
                        sb.AppendLine("#region V_c - Betonkantenbruch");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_V_c = maxProofs.V_c;");

                        // The edge check asserts k12, the base resistance V0Rk_c, five Psi
                        // factors, and the characteristic and design resistances, with the partial
                        // factor and Beta_V_c.
                        IShearAnchorProofEOTA proof = maxProofs.V_c;
                        sb.AppendLine($"Assert.AreEqual({proof.k12.ToString(ci)}, proof_V_c.k12, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.V0Rk_c.Value(Pointload.kN).ToString(ci)}, proof_V_c.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_cV.ToString(ci)}, proof_V_c.Psi_ch_cV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_hV.ToString(ci)}, proof_V_c.Psi_ch_hV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_sV.ToString(ci)}, proof_V_c.Psi_ch_sV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_90V.ToString(ci)}, proof_V_c.Psi_ch_90V, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_reV.ToString(ci)}, proof_V_c.Psi_reV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRk_c.Value(Pointload.kN).ToString(ci)}, proof_V_c.VRk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_c.ToString(ci)}, proof_V_c.GammaM_c, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_c.Value(Pointload.kN).ToString(ci)}, proof_V_c.VRd_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_c.ToString(ci)}, proof_V_c.Beta_V_c, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    if (maxProofs.V_c_90 != null)
                    {
                        // [V_c90]
                        sb.AppendLine("");
                        sb.AppendLine("#region V_c90 - Betonkantenbruch parallel zum Rand");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_V_c_90 = maxProofs.V_c_90;");

                        // The V_c_90 check asserts exactly the same property set as V_c, with the
                        // values taken from the V_c_90 entry.
                        IShearAnchorProofEOTA proof = maxProofs.V_c_90;
                        sb.AppendLine($"Assert.AreEqual({proof.k12.ToString(ci)}, proof_V_c_90.k12, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.V0Rk_c.Value(Pointload.kN).ToString(ci)}, proof_V_c_90.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_cV.ToString(ci)}, proof_V_c_90.Psi_ch_cV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_hV.ToString(ci)}, proof_V_c_90.Psi_ch_hV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_sV.ToString(ci)}, proof_V_c_90.Psi_ch_sV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_ch_90V.ToString(ci)}, proof_V_c_90.Psi_ch_90V, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.Psi_reV.ToString(ci)}, proof_V_c_90.Psi_reV, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRk_c.Value(Pointload.kN).ToString(ci)}, proof_V_c_90.VRk_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaM_c.ToString(ci)}, proof_V_c_90.GammaM_c, 0.0001);");
                        sb.AppendLine($"Assert.AreEqual({proof.VRd_c.Value(Pointload.kN).ToString(ci)}, proof_V_c_90.VRd_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_V_c.ToString(ci)}, proof_V_c_90.Beta_V_c, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    // The runtime type of the reinforcement object decides which property set is
                    // written. The two type tests are separate ifs, not else-if, so an object
                    // matching both would produce two regions.
                    if (maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region A - Querbeanspruchung (mit Bewehrung)");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_A = maxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCENEOTA;");

                        ISupplementaryReinforcementCENEOTA proof = maxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCENEOTA;
                        // Each assert is split over two literals joined with +, which still emits
                        // one line per value. Lengths are in mm, areas in mm², strengths in MPa
                        // and forces in kN.
                        sb.AppendLine($"Assert.AreEqual({proof.ds.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.ds[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.dsL.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.dsL[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.As.Value(Surface.mm2).ToString(ci)},  " +
                                          $"proof_A.As[Surface.mm2], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.As_edge.Value(Surface.mm2).ToString(ci)},  " +
                                          $"proof_A.As_edge[Surface.mm2], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.fyk.Value(Distributedload.MPa).ToString(ci)},  " +
                                          $"proof_A.fyk[Distributedload.MPa], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.GammaMs_re.ToString(ci)},  " +
                                          $"proof_A.GammaMs_re, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.cc.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.cc[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.es.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.es[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.d.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.d[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.z.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.z[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.aMax.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.aMax[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.eMax.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.eMax[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.s_re.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.s_re[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.neff.ToString(ci)},  " +
                                          $"proof_A.neff, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NhEd_re.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.NhEd_re[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_a.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.NRd_a[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NRk_re.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.NRk_re[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NRd_re.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.NRd_re[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Sum_li.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.Sum_li[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.maxVEd.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.maxVEd[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.alpha1.ToString(ci)},  " +
                                        $"proof_A.alpha1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.alpha2.ToString(ci)},  " +
                                        $"proof_A.alpha2, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.BetaA.ToString(ci)}, " +
                                          $"proof_A.BetaA, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.BetaN_BetaA.ToString(ci)}, " +
                                          $"proof_A.BetaN_BetaA, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta.ToString(ci)}, " +
                                          $"proof_A.Beta, 0.0001); ");
                        sb.AppendLine("");

                        // The lap-splice values live on the nested LapSplice object. They are
                        // asserted after the main reinforcement values, inside the same braces.
                        sb.AppendLine("//Verankerung außerhalb des Ausbruchkörpers - Übergreifungsstoß");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.alpha1.ToString(ci)}, proof_A.LapSplice.alpha1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.alpha2.ToString(ci)}, proof_A.LapSplice.alpha2, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.alpha6.ToString(ci)}, proof_A.LapSplice.alpha6, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.l0.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.l0[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.l0_min.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.l0_min[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.lb_rqd.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.lb_rqd[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.SigmaSd.Value(Distributedload.MPa).ToString(ci)}, proof_A.LapSplice.SigmaSd[Distributedload.MPa], 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }
                    
                    if (maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region A - Querbeanspruchung (mit Bewehrung)");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_A = maxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;");

                        // This variant asserts its own property set and its own LapSplice fields.
                        // The same proof_A name is reused, which compiles because each variant
                        // sits in its own braces.
                        ISupplementaryReinforcementEOTAAUS proof = maxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
                        sb.AppendLine($"Assert.AreEqual({proof.ds.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.ds[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.a.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.a[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.s_re.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.s_re[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.dx.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.dx[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.k1.ToString(ci)},  " +
                                          $"proof_A.k1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.k2.ToString(ci)},  " +
                                          $"proof_A.k2, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.k3.ToString(ci)},  " +
                                          $"proof_A.k3, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.n_re.ToString(ci)},  " +
                                          $"proof_A.n_re, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Lsyt.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.Lsyt[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.NaEd.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.NaEd[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Nre.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.Nre[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Phi_re.ToString(ci)},  " +
                                          $"proof_A.Phi_re, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Phi_re_Sum_Nstj.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.Phi_re_Sum_Nstj[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Sum_Lst.Value(Linear.mm).ToString(ci)},  " +
                                          $"proof_A.Sum_Lst[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Sum_Nstj.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.Sum_Nstj[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.VaEd.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.VaEd[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.VaEd_x.Value(Pointload.kN).ToString(ci)},  " +
                                          $"proof_A.VaEd_x[Pointload.kN], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta_re.ToString(ci)}, " +
                                          $"proof_A.Beta_re, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Beta.ToString(ci)}, " +
                                          $"proof_A.Beta, 0.0001); ");
                        sb.AppendLine("");

                        sb.AppendLine("//Verankerung außerhalb des Ausbruchkörpers - Übergreifungsstoß");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.k1.ToString(ci)}, proof_A.LapSplice.k1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.k2.ToString(ci)}, proof_A.LapSplice.k2, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.k3.ToString(ci)}, proof_A.LapSplice.k3, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.k7.ToString(ci)}, proof_A.LapSplice.k7, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.cd.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.cd[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.fsyk1db0058.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.fsyk1db0058[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.k705k1k3fsydb_Div_k2Sqrtfc.Value(Linear.mm).ToString(ci)}, "+
                                                        $"proof_A.LapSplice.k705k1k3fsydb_Div_k2Sqrtfc[Linear.mm], 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.LapSplice.Lsyt_lap.Value(Linear.mm).ToString(ci)}, proof_A.LapSplice.Lsyt_lap[Linear.mm], 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    // Closes the shear region under the same V_sa test that opened it.
                    if (maxProofs.V_sa != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#endregion");
                    }

                    sb.AppendLine("");
                    // The interaction region is opened for every anchor, even when neither
                    // interaction proof exists; in that case it stays empty.
                    sb.AppendLine("#region Interaktion");

                    if (maxProofs.Nsac_Vsac_Interaction != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_sa, N_sc, V_sa, V_sc - Interaktion");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_Nsac_Vsac = maxProofs.Nsac_Vsac_Interaction;");

                        // => [Nsac_Vsac_Interaction]
                        IAnchorProofEOTATensionShearInteraction proof = maxProofs.Nsac_Vsac_Interaction;

                        // The four steel design resistances are asserted first, because the branch
                        // below depends on how they compare.
                        sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.TensionAnchorProof.NRd_sa.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.TensionAnchorProof.NRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.TensionAnchorProof.NRd_sc.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.TensionAnchorProof.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.ShearAnchorProof.VRd_sa.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.ShearAnchorProof.VRd_sa[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.ShearAnchorProof.VRd_sc.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.ShearAnchorProof.VRd_sc[Pointload.kN], 0.0001); //[kN]");

                        // The branch compares SI values: the larger of the two shear resistances
                        // against the smaller of the two tension resistances. For example, VRd_sa
                        // 10 kN and VRd_sc 12 kN give 12; NRd_sa 15 kN and NRd_sc 14 kN give 14.
                        // Since 12 ≤ 14, only BetaNsac1_BetaVsac1 is asserted. With VRd_sc at 16
                        // kN, 16 > 14, and the reduced shear resistances and both case-2 ratios
                        // are asserted instead.
                        double vRdSaMax = Math.Max(proof.AnchorRail.ShearAnchorProof.VRd_sa.ValueSI, proof.AnchorRail.ShearAnchorProof.VRd_sc.ValueSI);
                        double nRdSaMin = Math.Min(proof.AnchorRail.TensionAnchorProof.NRd_sa.ValueSI, proof.AnchorRail.TensionAnchorProof.NRd_sc.ValueSI);

                        if (vRdSaMax <= nRdSaMin)
                        {
                            sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.BetaNsac1_BetaVsac1.ToString(ci)}, proof_Nsac_Vsac.AnchorRail.BetaNsac1_BetaVsac1, 0.0001); ");
                        }
                        else
                        {
                            sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.ShearAnchorProof.red_VRd_sa.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.ShearAnchorProof.red_VRd_sa[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.ShearAnchorProof.red_VRd_sc.Value(Pointload.kN).ToString(ci)}, proof_Nsac_Vsac.AnchorRail.ShearAnchorProof.red_VRd_sc[Pointload.kN], 0.0001); //[kN]");

                            sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.BetaNsac2_BetaVsac2.ToString(ci)}, proof_Nsac_Vsac.AnchorRail.BetaNsac2_BetaVsac2, 0.0001); ");
                            sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.BetaNsac2_BetaRedVsac2.ToString(ci)}, proof_Nsac_Vsac.AnchorRail.BetaNsac2_BetaRedVsac2, 0.0001); ");
                        }

                        // The combined BetaNsac_BetaVsac_Beta_x is asserted on both branches.
                        sb.AppendLine($"Assert.AreEqual({proof.AnchorRail.BetaNsac_BetaVsac_Beta_x.ToString(ci)}, proof_Nsac_Vsac.AnchorRail.BetaNsac_BetaVsac_Beta_x, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    // For the concrete interaction, NRd_c, NRd_p, VRd_c and VRd_cp are always
                    // asserted. The splitting and edge-parallel terms are asserted only when their
                    // sub-proofs exist in the generator's object.
                    if (maxProofs.Nc_p_sp_Vc_cp_Interaction != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("#region N_c, N_p, N_sp, V_c, V_cp - Interaktion");
                        sb.AppendLine("{");
                        sb.AppendLine("var proof_Nc_p_sp_Vc_cp = maxProofs.Nc_p_sp_Vc_cp_Interaction;");

                        IAnchorProofEOTATensionShearInteraction proof = maxProofs.Nc_p_sp_Vc_cp_Interaction;

                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.TensionAnchorProof.NRd_c.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.TensionAnchorProof.NRd_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.TensionAnchorProof.NRd_p.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.TensionAnchorProof.NRd_p[Pointload.kN], 0.0001); //[kN]");
                        // Nsp can be null. In that case the NRd_sp line is left out instead of
                        // reading through a null reference.
                        if (proof.Concrete.TensionAnchorProof.Nsp != null)
                            sb.AppendLine($"Assert.AreEqual({proof.Concrete.TensionAnchorProof.Nsp.NRd_sp.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.TensionAnchorProof.Nsp.NRd_sp[Pointload.kN], 0.0001); //[kN]");

                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.ShearAnchorProof.VRd_c.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.ShearAnchorProof.VRd_c[Pointload.kN], 0.0001); //[kN]");
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.ShearAnchorProof.VRd_cp.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.ShearAnchorProof.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                        if (proof.Concrete.ShearParallelToEdgeAnchorProof != null)
                            sb.AppendLine($"Assert.AreEqual({proof.Concrete.ShearParallelToEdgeAnchorProof.VRd_c.Value(Pointload.kN).ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.ShearParallelToEdgeAnchorProof.VRd_c[Pointload.kN], 0.0001); //[kN]");

                        // For each of c11, c21 and c22, the _Exp_15 term and the final term are
                        // always asserted. The _Exp_1 term is handled separately because it can be
                        // NaN.
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c11_HAL_Exp_15.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c11_HAL_Exp_15, 0.0001); ");
                        // A NaN cannot be written as a numeric literal, so the NaN case emits an
                        // IsNaN check on the test's value instead of an equality with a tolerance.
                        if (double.IsNaN(proof.Concrete.Beta_comp_c11_HAL_Exp_1))
                            sb.AppendLine($"Assert.IsTrue(double.IsNaN(proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c11_HAL_Exp_1));");
                        else
                            sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c11_HAL_Exp_1.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c11_HAL_Exp_1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c11_HAL.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c11_HAL, 0.0001); ");

                        // The c21 and c22 groups repeat the c11 pattern: an unconditional _Exp_15
                        // assert, a NaN-aware _Exp_1 assert and an unconditional final assert.
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c21_HAL_Exp_15.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c21_HAL_Exp_15, 0.0001); ");
                        if (double.IsNaN(proof.Concrete.Beta_comp_c21_HAL_Exp_1))
                            sb.AppendLine($"Assert.IsTrue(double.IsNaN(proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c21_HAL_Exp_1));");
                        else
                            sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c21_HAL_Exp_1.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c21_HAL_Exp_1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c21_HAL.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c21_HAL, 0.0001); ");

                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c22_HAL_Exp_15.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c22_HAL_Exp_15, 0.0001); ");
                        if (double.IsNaN(proof.Concrete.Beta_comp_c22_HAL_Exp_1))
                            sb.AppendLine($"Assert.IsTrue(double.IsNaN(proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c22_HAL_Exp_1));");
                        else
                            sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c22_HAL_Exp_1.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c22_HAL_Exp_1, 0.0001); ");
                        sb.AppendLine($"Assert.AreEqual({proof.Concrete.Beta_comp_c22_HAL.ToString(ci)}, proof_Nc_p_sp_Vc_cp.Concrete.Beta_comp_c22_HAL, 0.0001); ");

                        sb.AppendLine("}");
                        sb.AppendLine("#endregion");
                    }

                    // Closes the interaction region and then the per-anchor region opened at the
                    // top of the loop body. Together with the conditional closings above, each
                    // anchor leaves the output balanced.
                    sb.AppendLine("");
                    sb.AppendLine("#endregion");
                    sb.AppendLine("");

                    sb.AppendLine("#endregion");
                }
            }

            // Closes the Anchors region on both the rail and no-rail paths.
            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }
       

        protected override void SupplementaryReinforcement()
        {
        }

        /// <summary>
        /// Emits the bolt-proof asserts. It writes header comments naming the selected bolt, then
        /// either a null check or the governing bolt proof's tension, shear and interaction values.
        /// It finishes with a lookup of the governing load for each of the three checks.
        /// </summary>
        protected override void BoltsProof()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Bolts");
            sb.AppendLine("//Schraubennachweis");

            // getAs reads the total through its IBoltProofTotalEOTA view, and the emitted test
            // line makes the same call.
            IBoltProofTotalEOTA proof = calculation.BoltProofTotal.getAs<IBoltProofTotalEOTA>();

            sb.AppendLine($"IBoltProofTotalEOTA boltProofTotal = calculation.BoltProofTotal.getAs<IBoltProofTotalEOTA>();");
            sb.AppendLine($"");
            sb.AppendLine($"//[{calculation.SelectedBolt.Name}]");
            sb.AppendLine($"//[{calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm):0.0##} mm - Schraubendurchmesser]");

            // When no bolt proof was selected, the test only checks that SelectedBoltProof is
            // null. None of the detail asserts or index lookups are written.
            if (proof.SelectedBoltProof == null)
            {
                sb.AppendLine($"");
                sb.AppendLine($"Assert.IsNull(boltProofTotal.SelectedBoltProof);");
            }
            else
            {
                sb.AppendLine($"");
                // The index is shown 1-based: a SelectedBoltProofIndex of 0 prints Index von
                // Links=1. The x distance uses the format 0.0##, so 150 mm prints as 150.0.
                sb.AppendLine($"//maßgebender Nachweis: Index von Links={proof.SelectedBoltProofIndex + 1}, Abstand von Links = {proof.SelectedBoltProof.x.Value(Linear.mm):0.0##} mm");
                sb.AppendLine($"");

                IBoltProofEOTA boltProof = proof.SelectedBoltProof;

                sb.AppendLine($"IBoltProofEOTA boltProof = boltProofTotal.SelectedBoltProof;");
                sb.AppendLine($"");
                sb.AppendLine($"//Nachweis auf Zug");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Nd.Value(Pointload.kN).ToString(ci) + ", boltProof.Nd[Pointload.kN], 0.0001); //[kN]");
                // Bolt resistances and partial factors are read through
                // ValuesAs<IBoltValuesEOTA>(), and the emitted test reads them through the same
                // call.
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().NRkss.Value(Pointload.kN).ToString(ci) + ", boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().NRkss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaNMss.ToString(ci) + ", boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaNMss, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.BetaNd_s.ToString(ci) + ", boltProof.BetaNd_s, 0.0001);");
                sb.AppendLine($"");
                sb.AppendLine($"//Nachweis auf Querzug");
                // Shear is asserted in both components, Vd_y and Vd_x, before the shear resistance
                // VRkss, its factor and BetaVd_s.
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Vd_y.Value(Pointload.kN).ToString(ci) + ", boltProof.Vd_y[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Vd_x.Value(Pointload.kN).ToString(ci) + ", boltProof.Vd_x[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss.Value(Pointload.kN).ToString(ci) + ", boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss.ToString(ci) + ", boltProof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss, 0.0001); ");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.BetaVd_s.ToString(ci) + ", boltProof.BetaVd_s, 0.0001);");
                sb.AppendLine($"");
                sb.AppendLine($"//Interaktion");
                sb.AppendLine($"Assert.AreEqual(" + boltProof.Sqrt_BetaNds2_BetaVds2.ToString(ci) + ", boltProof.Sqrt_BetaNds2_BetaVds2, 0.0001);");
                sb.AppendLine($"");
                sb.AppendLine($"//[maßgebende Nachweise]");
                sb.AppendLine($"");
                sb.AppendLine($"//max. Nachweis auf Zug");

                // Each governing lookup takes three steps: compute the load index for this bolt,
                // emit a literal comparison of it, then fetch that load's bolt proof and assert
                // its Beta. The generated lines replay these steps, in the same order, against the
                // test's boltProofTotal.
                int index = proof.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);
                // index is assigned here, not declared. The generated test compiles only where an
                // int index is already in scope, such as the one the channel-lip section declares.
                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                // boltProof is replaced by the proof for the governing load, and the next lookup
                // passes boltProof.Bolt from this replaced object. The emitted test makes the same
                // reassignment, so the generator and the test point at matching objects step by
                // step.
                boltProof = proof.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);
                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaNd_s}, boltProof.BetaNd_s, 0.0001);");


                sb.AppendLine($"");
                sb.AppendLine($"//max. Nachweis auf Querzug");

                // The shear lookup starts from the boltProof that the tension step left behind, in
                // both the generator and the test.
                index = proof.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);
                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                boltProof = proof.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);
                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({boltProof.BetaVd_s}, boltProof.BetaVd_s, 0.0001);");


                sb.AppendLine($"");
                sb.AppendLine($"//max. Nachweis auf Interaktion");

                // The interaction lookup chains on in the same way, and its Beta is
                // Sqrt_BetaNds2_BetaVds2 at the governing load.
                index = proof.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);
                sb.AppendLine($"index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({index}, index);");

                boltProof = proof.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);
                sb.AppendLine($"boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine($"Assert.AreEqual({boltProof.Sqrt_BetaNds2_BetaVds2}, boltProof.Sqrt_BetaNds2_BetaVds2, 0.0001);");
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Emits setup code that reproduces the concrete and reinforcement input. The concrete name
        /// is written as a string literal. The cracked state, edge reinforcement and edge failure
        /// types are written as enum member names. Then come the reinforcement type, the diameter
        /// in mm, the yield strength in MN/m², the partial factor, and the fixture thickness in mm.
        /// </summary>
        protected override void Material()
        {
            sb.AppendLine("//---- Material");
            sb.AppendLine("//Beton");
            // The name is placed between escaped quotes, so the test assigns it as a C# string
            // literal.
            sb.AppendLine($"position.Material.Concrete = \"{position.Material.Concrete}\";");
            sb.AppendLine("//Eigenschaft, ob der Beton gerissen ist oder nicht");
            sb.AppendLine($"position.Material.CrackedConcrete = ECrackedConcreteType.{position.Material.CrackedConcrete};");
            sb.AppendLine("//Art der Randbewehrung");
            sb.AppendLine($"position.Material.EdgeReinforcement = EEdgeReinforcementType.{position.Material.EdgeReinforcement};");
            sb.AppendLine("//Art des Betonversagens am Rand");
            sb.AppendLine($"position.Material.ConcreteEdgeFailureType = EConcreteEdgeFailureType.{position.Material.ConcreteEdgeFailureType};");
            // ConcreteEdgeFailureType and ConcreteAllEdgeFailureType share the
            // EConcreteEdgeFailureType enum but are written independently.
            sb.AppendLine($"position.Material.ConcreteAllEdgeFailureType = EConcreteEdgeFailureType.{position.Material.ConcreteAllEdgeFailureType};");

            sb.AppendLine("//Art der Bewehrung");
            sb.AppendLine($"position.Reinforcement.Type = EReinforcementType.{position.Reinforcement.Type};");
            sb.AppendLine("//Durchmesser der Bewehrung");
            sb.AppendLine($"position.Reinforcement.Diameter[Linear.mm] = {position.Reinforcement.Diameter[Linear.mm]};");
            sb.AppendLine("//Streckgrenze der Bewehrung");
            // The yield strength is read and emitted in the same unit, MN/m², so the test sets the
            // same quantity.
            sb.AppendLine($"position.Reinforcement.Fyk[Distributedload.MN_m2] = {position.Reinforcement.Fyk[Distributedload.MN_m2]};");
            sb.AppendLine("//Teilsicherheitsbeiwert");
            sb.AppendLine($"position.Reinforcement.GammaMs = {position.Reinforcement.GammaMs};");
            sb.AppendLine("//Dicke des Anbauteils");
            sb.AppendLine($"position.Reinforcement.TFix[Linear.mm] = {position.Reinforcement.TFix[Linear.mm]};");
            // The trailing blank line separates this setup block from whatever is appended next.
            sb.AppendLine();
        }
        #endregion
    }
}
