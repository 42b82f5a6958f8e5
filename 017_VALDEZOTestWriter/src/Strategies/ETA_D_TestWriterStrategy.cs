/*
 * Builds the source text of a C# regression test from a finished ETA_D calculation and appends
 * every line to the shared builder sb. CreateText drives the work. The input sections turn the
 * current position into assignment statements, then a single calculation.Start() call is written,
 * then the result sections read the calculation's proofs and write Assert lines. In each Assert
 * the expected literal is the writer-side value and the actual side reads the same member again in
 * the generated code. Writer-side cursors and generated variables are moved in the same steps, so
 * each Assert compares matching objects. All generated statements share one block, so
 * ChannelLipsProofs must declare index before BoltsProof assigns it, and AnchorProofs must declare
 * the variables that AnchorMaxProofs only assigns.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.TestWriter.Strategies
{
    /// <summary>
    /// Specialises TestWriterStrategyBase for the ETA_D proofs and reads the inherited members sb,
    /// position, calculation and ci throughout. Nine section writers are protected virtual, so a
    /// subclass can replace one section. Geometry, Rail, Bolt, RailProof and AnchorMaxProofs are
    /// private. A replacement section must still write any generated names that later sections rely
    /// on, such as the index declared by ChannelLipsProofs.
    /// </summary>
    class ETA_D_TestWriterStrategy : TestWriterStrategyBase
    {
        /// <summary>
        /// CreateText passes this text to Header before anything else. The field is protected and
        /// not readonly, so a subclass can assign another title before CreateText runs.
        /// </summary>
        protected string headerText = "ETA_D_Test";

        /// <summary>
        /// Adds no state of its own: the application service goes straight to the base constructor,
        /// and every value this class reads comes through inherited members.
        /// </summary>
        public ETA_D_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
        }

        /// <summary>
        /// Writes the whole test in a fixed order: header, the input region from Geometry through
        /// Brackets, the Start call, then the result region with rail proofs before bolt proofs.
        /// The order carries weight. The generated code must set every input before
        /// calculation.Start() and read results only after it. BoltsProof also assigns a generated
        /// variable index that only the channel lips part of RailProof declares.
        /// </summary>
        protected override void CreateText()
        {
            // Header runs before anything else is appended, so whatever it writes opens the
            // generated output and precedes the input region.
            Header(headerText);

            // The region markers only group lines for a reader of the generated file. They add no
            // scope, so declarations inside different regions still share one block and must not
            // repeat a name.
            sb.AppendLine("#region Eingabe");
            // The six input writers each append a block of assignments on the generated position
            // object, and the order of these calls is the order in which the generated code sets
            // the inputs.
            Geometry();
            Material();
            Rail();
            Bolt();
            Loads();
            Brackets();

            sb.AppendLine("#endregion");

            sb.AppendLine("//------------------------------------------------------------------------------------");
            sb.AppendLine("//Berechnung durchführen");
            // Start is written exactly once, between the input and result regions. Every Assert
            // after it reads proofs that exist only once the calculation has run, and every
            // assignment before it must be in place when it does.
            sb.AppendLine("calculation.Start();");

            sb.AppendLine("#region Ergebnisse");

            // RailProof writes the rail, lips, bending, fire, fatigue, anchor and reinforcement
            // sections. It must stay ahead of BoltsProof because its channel lips section writes
            // the declaration int index, which the bolt section's generated code only assigns to.
            RailProof();

            BoltsProof();

            sb.AppendLine("");

            sb.AppendLine("#endregion");
            // None of the sections in this class writes a brace, so this single closing brace ends
            // the block that holds every generated statement. It has to match an opening brace
            // written before the input region, for example by Header.
            sb.AppendLine("}");
        }

        /// <summary>
        /// Writes the geometry inputs as assignments on the generated position.Geometry. Lengths
        /// are read in Linear.mm and written back under the same unit indexer, so the number
        /// crosses over unchanged. Each edge flag is followed by its distance, so the generated
        /// code sets both even when a flag is off.
        /// </summary>
        private void Geometry()
        {
            sb.AppendLine("//---- Geometrie");
            sb.AppendLine("//Bauteildicke");
            // string.Format pastes the double's text straight into the assignment. For example, a
            // thickness of 200 becomes "position.Geometry.ComponentThickness[Linear.mm] = 200;".
            sb.AppendLine(string.Format("position.Geometry.ComponentThickness[Linear.mm] = {0};", position.Geometry.ComponentThickness[Linear.mm]));
            sb.AppendLine("//Randabstand Lastrichtung");
            // bool.ToString gives "True" or "False", which are not C# literals. Lowering gives
            // "true" or "false", so an EdgeC11 of true becomes "position.Geometry.EdgeC11 =
            // true;".
            sb.AppendLine(string.Format("position.Geometry.EdgeC11 = {0};", position.Geometry.EdgeC11.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Geometry.c11[Linear.mm] = {0};", position.Geometry.c11[Linear.mm]));
            sb.AppendLine("//Randabstand lastabgewande Seite");
            sb.AppendLine(string.Format("position.Geometry.EdgeC12 = {0};", position.Geometry.EdgeC12.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Geometry.c12[Linear.mm] = {0};", position.Geometry.c12[Linear.mm]));
            sb.AppendLine("//Randabstand senkrecht zur Lastrichtung");
            sb.AppendLine(string.Format("position.Geometry.EdgeE1 = {0};", position.Geometry.EdgeE1.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Geometry.e1[Linear.mm] = {0};", position.Geometry.e1[Linear.mm]));
            sb.AppendLine("//Randabstand senkrecht zur lastabgewande Seite");
            sb.AppendLine(string.Format("position.Geometry.EdgeE2 = {0};", position.Geometry.EdgeE2.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Geometry.e2[Linear.mm] = {0};", position.Geometry.e2[Linear.mm]));
            sb.AppendLine("//Betondeckung");
            sb.AppendLine(string.Format("position.Geometry.ConcreteCoverBack[Linear.mm] = {0};", position.Geometry.ConcreteCoverBack[Linear.mm]));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the material and reinforcement inputs. Enum values are pasted after their type
        /// name, so a value whose name is X becomes "ECrackedConcreteType.X;". The generated line
        /// therefore compiles only while the value's ToString is a single member name. The method
        /// is virtual so that a subclass can write other material fields.
        /// </summary>
        protected virtual void Material()
        {
            sb.AppendLine("//---- Material");
            sb.AppendLine("//Beton");
            // The concrete is a string, so it is wrapped in quotes to become a string literal in
            // the generated assignment.
            sb.AppendLine(string.Format("position.Material.Concrete = \"{0}\";", position.Material.Concrete));
            sb.AppendLine("//Eigenschaft, ob der Beton gerissen ist oder nicht");
            sb.AppendLine(string.Format("position.Material.CrackedConcrete = ECrackedConcreteType.{0};", position.Material.CrackedConcrete));
            sb.AppendLine("//Art der Randbewehrung");
            sb.AppendLine(string.Format("position.Material.EdgeReinforcement = EEdgeReinforcementType.{0};", position.Material.EdgeReinforcement));
            sb.AppendLine("//Art des Betonversagens am Rand");
            sb.AppendLine(string.Format("position.Material.ConcreteEdgeFailureType = EConcreteEdgeFailureType.{0};", position.Material.ConcreteEdgeFailureType));
            sb.AppendLine("//Art der Bewehrung");
            // The reinforcement fields live on position.Reinforcement, not position.Material, but
            // they are written in this section. The generated paths mirror the writer-side paths
            // one to one.
            sb.AppendLine(string.Format("position.Reinforcement.Type = EReinforcementType.{0};", position.Reinforcement.Type));
            sb.AppendLine("//Durchmesser der Bewehrung");
            sb.AppendLine(string.Format("position.Reinforcement.Diameter[Linear.mm] = {0};", position.Reinforcement.Diameter[Linear.mm]));
            sb.AppendLine("//Streckgrenze der Bewehrung");
            // Fyk is read and written in Distributedload.MN_m2, so the pasted number and the
            // generated indexer use the same unit.
            sb.AppendLine(string.Format("position.Reinforcement.Fyk[Distributedload.MN_m2] = {0};", position.Reinforcement.Fyk[Distributedload.MN_m2]));
            sb.AppendLine("//Teilsicherheitsbeiwert");
            // GammaMs is a plain number without a unit indexer, so it is pasted as its bare text.
            sb.AppendLine(string.Format("position.Reinforcement.GammaMs = {0};", position.Reinforcement.GammaMs));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the rail inputs. Two enum fields get special handling so that the generated line
        /// does not depend on how ToString names an unusual value. The profile string and the
        /// remaining fields follow the plain pattern.
        /// </summary>
        private void Rail()
        {
            sb.AppendLine("//---- Schiene");
            sb.AppendLine(string.Format("position.Rail.Profil = \"{0}\";", position.Rail.Profil));
            sb.AppendLine("//Schienentyp");
            // default(ERailProfileType) is the enum's zero value. Writing default(...) reproduces
            // that value whether or not a member with value zero has a name. Pasting the ToString
            // of an unnamed zero would give "ERailProfileType.0", which does not compile.
            if (position.Rail.RailProfileType == default(ERailProfileType))
            {
                sb.AppendLine("position.Rail.RailProfileType = default(ERailProfileType);");
            }
            else
            {
                sb.AppendLine(string.Format("position.Rail.RailProfileType = ERailProfileType.{0};", position.Rail.RailProfileType));
            }
            sb.AppendLine("//warmgewalzt oder kaltgewalzt");
            // The combined Hot | Cold value is written as an explicit OR of the two members, so
            // the generated line does not depend on the text ToString produces for the
            // combination. Single values take the normal path below.
            if (position.Rail.RolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                sb.AppendLine("position.Rail.RolledType = ERolledType.Hot | ERolledType.Cold;");
            }
            else
            {
                sb.AppendLine(string.Format("position.Rail.RolledType = ERolledType.{0};", position.Rail.RolledType));
            }
            sb.AppendLine("//Material");
            sb.AppendLine(string.Format("position.Rail.Material = ERailMaterial.{0};", position.Rail.Material));
            sb.AppendLine("//Schienenlänge");
            // Same lowering as the geometry flags, so a standard-length rail yields
            // "IsStandardLength = true;". The length is written whatever the flag says, so the
            // generated code carries the exact writer-side number.
            sb.AppendLine(string.Format("position.Rail.IsStandardLength = {0};", position.Rail.IsStandardLength.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Rail.Length[Linear.mm] = {0};", position.Rail.Length[Linear.mm]));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the bolt inputs. An unset diameter and a StrengthClass of None get special cases,
        /// and the bool flags are lowered to C# literals.
        /// </summary>
        private void Bolt()
        {
            sb.AppendLine("//---- Schraube");
            sb.AppendLine("//Schraubendurchmesser");
            // NaN cannot be pasted as text, because its ToString gives a symbol that is not a
            // valid C# expression here. This branch writes double.NaN instead. IsNaN is needed
            // because NaN never equals itself, so a == comparison could not detect it.
            if (double.IsNaN(position.Bolt.Diameter[Linear.mm]))
            {
                sb.AppendLine("position.Bolt.Diameter[Linear.mm] = double.NaN;");
            }
            else
            {
                sb.AppendLine(string.Format("position.Bolt.Diameter[Linear.mm] = {0};", position.Bolt.Diameter[Linear.mm]));
            }

            sb.AppendLine("//Schraubenlänge");
            sb.AppendLine(string.Format("position.Bolt.Length[Linear.mm] = {0};", position.Bolt.Length[Linear.mm]));
            sb.AppendLine("//Schraubenfestigkeit");
            // A StrengthClass of None is written as default(EBoltStrengthClass) rather than by
            // member name. Every other class is pasted as "EBoltStrengthClass." followed by its
            // ToString.
            sb.AppendLine(position.Bolt.StrengthClass == EBoltStrengthClass.None
                ? "position.Bolt.StrengthClass = default(EBoltStrengthClass);"
                : string.Format("position.Bolt.StrengthClass = EBoltStrengthClass.{0};", position.Bolt.StrengthClass));
            sb.AppendLine(string.Format("position.Bolt.Material = EBoltMaterial.{0};", position.Bolt.Material));
            sb.AppendLine("//Klemmlänge");
            // The clamping and stand-off settings each come as a flag plus a length. Each flag is
            // lowered to true or false, and its length follows regardless of the flag, so the
            // generated code sets both fields of each pair.
            sb.AppendLine(string.Format("position.Bolt.IsClampingLength = {0};", position.Bolt.IsClampingLength.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Bolt.ClampingLength[Linear.mm] = {0};", position.Bolt.ClampingLength[Linear.mm]));
            sb.AppendLine("//Abstandsmontage");
            sb.AppendLine(string.Format("position.Bolt.IsStandOffFixing = {0};", position.Bolt.IsStandOffFixing.ToString().ToLower()));
            sb.AppendLine(string.Format("position.Bolt.LeverArm[Linear.mm] = {0};", position.Bolt.LeverArm[Linear.mm]));
            // DegreeOfRestraint has no unit indexer on either side and is pasted as its plain
            // text.
            sb.AppendLine(string.Format("position.Bolt.DegreeOfRestraint = {0};", position.Bolt.DegreeOfRestraint));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the load inputs. The generated code first empties position.Loads.Pointloads and
        /// sets the load type and additional proof. It then rebuilds one load per writer-side entry
        /// through factoryService, with the factory call and the fields chosen by LoadType. The
        /// load corridor comes last and is written for both load types.
        /// </summary>
        protected virtual void Loads()
        {
            sb.AppendLine("//---- Lasten");
            // Clearing first makes the generated list hold exactly the loads added below, in the
            // same order and at the same indices as the writer-side list. Without it, any entries
            // already in that list would stay in front of them.
            sb.AppendLine("position.Loads.Pointloads.Clear();");
            sb.AppendLine(string.Format("position.Loads.LoadType = ELoadType.{0};", position.Loads.LoadType));
            sb.AppendLine(string.Format("position.Loads.AdditionalLoadProof = EAdditionalLoadProof.{0};", position.Loads.AdditionalLoadProof));
            // Only ELoadType.characteristic takes this branch. Every other LoadType goes to the
            // design branch, which reads Nd and Vd from each load.
            if (position.Loads.LoadType == ELoadType.characteristic)
            {
                // Loops over the writer-side list in order, so generated load i matches writer
                // load i. An empty list writes no load lines at all and never declares the
                // generated variable load.
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    // The explicit cast requires every point load to implement ICharacteristicLoad
                    // when LoadType is characteristic. A load that does not causes an
                    // InvalidCastException, which stops the writer.
                    var data = (ICharacteristicLoad)position.Loads.Pointloads[i];
                    sb.AppendLine(string.Format("//- {0}. Last", i + 1));
                    // Only the first iteration prefixes the type, so the generated variable is
                    // declared once and then reassigned. With two loads the output is
                    // "ICharacteristicLoad load = factoryService.createCharacteristicLoad();" and
                    // then "load = factoryService.createCharacteristicLoad();". A second
                    // declaration in the same block would not compile.
                    sb.AppendLine(string.Format("{0}load = factoryService.createCharacteristicLoad();", i == 0 ? "ICharacteristicLoad " : string.Empty));

                    // The position s is written in mm, and the force parts Nkg, Nkq, Vkg, Vkq and
                    // Delta_N are written in kN. These are the same units the generated indexers
                    // use, so no conversion happens between the two sides.
                    sb.AppendLine(string.Format("load.s[Linear.mm] = {0};", data.s[Linear.mm]));
                    sb.AppendLine(string.Format("load.Nkg[Pointload.kN] = {0};", data.Nkg[Pointload.kN]));
                    sb.AppendLine(string.Format("load.Nkq[Pointload.kN] = {0};", data.Nkq[Pointload.kN]));
                    sb.AppendLine(string.Format("load.Vkg[Pointload.kN] = {0};", data.Vkg[Pointload.kN]));
                    sb.AppendLine(string.Format("load.Vkq[Pointload.kN] = {0};", data.Vkq[Pointload.kN]));
                    sb.AppendLine(string.Format("load.Delta_N[Pointload.kN] = {0};", data.Delta_N[Pointload.kN]));
                    // Each load is added right after its fields are set, so the generated list
                    // order follows the loop index.
                    sb.AppendLine("position.Loads.Pointloads.Add(load);");

                    sb.AppendLine();
                }

                // The two load factors are written once, after all loads, and only for
                // characteristic loads. The design branch writes none.
                sb.AppendLine("//Teilsicherheitsbeiwerte");
                sb.AppendLine(string.Format("position.Loads.DeadLoadFactor = {0};", position.Loads.DeadLoadFactor));
                sb.AppendLine(string.Format("position.Loads.LiveLoadFactor = {0};", position.Loads.LiveLoadFactor));
            }
            else
            {
                // Same loop shape as the characteristic branch, but each entry is used as it is
                // with no cast, and only s, Nd and Vd are read.
                for (int i = 0; i < position.Loads.Pointloads.Count; i++)
                {
                    var data = position.Loads.Pointloads[i];

                    sb.AppendLine(string.Format("//- {0}. Last", i + 1));
                    // The first iteration declares IDesignLoad load and later ones reassign it.
                    // The two branches never run together, so load is declared at most once in the
                    // generated block.
                    sb.AppendLine(string.Format("{0}load = factoryService.createDesignLoad();", i == 0 ? "IDesignLoad " : string.Empty));

                    sb.AppendLine(string.Format("load.s[Linear.mm] = {0};", data.s[Linear.mm]));
                    sb.AppendLine(string.Format("load.Nd[Pointload.kN] = {0};", data.Nd[Pointload.kN]));
                    sb.AppendLine(string.Format("load.Vd[Pointload.kN] = {0};", data.Vd[Pointload.kN]));
                    sb.AppendLine("position.Loads.Pointloads.Add(load);");

                    sb.AppendLine();
                }
            }

            // Written after either branch: the corridor type, then the maximum load movement and
            // the intermediate step width, both in mm.
            sb.AppendLine("//Lastverschiebung");
            sb.AppendLine(string.Format("position.Loads.LoadCorridor.LoadCorridorType = ELoadCorridorType.{0};", position.Loads.LoadCorridor.LoadCorridorType));
            sb.AppendLine(string.Format("position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] = {0};", position.Loads.LoadCorridor.maxLoadMovement[Linear.mm]));
            sb.AppendLine(string.Format("position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] = {0};", position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm]));
            sb.AppendLine();
        }

        /// <summary>
        /// Writes the rail-related result sections in a fixed order. ChannelLipsProofs must run
        /// before CreateText calls BoltsProof, because it declares the generated index. Each
        /// section declares its own generated variables, so none of them may run twice within one
        /// generated block.
        /// </summary>
        private void RailProof()
        {
            // SelectedRailandBolt writes its part first, ahead of the per-proof sections.
            SelectedRailandBolt();

            ChannelLipsProofs();

            BendingResistanceProofs();

            FireExposureRailProofs();

            FatigueLoadingRailProofs();

            AnchorProofs();

            // Runs last among the rail sections. It walks the same anchors as AnchorProofs but
            // under its own generated names, rail and proof, so the two sections do not clash.
            SupplementaryReinforcement();
        }

        /// <summary>
        /// Writes asserts for the supplementary reinforcement of each anchor of the selected rail.
        /// For each anchor it reads the shear proof's SupplementaryReinforcement and writes asserts
        /// for the fields of whichever interface it has, ISupplementaryReinforcementETAD or
        /// ISupplementaryReinforcementCEN. With no selected rail, only the region markers and the
        /// rail line are written.
        /// </summary>
        protected virtual void SupplementaryReinforcement()
        {
            sb.AppendLine("");
            sb.AppendLine("#region SupplementaryReinforcement");

            // resRail is the writer-side rail whose anchors are walked below. The generated
            // variable rail reads the same calculation property, so both sides index the same
            // anchor list.
            var resRail = calculation.SelectedRail;

            // This line is written even when resRail is null, so the generated code always
            // declares rail in this region.
            sb.AppendLine("IRail rail = calculation.SelectedRail;");

            // Without a selected rail, the generated declarations for proof and the two
            // reinforcement variables are not written, and nothing in this method refers to them
            // in that case.
            if (resRail != null)
            {
                // These three generated variables are declared once, before the anchor loop, and
                // only reassigned inside it. A declaration per anchor would repeat names within
                // one block.
                sb.AppendLine("IAnchorProofETAD proof;");

                sb.AppendLine("ISupplementaryReinforcementETAD supplementaryReinforcementETAD;");
                sb.AppendLine("ISupplementaryReinforcementCEN supplementaryReinforcementCEN;");
                sb.AppendLine("");
                // Anchors are visited by index, so writer anchor i and generated rail.Anchors[i]
                // refer to the same list position.
                for (int i = 0; i < resRail.Anchors.Count; i++)
                {
                    // The result of the as-cast is used straight away through ShearAnchorProof, so
                    // every anchor proof reached here has to be an IAnchorProofETAD.
                    var anchorInterface = resRail.Anchors[i].Proof as IAnchorProofETAD;


                    // The generated proof is reassigned for every anchor, including one without
                    // reinforcement, which keeps it aligned with anchorInterface.
                    sb.AppendLine(string.Format("proof = rail.Anchors[{0}].Proof as IAnchorProofETAD;"
                        , i));

                    // An anchor whose reinforcement is null gets nothing beyond the proof
                    // assignment above. A reinforcement that implements neither interface gets the
                    // heading comment and no asserts.
                    if (anchorInterface.ShearAnchorProof.SupplementaryReinforcement != null)
                    {
                        // The heading counts anchors from 1 for the reader, while the generated
                        // indexer uses the zero-based i. For i = 0, the comment reads "Anker: 1"
                        // and the code reads rail.Anchors[0].
                        sb.AppendLine(string.Format("//Bewehrung für Anker: {0}", i + 1));

                        // The ETAD check comes first, so an object implementing both interfaces is
                        // written as ETAD and the CEN branch is skipped.
                        if (anchorInterface.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementETAD)
                        {
                            sb.AppendLine("//Bewehrung nach ETAD");
                            var supplementaryReinforcement = anchorInterface.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementETAD;


                            // The generated side repeats the same as-cast so that its variable has
                            // the interface whose members the asserts below read.
                            sb.AppendLine(
                                "supplementaryReinforcementETAD = proof.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementETAD;");


                            // Each assert pastes the writer-side value as the expected literal and
                            // reads the same member on the generated side, allowing an absolute
                            // difference of 0.0001. ToString(ci) must produce a '.' decimal
                            // separator. With ',' a value of 1.5 would print "Assert.AreEqual(1,5,
                            // ...", which splits it into two arguments.
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.a.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.a[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.aMax.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.aMax[Linear.mm], 0.0001); //[mm]");
                            // As is an area, so both sides read it in Surface.mm2 instead of a
                            // length unit.
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.As.Value(Surface.mm2).ToString(ci) + ", supplementaryReinforcementETAD.As[Surface.mm2], 0.0001); //[mm2]");
                            // The Beta values are unitless doubles, pasted directly with ci and
                            // compared under the same tolerance as the lengths.
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.Beta.ToString(ci) + ", supplementaryReinforcementETAD.Beta, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaN_BetaV.ToString(ci) + ", supplementaryReinforcementETAD.BetaN_BetaV, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaN_BetaV_re.ToString(ci) + ", supplementaryReinforcementETAD.BetaN_BetaV_re, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaV.ToString(ci) + ", supplementaryReinforcementETAD.BetaV, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaV_re.ToString(ci) + ", supplementaryReinforcementETAD.BetaV_re, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.cc.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.cc[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.d.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.d[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.ds.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.ds[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.dsL.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.dsL[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.dx.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.dx[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.eMax.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.eMax[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.es.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.es[Linear.mm], 0.0001); //[mm]");
                            // fyk is compared in Distributedload.kN_mm2, so a yield strength of
                            // 500 N/mm2 appears in the generated code as 0.5.
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.fyk.Value(Distributedload.kN_mm2).ToString(ci) + ", supplementaryReinforcementETAD.fyk[Distributedload.kN_mm2], 0.0001); //[Distributedload.kN_mm2]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.GammaMs_re.ToString(ci) + ", supplementaryReinforcementETAD.GammaMs_re, 0.0001);");
                            // n and neff are plain numbers with no unit argument on either side.
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.n.ToString(ci) + ", supplementaryReinforcementETAD.n, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NaEd.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.NaEd[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.neff.ToString(ci) + ", supplementaryReinforcementETAD.neff, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VaEd.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VaEd[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRd_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRd_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRk_c_bond.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRk_c_bond[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRk_c_hook.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRk_c_hook[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRk_c_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRk_c_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRk_c_re_max.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRk_c_re_max[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VRk_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementETAD.VRk_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.z.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementETAD.z[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("");
                        }
                        else if (anchorInterface.ShearAnchorProof.SupplementaryReinforcement is
                                ISupplementaryReinforcementCEN)
                        {
                            // The CEN branch writes a different field set from the ETAD branch. It
                            // adds As_edge, BetaN_BetaA, BetaA, NhEd_re, NRd_a, NRd_re and NRk_re,
                            // and it has no n, none of the BetaV values and none of the VRk
                            // values.
                            sb.AppendLine("//Bewehrung nach CEN");
                            var supplementaryReinforcement = anchorInterface.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;


                            // The generated side casts into the CEN variable declared before the
                            // loop, mirroring the writer's cast just above.
                            sb.AppendLine(
                                "supplementaryReinforcementCEN = proof.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.a.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.a[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.aMax.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.aMax[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.As.Value(Surface.mm2).ToString(ci) + ", supplementaryReinforcementCEN.As[Surface.mm2], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.As_edge.Value(Surface.mm2).ToString(ci) + ", supplementaryReinforcementCEN.As_edge[Surface.mm2], 0.0001); //[mm2]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.Beta.ToString(ci) + ", supplementaryReinforcementCEN.Beta, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaN_BetaA.ToString(ci) + ", supplementaryReinforcementCEN.BetaN_BetaA, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.BetaA.ToString(ci) + ", supplementaryReinforcementCEN.BetaA, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.cc.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.cc[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.d.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.d[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.ds.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.ds[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.dsL.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.dsL[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.dx.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.dx[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.eMax.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.eMax[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.es.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.es[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.fyk.Value(Distributedload.kN_mm2).ToString(ci) + ", supplementaryReinforcementCEN.fyk[Distributedload.kN_mm2], 0.0001); //[Distributedload.kN_mm2]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.GammaMs_re.ToString(ci) + ", supplementaryReinforcementCEN.GammaMs_re, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NaEd.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.NaEd[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.neff.ToString(ci) + ", supplementaryReinforcementCEN.neff, 0.0001);");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.VaEd.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.VaEd[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NhEd_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.NhEd_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NRd_a.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.NRd_a[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NRd_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.NRd_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.NRk_re.Value(Pointload.kN).ToString(ci) + ", supplementaryReinforcementCEN.NRk_re[Pointload.kN], 0.0001); //[kN]");
                            sb.AppendLine("Assert.AreEqual(" + supplementaryReinforcement.z.Value(Linear.mm).ToString(ci) + ", supplementaryReinforcementCEN.z[Linear.mm], 0.0001); //[mm]");
                            sb.AppendLine("");
                        }
                    }
                }
            }
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the bolt proof asserts. It first checks the governing bolt proof picked by the
        /// calculation, then, for tension, shear and interaction, the proof at the load index with
        /// the maximum value. The writer's boltProofETAD and the generated boltProof are reassigned
        /// in the same steps, so each assert compares matching objects. The method relies on the
        /// generated int index declared earlier by ChannelLipsProofs.
        /// </summary>
        protected virtual void BoltsProof()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Bolts");
            sb.AppendLine("//Schraubennachweis");
            // getAs<IBoltProofTotalETAD>() gives the ETAD view of the bolt proof total. The
            // generated line makes the same call, so both sides read the same kind of object.
            var boltProofTotal = calculation.BoltProofTotal.getAs<IBoltProofTotalETAD>();

            sb.AppendLine(
                "IBoltProofTotalETAD boltProofTotal = calculation.BoltProofTotal.getAs<IBoltProofTotalETAD>();");
            sb.AppendLine("");
            // The bolt name and diameter go only into comments in the generated file, so their
            // number format has no effect on whether it compiles.
            sb.AppendLine(string.Format("//[{0}]", calculation.SelectedBolt.Name));
            // The format 0.0## keeps one to three decimals, so 12 prints as "12.0" and 12.3456 as
            // "12.346".
            sb.AppendLine(string.Format("//[{0:0.0##} mm - Schraubendurchmesser]",
                calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm)));

            // With no governing proof, the generated code only asserts that it is null, and no
            // further bolt asserts are written.
            if (boltProofTotal.SelectedBoltProof == null)
            {
                sb.AppendLine("");
                sb.AppendLine("Assert.IsNull(boltProofTotal.SelectedBoltProof);");
            }
            else
            {
                sb.AppendLine("");
                // SelectedBoltProofIndex is shown counting from 1 for the reader, so an index of 0
                // prints as "Index von Links=1". The distance x uses the same 0.0## format.
                sb.AppendLine(string.Format("//maßgebender Nachweis: Index von Links={0}, Abstand von Links = {1:0.0##} mm",
                    boltProofTotal.SelectedBoltProofIndex + 1, boltProofTotal.SelectedBoltProof.x.Value(Linear.mm)));

                sb.AppendLine("");

                // boltProofETAD starts as the governing proof but is reassigned further down, so
                // it acts as a cursor rather than a fixed reference.
                var boltProofETAD = boltProofTotal.SelectedBoltProof;

                sb.AppendLine(
                    "IBoltProofETAD boltProof = boltProofTotal.SelectedBoltProof;");

                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Zug");
                // Tension checks on the governing proof: the design force Nd and the ratio
                // BetaNd_s, with NRkss and GammaNMss taken from the bolt's values.
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.Nd.Value(Pointload.kN).ToString(ci) +
                              ", boltProof.Nd[Pointload.kN], 0.0001); //[kN]");
                // NRkss and its factor come from the bolt's IBoltValuesETA view, which is read the
                // same way on both sides.
                sb.AppendLine("Assert.AreEqual(" +
                              boltProofETAD.Bolt.ValuesAs<IBoltValuesETA>().NRkss.Value(Pointload.kN)
                                  .ToString(ci) +
                              ", boltProof.Bolt.ValuesAs<IBoltValuesETA>().NRkss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" +
                              boltProofETAD.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss.ToString(ci) +
                              ", boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaNd_s.ToString(ci) +
                              ", boltProof.BetaNd_s, 0.0001);");
                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Querzug");
                // Shear checks mirror the tension ones: Vd, VRkss, GammaMss and BetaVd_s.
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.Vd.Value(Pointload.kN).ToString(ci) +
                              ", boltProof.Vd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" +
                              boltProofETAD.Bolt.ValuesAs<IBoltValuesETA>().VRkss.Value(Pointload.kN).ToString(ci) +
                              ", boltProof.Bolt.ValuesAs<IBoltValuesETA>().VRkss[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" +
                              boltProofETAD.Bolt.ValuesAs<IBoltValuesETA>().GammaMss.ToString(ci) +
                              ", boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaVd_s.ToString(ci) +
                              ", boltProof.BetaVd_s, 0.0001);");
                sb.AppendLine("");

                sb.AppendLine("//Interaktion");

                // The interaction value is the last assert on the governing proof, before the
                // cursor moves on to the maximum proofs.
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaNds2_BetaVds2.ToString(ci) +
                              ", boltProof.BetaNds2_BetaVds2, 0.0001);");
                sb.AppendLine("");

                sb.AppendLine("//[maßgebende Nachweise]");
                sb.AppendLine("");
                sb.AppendLine("//max. Nachweis auf Zug");

                // index is the load position returned by GetMaxBeta_Nss_BoltIndex for this bolt.
                // It is pasted as an int literal, so the generated index is checked before it is
                // used.
                var index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(boltProofETAD.Bolt);

                // The generated line assigns index without declaring it. The declaration is the
                // int index line that ChannelLipsProofs writes earlier in the same block.
                sb.AppendLine("index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);");
                // The expected literal is the writer-side index and the actual value is the
                // generated variable. Each side then uses its own index to pick the next proof.
                sb.AppendLine("Assert.AreEqual(" + index + ", index);");

                // Both cursors move together: the writer reads BoltProofsPerLoad[index] for the
                // same bolt, and the generated line does the same. The following assert therefore
                // compares the same proof on both sides.
                boltProofETAD = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProofETAD.Bolt);

                sb.AppendLine("boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                // This expected value is concatenated with the default double-to-string conversion,
                // which GetTest runs under the invariant culture ci.
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaNd_s + ", boltProof.BetaNd_s, 0.0001);");

                sb.AppendLine("");
                sb.AppendLine("//max. Nachweis auf Querzug");

                // This call passes the bolt of the proof chosen in the previous step, not the
                // governing proof's bolt. The generated code does the same with boltProof.Bolt, so
                // the chain of lookups stays identical on both sides.
                index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(boltProofETAD.Bolt);

                sb.AppendLine("index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);");
                sb.AppendLine("Assert.AreEqual(" + index + ", index);");

                boltProofETAD = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProofETAD.Bolt);

                sb.AppendLine("boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaVd_s + ", boltProof.BetaVd_s, 0.0001);");
                sb.AppendLine("");

                sb.AppendLine("//max. Nachweis auf Interaktion");

                // The interaction maximum follows the same pattern, again keyed on the bolt of the
                // most recently chosen proof.
                index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProofETAD.Bolt);

                sb.AppendLine("index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);");
                sb.AppendLine("Assert.AreEqual(" + index + ", index);");

                boltProofETAD = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProofETAD.Bolt);

                sb.AppendLine("boltProof = boltProofTotal.BoltProofsPerLoad[index].GetBoltProof(boltProof.Bolt);");
                sb.AppendLine("Assert.AreEqual(" + boltProofETAD.BetaNds2_BetaVds2 + ", boltProof.BetaNds2_BetaVds2, 0.0001);");
            }

            sb.AppendLine("");

            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes asserts for the local flexure of the rail lips at the selected bolt's diameter.
        /// It writes one block per entry of that diameter's proof list, then checks the entries
        /// with the largest tension, shear and interaction values. It also writes the generated int
        /// index that BoltsProof reuses, so an override must keep that declaration.
        /// </summary>
        protected virtual void ChannelLipsProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region ChannelLips");
            sb.AppendLine("//Nachweis Schienenlippen");
            // The cast to IRailProofETAD is direct, so the selected rail's proof has to implement
            // it, or an InvalidCastException stops the writer here.
            var lipsProofTotal = ((IRailProofETAD)calculation.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;

            // lipsProofs holds one entry per load for the selected bolt's diameter, following the
            // per-load headings below. The generated diameterProof comes from the same call, so
            // index i addresses the same entry on both sides.
            var lipsProofs = lipsProofTotal.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);
            // cur is declared once and reassigned per entry, matching the generated lipsProof,
            // which is declared as null before the loop.
            ILocalFlexureOfLipsBoltProofETAD cur = null;

            // The generated names LipsProofs, diameterProof and lipsProof are declared once here,
            // and the loop only reassigns lipsProof.
            sb.AppendLine(
                " ILocalFlexureOfLipsProofTotalETAD LipsProofs = ((IRailProofETAD)calculation.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;");
            sb.AppendLine(
                " IList<ILocalFlexureOfLipsBoltProofETAD> diameterProof = LipsProofs.GetProofOfDiameter(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine(string.Format(
                "ILocalFlexureOfLipsBoltProofETAD lipsProof = null;"));
            sb.AppendLine("");
            sb.AppendLine(string.Format("//[{0:0.0##} mm - Schraubendurchmesser]",
                calculation.SelectedBolt.Geometry.Diameter.Value(Linear.mm)));
            // An empty list writes no per-load blocks, only the headings and the maximum section
            // that follows the loop.
            for (int i = 0; i < lipsProofs.Count; i++)
            {
                // Headings count loads from 1 while the generated indexer uses the zero-based i.
                // For i = 0 the output is "//[1. Last]" followed by "lipsProof =
                // diameterProof[0];".
                sb.AppendLine(string.Format("//[{0}. Last]", i + 1));
                sb.AppendLine(string.Format("lipsProof = diameterProof[{0}];", i));
                cur = lipsProofs[i];
                sb.AppendLine("");
                // BoltDistance, min_s_s and s_slb are compared first, all in mm.
                sb.AppendLine("Assert.AreEqual(" + cur.BoltDistance.Value(Linear.mm).ToString(ci) +
                              ", lipsProof.BoltDistance[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + cur.min_s_s.Value(Linear.mm).ToString(ci) + ", lipsProof.min_s_s[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + cur.s_slb.Value(Linear.mm).ToString(ci) + ", lipsProof.s_slb[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("");
                sb.AppendLine("//Einwirkung");
                // The forces Nd and Vd acting on the lip are compared in kN before the
                // resistances.
                sb.AppendLine("Assert.AreEqual(" + cur.Nd.Value(Pointload.kN).ToString(ci) + ", lipsProof.Nd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.Vd.Value(Pointload.kN).ToString(ci) + ", lipsProof.Vd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Zug");
                // Tension: NRk_s_c, NRk_s_l and NRd_s_l in kN, then the ratio BetaNRd_s_l.
                sb.AppendLine("Assert.AreEqual(" + cur.NRk_s_c.Value(Pointload.kN).ToString(ci) + ", lipsProof.NRk_s_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.NRk_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.NRk_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.NRd_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.NRd_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.BetaNRd_s_l.ToString(ci) + ", lipsProof.BetaNRd_s_l, 0.0001); ");
                sb.AppendLine("");
                sb.AppendLine("//Nachweis auf Querzug");
                // Shear: VRk_s_l and VRd_s_l in kN, then BetaVRd_s_l, followed by the interaction
                // value inter_s_l.
                sb.AppendLine("Assert.AreEqual(" + cur.VRk_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.VRk_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.VRd_s_l.Value(Pointload.kN).ToString(ci) + ", lipsProof.VRd_s_l[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + cur.BetaVRd_s_l.ToString(ci) + ", lipsProof.BetaVRd_s_l, 0.0001); ");
                sb.AppendLine("");
                sb.AppendLine("//Interaktion");
                sb.AppendLine("Assert.AreEqual(" + cur.inter_s_l.ToString(ci) + ", lipsProof.inter_s_l, 0.0001); ");
                sb.AppendLine("");
            }

            sb.AppendLine("");
            sb.AppendLine("//[maßgebende Nachweise]");
            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Zug");
            // index picks the entry with the largest tension value for the selected diameter. The
            // writer applies it to lipsProofs, and the generated code applies it to diameterProof.
            int index = lipsProofTotal.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            // This is the only place the generated index is declared. The later assignments in
            // this method and in BoltsProof depend on it.
            sb.AppendLine("int index = LipsProofs.GetMaxBeta_Nsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            // The expected literal is the writer-side index, checked against the generated
            // variable before it is used as a list position.
            sb.AppendLine("Assert.AreEqual(" + index + ", index);");
            // These expected values use the default double-to-string conversion, which GetTest
            // runs under the invariant culture ci.
            sb.AppendLine("Assert.AreEqual(" + lipsProofs[index].BetaNRd_s_l + ", diameterProof[index].BetaNRd_s_l, 0.0001);");

            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Querzug");
            // index is reused for the shear maximum, and the generated line reassigns it without a
            // type.
            index = lipsProofTotal.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            sb.AppendLine("index = LipsProofs.GetMaxBeta_Vsl_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine("Assert.AreEqual(" + index + ", index);");
            sb.AppendLine("Assert.AreEqual(" + lipsProofs[index].BetaVRd_s_l + ", diameterProof[index].BetaVRd_s_l, 0.0001);");

            sb.AppendLine("");
            sb.AppendLine("//max. Nachweis auf Interaktion");
            // The interaction maximum is handled the same way, comparing inter_s_l at the chosen
            // position.
            index = lipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);
            sb.AppendLine("index = LipsProofs.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(calculation.SelectedBolt.Geometry.Diameter);");
            sb.AppendLine("Assert.AreEqual(" + index + ", index);");
            sb.AppendLine("Assert.AreEqual(" + lipsProofs[index].inter_s_l + ", diameterProof[index].inter_s_l, 0.0001);");

            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the bending resistance asserts for the selected rail: the load shift dx, the
        /// largest design moment maxMEd, MRk_s_flex, MRd_s_flex and the ratio BetaM_flex. Moments
        /// are compared in PointMoment.kNm on both sides.
        /// </summary>
        protected virtual void BendingResistanceProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region BendingResistance");
            sb.AppendLine("//Nachweis Biegewiderstand");
            // Uses the same direct IRailProofETAD cast as the lips section. A single
            // BendingResistance object is read, with no per-load list.
            var bendingResistanceChannelProofETAD = ((IRailProofETAD)calculation.SelectedRail.Proof).BendingResistance;

            sb.AppendLine(
                "IBendingResistanceChannelProofETAD bendingProof = ((IRailProofETAD)calculation.SelectedRail.Proof).BendingResistance;");

            sb.AppendLine("");
            sb.AppendLine("//Lastverschiebung");
            sb.AppendLine("Assert.AreEqual(" + bendingResistanceChannelProofETAD.dx.Value(Linear.mm).ToString(ci) + ", bendingProof.dx[Linear.mm], 0.0001); //[mm]");
            sb.AppendLine("");
            sb.AppendLine("//Einwirkung");
            sb.AppendLine("Assert.AreEqual(" + bendingResistanceChannelProofETAD.maxMEd.Value(PointMoment.kNm).ToString(ci) + ", bendingProof.maxMEd[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine("");
            sb.AppendLine("//Nachweis");
            sb.AppendLine("Assert.AreEqual(" + bendingResistanceChannelProofETAD.MRk_s_flex.Value(PointMoment.kNm).ToString(ci) + ", bendingProof.MRk_s_flex[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine("Assert.AreEqual(" + bendingResistanceChannelProofETAD.MRd_s_flex.Value(PointMoment.kNm).ToString(ci) + ", bendingProof.MRd_s_flex[PointMoment.kNm], 0.0001); //[kNm]");
            sb.AppendLine("Assert.AreEqual(" + bendingResistanceChannelProofETAD.BetaM_flex.ToString(ci) + ", bendingProof.BetaM_flex, 0.0001);");
            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the fire exposure asserts for the rail and handles two null levels. The total may
        /// be null, and a non-null total may have no selected proof. Each of these cases writes an
        /// Assert.IsNull instead of value asserts.
        /// </summary>
        protected virtual void FireExposureRailProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region FireExposureRail");
            sb.AppendLine("//Nachweis Brandbeanspruchung der Schiene");
            // The total comes from the same IRailProofETAD cast as the earlier rail sections.
            var fireExposureRailProofTotal = ((IRailProofETAD)calculation.SelectedRail.Proof).FireExposureRailProofTotal;

            sb.AppendLine(
                "IFireExposureRailProofTotal fireExposureRailProof = ((IRailProofETAD)calculation.SelectedRail.Proof).FireExposureRailProofTotal;");

            // When the total is null, only Assert.IsNull is written, and the generated
            // selectedfireExposureRailProof is never declared.
            if (fireExposureRailProofTotal == null)
            {
                sb.AppendLine("Assert.IsNull(fireExposureRailProof);");
            }
            else
            {
                // The writer's local fireExposureRailProof is the selected proof, while the
                // generated variable of that name holds the total. The generated selected proof is
                // selectedfireExposureRailProof.
                var fireExposureRailProof = fireExposureRailProofTotal.SelectedProof;
                sb.AppendLine(
                    "IFireExposureRailProof selectedfireExposureRailProof = fireExposureRailProof.SelectedProof;");
                // Only a non-null selected proof gets value asserts: x and BoltDiameter in mm, Nd
                // and Vd, NRd_fi_l and VRd_fi_l in kN, and the three ratios.
                if (fireExposureRailProof != null)
                {
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.x.Value(Linear.mm).ToString(ci) + ", selectedfireExposureRailProof.x[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.BoltDiameter.Value(Linear.mm).ToString(ci) + ", selectedfireExposureRailProof.BoltDiameter[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("//Einwirkung");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.Nd.Value(Pointload.kN).ToString(ci) + ", selectedfireExposureRailProof.Nd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.Vd.Value(Pointload.kN).ToString(ci) + ", selectedfireExposureRailProof.Vd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("//Widerstände");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.NRd_fi_l.Value(Pointload.kN).ToString(ci) + ", selectedfireExposureRailProof.NRd_fi_l[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.VRd_fi_l.Value(Pointload.kN).ToString(ci) + ", selectedfireExposureRailProof.VRd_fi_l[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("//Auslastung");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.BetaNdfil2_BetaVdfil2.ToString(ci) + ", selectedfireExposureRailProof.BetaNdfil2_BetaVdfil2, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.BetaNRd_fi_l.ToString(ci) + ", selectedfireExposureRailProof.BetaNRd_fi_l, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + fireExposureRailProof.BetaVRd_fi_l.ToString(ci) + ", selectedfireExposureRailProof.BetaVRd_fi_l, 0.0001); ");

                }
                else
                {
                    sb.AppendLine("Assert.IsNull(selectedfireExposureRailProof);");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the fatigue asserts for the rail, handling the same two null levels as the fire
        /// section: a null total, then a total with no selected proof.
        /// </summary>
        protected virtual void FatigueLoadingRailProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region FatigueLoadingRail");
            sb.AppendLine("//Nachweis Ermüdung der Schiene");
            // The local fireExposureRailProofTotal holds the FatigueLoadingRailProofTotal here.
            // The matching generated variable is fatigueLoadingRailProofTotal.
            var fireExposureRailProofTotal = ((IRailProofETAD)calculation.SelectedRail.Proof).FatigueLoadingRailProofTotal;

            sb.AppendLine(
                "IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = ((IRailProofETAD)calculation.SelectedRail.Proof).FatigueLoadingRailProofTotal;");

            // When the total is null, the writer emits Assert.IsNull for the generated total and
            // nothing else.
            if (fireExposureRailProofTotal == null)
            {
                sb.AppendLine("Assert.IsNull(fatigueLoadingRailProofTotal);");
            }
            else
            {
                // The selected proof is read from the total. The generated code declares
                // selectedfatigueLoadingRailProof from the same property.
                var fatigueLoadingRailProof = fireExposureRailProofTotal.SelectedProof;
                sb.AppendLine(
                    "IFatigueLoadingRailProof selectedfatigueLoadingRailProof = fatigueLoadingRailProofTotal.SelectedProof;");
                // A selected proof gets asserts for x, BoltDiameter, DeltaNd, DeltaNRd_l and
                // BetaDeltaNRd_l. Otherwise, the generated code asserts that the selected proof is
                // null.
                if (fatigueLoadingRailProof != null)
                {
                    sb.AppendLine("Assert.AreEqual(" + fatigueLoadingRailProof.x.Value(Linear.mm).ToString(ci) + ", selectedfatigueLoadingRailProof.x[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("Assert.AreEqual(" + fatigueLoadingRailProof.BoltDiameter.Value(Linear.mm).ToString(ci) + ", selectedfatigueLoadingRailProof.BoltDiameter[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("//Einwirkung");
                    sb.AppendLine("Assert.AreEqual(" + fatigueLoadingRailProof.DeltaNd.Value(Pointload.kN).ToString(ci) + ", selectedfatigueLoadingRailProof.DeltaNd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("//Widerstände");
                    sb.AppendLine("Assert.AreEqual(" + fatigueLoadingRailProof.DeltaNRd_l.Value(Pointload.kN).ToString(ci) + ", selectedfatigueLoadingRailProof.DeltaNRd_l[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("//Auslastung");
                    sb.AppendLine("Assert.AreEqual(" + fatigueLoadingRailProof.BetaDeltaNRd_l.ToString(ci) + ", selectedfatigueLoadingRailProof.BetaDeltaNRd_l, 0.0001); ");

                }
                else
                {
                    sb.AppendLine("Assert.IsNull(selectedfatigueLoadingRailProof);");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes the per-anchor asserts for the selected rail. For each anchor it checks position,
        /// load shift and forces, the tension and shear proofs, the interaction values, and then
        /// the anchor's maximum proofs through AnchorMaxProofs. With no selected rail, only the
        /// region markers are written.
        /// </summary>
        protected virtual void AnchorProofs()
        {
            sb.AppendLine("");
            sb.AppendLine("#region Anchors");
            sb.AppendLine("//Nachweis Anker");
            // Without a rail, no generated anchor variables are declared and AnchorMaxProofs is
            // never called, so the names it assigns stay consistent with their declarations.
            if (calculation.SelectedRail != null)
            {
                // curAnchor and anchorETAD are the writer-side twins of the generated anchor and
                // anchorProof, and they are reassigned together in each iteration.
                IAnchor curAnchor = null;
                IAnchorProofETAD anchorETAD = null;

                // Every generated variable used by this section and by AnchorMaxProofs is declared
                // once, as null, before the loop. The loop and AnchorMaxProofs only assign them,
                // because a declaration per anchor would repeat names within one block.
                sb.AppendLine("IAnchor anchor = null;");
                sb.AppendLine("IAnchorProofETAD anchorProof = null;");
                sb.AppendLine("IAnchorMaxProofsETAD maxProofs = null;");
                sb.AppendLine("ITensionAnchorProofETAD N_cp = null;");
                sb.AppendLine("ITensionAnchorProofETAD N_sc = null;");
                sb.AppendLine("ITensionAnchorProofETAD N_c = null;");
                sb.AppendLine("IShearAnchorProofETAD V_cp = null;");
                sb.AppendLine("IShearAnchorProofETAD V_sc = null;");
                sb.AppendLine("IShearAnchorProofETAD V_c = null;");
                sb.AppendLine("IAnchorProofETADTensionShearInteraction Nc_Vcp_Interaction = null;");
                sb.AppendLine("IAnchorProofETADTensionShearInteraction Nc_Vc_Interaction = null;");
                sb.AppendLine("IAnchorProofETADTensionShearInteraction Nsc_Vsc_Interaction = null;");
                sb.AppendLine("IShearAnchorProofETAD V_c_90 = null;");
                sb.AppendLine("IFireExposureAnchorProof N_fi_a = null;");
                sb.AppendLine("IFireExposureAnchorProof V_fi_a = null;");
                sb.AppendLine("IFireExposureAnchorProof N_V_fi_a_Interaction = null;");
                sb.AppendLine("IFatigueLoadingAnchorProof DeltaN = null;");
                sb.AppendLine("ISupplementaryReinforcement SupplementaryReinforcement = null;");


                sb.AppendLine("");

                // Anchors are visited by index, so writer anchor i and the generated
                // calculation.SelectedRail.Anchors[i] refer to the same list position. An empty
                // list writes the declarations and nothing more.
                for (int i = 0; i < calculation.SelectedRail.Anchors.Count; i++)
                {
                    // The label counts from 1, so index 0 is written as "Anker 1".
                    sb.AppendLine(string.Format("//Anker {0}", i + 1));

                    sb.AppendLine(string.Format("anchor = calculation.SelectedRail.Anchors[{0}];", i));
                    curAnchor = calculation.SelectedRail.Anchors[i];

                    sb.AppendLine(string.Format("anchorProof = anchor.Proof as IAnchorProofETAD;"));
                    // The result of the as-cast is read straight away, so every anchor's proof has
                    // to be an IAnchorProofETAD.
                    anchorETAD = curAnchor.Proof as IAnchorProofETAD;
                    sb.AppendLine("");
                    sb.AppendLine("//Ankerlage");
                    // x belongs to the anchor itself, not to its proof, so it is read from
                    // curAnchor and from the generated anchor.
                    sb.AppendLine("Assert.AreEqual(" + curAnchor.x.Value(Linear.mm).ToString(ci) + ", anchor.x[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("");
                    sb.AppendLine("//Lastverschiebung");
                    // dx, NaEd and VaEd come from the proof, with lengths in mm and forces in kN
                    // on both sides.
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.dx.Value(Linear.mm).ToString(ci) + ", anchorProof.dx[Linear.mm], 0.0001); //[mm]");
                    sb.AppendLine("");
                    sb.AppendLine("//Einwirkung");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.NaEd.Value(Pointload.kN).ToString(ci) + ", anchorProof.NaEd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.VaEd.Value(Pointload.kN).ToString(ci) + ", anchorProof.VaEd[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("");
                    sb.AppendLine("//+++ Nachweis Zugbeanspruchung +++");
                    sb.AppendLine("//Stahlversagen - Verbindung Anker-Schiene");
                    // Tension block: for each mode, in the order sc, cp and then c, the NRk value,
                    // its GammaM factor, the NRd value and the Beta ratio are compared. The c mode
                    // also lists its Alfa and Psi factors first.
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRk_sc.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRk_sc[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.GammaM_sc.ToString(ci) + ", anchorProof.TensionAnchorProof.GammaM_sc, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRd_sc.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Beta_N_sc.ToString(ci) + ", anchorProof.TensionAnchorProof.Beta_N_sc, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//Herausziehen");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRk_cp.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRk_cp[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.GammaM_cp.ToString(ci) + ", anchorProof.TensionAnchorProof.GammaM_cp, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRd_cp.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRd_cp[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Beta_N_cp.ToString(ci) + ", anchorProof.TensionAnchorProof.Beta_N_cp, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//Kegelförmiger Betonkantenbruch");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Alfa_cN.ToString(ci) + ", anchorProof.TensionAnchorProof.Alfa_cN, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Alfa_eN.ToString(ci) + ", anchorProof.TensionAnchorProof.Alfa_eN, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Alfa_sN.ToString(ci) + ", anchorProof.TensionAnchorProof.Alfa_sN, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Psi_reN.ToString(ci) + ", anchorProof.TensionAnchorProof.Psi_reN, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Psi_ucr_N.ToString(ci) + ", anchorProof.TensionAnchorProof.Psi_ucr_N, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRk_c.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRk_c[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.GammaM_c.ToString(ci) + ", anchorProof.TensionAnchorProof.GammaM_c, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.NRd_c.Value(Pointload.kN).ToString(ci) + ", anchorProof.TensionAnchorProof.NRd_c[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.TensionAnchorProof.Beta_N_c.ToString(ci) + ", anchorProof.TensionAnchorProof.Beta_N_c, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//+++ NACHWEIS QUERBEANSPRUCHUNG +++");
                    sb.AppendLine("//Rückwärtiger Betonkantenbruch");
                    // The shear block follows the same pattern for cp, c and sc, listing the Alfa
                    // and Psi factors before VRk_cp.
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Alfa_p.ToString(ci) + ", anchorProof.ShearAnchorProof.Alfa_p, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Alfa_cV.ToString(ci) + ", anchorProof.ShearAnchorProof.Alfa_cV, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Alfa_hV.ToString(ci) + ", anchorProof.ShearAnchorProof.Alfa_hV, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Alfa_sV.ToString(ci) + ", anchorProof.ShearAnchorProof.Alfa_sV, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Alfa_90V.ToString(ci) + ", anchorProof.ShearAnchorProof.Alfa_90V, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Psi_reV.ToString(ci) + ", anchorProof.ShearAnchorProof.Psi_reV, 0.0001); ");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRk_cp.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.GammaM_cp.ToString(ci) + ", anchorProof.ShearAnchorProof.GammaM_cp, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRd_cp.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Beta_V_cp.ToString(ci) + ", anchorProof.ShearAnchorProof.Beta_V_cp, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//Betonkantenbruch");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRk_c.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRk_c[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.GammaM_c.ToString(ci) + ", anchorProof.ShearAnchorProof.GammaM_c, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRd_c.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRd_c[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Beta_V_c.ToString(ci) + ", anchorProof.ShearAnchorProof.Beta_V_c, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//Stahlversagen - Verbindung Anker-Schiene");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRk_sc.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRk_sc[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.GammaM_sc.ToString(ci) + ", anchorProof.ShearAnchorProof.GammaM_sc, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.VRd_sc.Value(Pointload.kN).ToString(ci) + ", anchorProof.ShearAnchorProof.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.ShearAnchorProof.Beta_V_sc.ToString(ci) + ", anchorProof.ShearAnchorProof.Beta_V_sc, 0.0001); ");
                    sb.AppendLine("");
                    sb.AppendLine("//Interaktion");
                    // Five interaction values are asserted on the anchor proof itself, not on its
                    // tension or shear parts.
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.BetaNc_BetaVc.ToString(ci) + ", anchorProof.BetaNc_BetaVc, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.BetaNc_BetaVcp.ToString(ci) + ", anchorProof.BetaNc_BetaVcp, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.BetaNc15_BetaVc15.ToString(ci) + ", anchorProof.BetaNc15_BetaVc15, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.BetaNc15_BetaVcp15.ToString(ci) + ", anchorProof.BetaNc15_BetaVcp15, 0.0001);");
                    sb.AppendLine("Assert.AreEqual(" + anchorETAD.BetaNsc2_BetaVsc2.ToString(ci) + ", anchorProof.BetaNsc2_BetaVsc2, 0.0001);");
                    sb.AppendLine("");
                    // The writer passes anchorETAD.MaxProofs, and AnchorMaxProofs writes
                    // "maxProofs=anchorProof.MaxProofs;", so both sides read the maximum proofs of
                    // the same anchor.
                    AnchorMaxProofs(anchorETAD.MaxProofs);
                    sb.AppendLine("");
                }
            }

            sb.AppendLine("#endregion");
        }

        /// <summary>
        /// Writes asserts for one anchor's 15 maximum-proof entries: three tension, three shear,
        /// three interaction, one parallel-to-edge shear, three fire, one fatigue and one
        /// reinforcement entry. Each entry is assigned to a generated variable declared by
        /// AnchorProofs and is followed by either Assert.IsNotNull plus value asserts or
        /// Assert.IsNull. The method must be called only from that loop, because it writes no
        /// declarations.
        /// </summary>
        private void AnchorMaxProofs(IAnchorMaxProofsETAD maxProofs)
        {
            sb.AppendLine("//+++ Maximalwerte je Ankernachweis");
            sb.AppendLine("#region Ankerzugbeanspruchung");
            sb.AppendLine("//Betonversagen - Herausziehen");
            // maxProofs is reassigned for each anchor. Its declaration comes from AnchorProofs.
            sb.AppendLine("maxProofs=anchorProof.MaxProofs;");
            sb.AppendLine("");
            // The three tension entries N_cp, N_sc and N_c carry the same field set, so their
            // blocks differ only in the variable name on both sides.
            var N_cp = maxProofs.N_cp;
            sb.AppendLine("N_cp = maxProofs.N_cp;");
            // A null entry is an expected outcome in itself. The generated code asserts null
            // rather than skipping it, so a run that later yields a value there fails the assert.
            if (N_cp != null)
            {
                sb.AppendLine("Assert.IsNotNull(N_cp);");
                sb.AppendLine("Assert.AreEqual(" + N_cp.dx.Value(Linear.mm).ToString(ci) + ", N_cp.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Alfa_ch.ToString(ci) + ", N_cp.Alfa_ch, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Alfa_cN.ToString(ci) + ", N_cp.Alfa_cN, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Alfa_eN.ToString(ci) + ", N_cp.Alfa_eN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Alfa_sN.ToString(ci) + ", N_cp.Alfa_sN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Beta_N_c.ToString(ci) + ", N_cp.Beta_N_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Beta_N_cp.ToString(ci) + ", N_cp.Beta_N_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Beta_N_sc.ToString(ci) + ", N_cp.Beta_N_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.C_cr_N.Value(Linear.mm).ToString(ci) + ", N_cp.C_cr_N[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.GammaM_c.ToString(ci) + ", N_cp.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.GammaM_cp.ToString(ci) + ", N_cp.GammaM_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.GammaM_sc.ToString(ci) + ", N_cp.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Hef.Value(Linear.mm).ToString(ci) + ", N_cp.Hef[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.N0Rk_c.Value(Pointload.kN).ToString(ci) + ", N_cp.N0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NaEd.Value(Pointload.kN).ToString(ci) + ", N_cp.NaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRd_c.Value(Pointload.kN).ToString(ci) + ", N_cp.NRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRd_cp.Value(Pointload.kN).ToString(ci) + ", N_cp.NRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRd_sc.Value(Pointload.kN).ToString(ci) + ", N_cp.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRk_c.Value(Pointload.kN).ToString(ci) + ", N_cp.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRk_cp.Value(Pointload.kN).ToString(ci) + ", N_cp.NRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.NRk_sc.Value(Pointload.kN).ToString(ci) + ", N_cp.NRk_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Psi_reN.ToString(ci) + ", N_cp.Psi_reN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.Psi_ucr_N.ToString(ci) + ", N_cp.Psi_ucr_N, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_cp.S_cr_N.Value(Linear.mm).ToString(ci) + ", N_cp.S_cr_N[Linear.mm], 0.0001); //[mm]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(N_cp);");
            }

            sb.AppendLine("//Stahlversagen - Verbindung Schiene/Anker");
            sb.AppendLine("");
            // Same pattern for N_sc: the value is assigned and checked for null, then the same
            // tension fields are compared.
            var N_sc = maxProofs.N_sc;
            sb.AppendLine("N_sc = maxProofs.N_sc;");

            if (N_sc != null)
            {
                sb.AppendLine("Assert.IsNotNull(N_sc);");
                sb.AppendLine("Assert.AreEqual(" + N_sc.dx.Value(Linear.mm).ToString(ci) + ", N_sc.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Alfa_ch.ToString(ci) + ", N_sc.Alfa_ch, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Alfa_cN.ToString(ci) + ", N_sc.Alfa_cN, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Alfa_eN.ToString(ci) + ", N_sc.Alfa_eN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Alfa_sN.ToString(ci) + ", N_sc.Alfa_sN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Beta_N_c.ToString(ci) + ", N_sc.Beta_N_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Beta_N_cp.ToString(ci) + ", N_sc.Beta_N_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Beta_N_sc.ToString(ci) + ", N_sc.Beta_N_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.C_cr_N.Value(Linear.mm).ToString(ci) + ", N_sc.C_cr_N[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.GammaM_c.ToString(ci) + ", N_sc.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.GammaM_cp.ToString(ci) + ", N_sc.GammaM_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.GammaM_sc.ToString(ci) + ", N_sc.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Hef.Value(Linear.mm).ToString(ci) + ", N_sc.Hef[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.N0Rk_c.Value(Pointload.kN).ToString(ci) + ", N_sc.N0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NaEd.Value(Pointload.kN).ToString(ci) + ", N_sc.NaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRd_c.Value(Pointload.kN).ToString(ci) + ", N_sc.NRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRd_cp.Value(Pointload.kN).ToString(ci) + ", N_sc.NRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRd_sc.Value(Pointload.kN).ToString(ci) + ", N_sc.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRk_c.Value(Pointload.kN).ToString(ci) + ", N_sc.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRk_cp.Value(Pointload.kN).ToString(ci) + ", N_sc.NRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.NRk_sc.Value(Pointload.kN).ToString(ci) + ", N_sc.NRk_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Psi_reN.ToString(ci) + ", N_sc.Psi_reN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.Psi_ucr_N.ToString(ci) + ", N_sc.Psi_ucr_N, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_sc.S_cr_N.Value(Linear.mm).ToString(ci) + ", N_sc.S_cr_N[Linear.mm], 0.0001); //[mm]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(N_sc);");
            }

            sb.AppendLine("//Betonversagen - Betonausbruch");
            sb.AppendLine("");
            // Same pattern for N_c, the last tension entry in this region.
            var N_c = maxProofs.N_c;
            sb.AppendLine("N_c = maxProofs.N_c;");

            if (N_c != null)
            {
                sb.AppendLine("Assert.IsNotNull(N_c);");
                sb.AppendLine("Assert.AreEqual(" + N_c.dx.Value(Linear.mm).ToString(ci) + ", N_c.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_c.Alfa_ch.ToString(ci) + ", N_c.Alfa_ch, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_c.Alfa_cN.ToString(ci) + ", N_c.Alfa_cN, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + N_c.Alfa_eN.ToString(ci) + ", N_c.Alfa_eN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Alfa_sN.ToString(ci) + ", N_c.Alfa_sN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Beta_N_c.ToString(ci) + ", N_c.Beta_N_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Beta_N_cp.ToString(ci) + ", N_c.Beta_N_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Beta_N_sc.ToString(ci) + ", N_c.Beta_N_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.C_cr_N.Value(Linear.mm).ToString(ci) + ", N_c.C_cr_N[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_c.GammaM_c.ToString(ci) + ", N_c.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.GammaM_cp.ToString(ci) + ", N_c.GammaM_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.GammaM_sc.ToString(ci) + ", N_c.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Hef.Value(Linear.mm).ToString(ci) + ", N_c.Hef[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_c.N0Rk_c.Value(Pointload.kN).ToString(ci) + ", N_c.N0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NaEd.Value(Pointload.kN).ToString(ci) + ", N_c.NaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRd_c.Value(Pointload.kN).ToString(ci) + ", N_c.NRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRd_cp.Value(Pointload.kN).ToString(ci) + ", N_c.NRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRd_sc.Value(Pointload.kN).ToString(ci) + ", N_c.NRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRk_c.Value(Pointload.kN).ToString(ci) + ", N_c.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRk_cp.Value(Pointload.kN).ToString(ci) + ", N_c.NRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.NRk_sc.Value(Pointload.kN).ToString(ci) + ", N_c.NRk_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_c.Psi_reN.ToString(ci) + ", N_c.Psi_reN, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.Psi_ucr_N.ToString(ci) + ", N_c.Psi_ucr_N, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_c.S_cr_N.Value(Linear.mm).ToString(ci) + ", N_c.S_cr_N[Linear.mm], 0.0001); //[mm]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(N_c);");
            }

            sb.AppendLine("#endregion");

            // The shear entries V_cp, V_sc and V_c share one field set, which includes K5, c1_,
            // S_cr_V, C_cr_V and H_cr_V in addition to the resistances and ratios.
            sb.AppendLine("#region Ankerquerzugbeanspruchung");
            sb.AppendLine("//Betonversagen - Rückwärtiger Betonkantenbruch");
            sb.AppendLine("");
            var V_cp = maxProofs.V_cp;
            sb.AppendLine("V_cp = maxProofs.V_cp;");

            if (V_cp != null)
            {
                sb.AppendLine("Assert.IsNotNull(V_cp);");
                sb.AppendLine("Assert.AreEqual(" + V_cp.dx.Value(Linear.mm).ToString(ci) + ", V_cp.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Alfa_90V.ToString(ci) + ", V_cp.Alfa_90V, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Alfa_cV.ToString(ci) + ", V_cp.Alfa_cV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Alfa_hV.ToString(ci) + ", V_cp.Alfa_hV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Alfa_p.ToString(ci) + ", V_cp.Alfa_p, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Alfa_sV.ToString(ci) + ", V_cp.Alfa_sV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Beta_V_c.ToString(ci) + ", V_cp.Beta_V_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Beta_V_cp.ToString(ci) + ", V_cp.Beta_V_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Beta_V_sc.ToString(ci) + ", V_cp.Beta_V_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.C_cr_V.Value(Linear.mm).ToString(ci) + ", V_cp.C_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.c1_.Value(Linear.mm).ToString(ci) + ", V_cp.c1_[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.GammaM_c.ToString(ci) + ", V_cp.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.GammaM_cp.ToString(ci) + ", V_cp.GammaM_cp, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + V_cp.GammaM_sc.ToString(ci) + ", V_cp.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.H_cr_V.Value(Linear.mm).ToString(ci) + ", V_cp.H_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.K5.ToString(ci) + ", V_cp.K5, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.NRk_c.Value(Pointload.kN).ToString(ci) + ", V_cp.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.Psi_reV.ToString(ci) + ", V_cp.Psi_reV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_cp.S_cr_V.Value(Linear.mm).ToString(ci) + ", V_cp.S_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.V0Rk_c.Value(Pointload.kN).ToString(ci) + ", V_cp.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VaEd.Value(Pointload.kN).ToString(ci) + ", V_cp.VaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRd_c.Value(Pointload.kN).ToString(ci) + ", V_cp.VRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRd_cp.Value(Pointload.kN).ToString(ci) + ", V_cp.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRd_sc.Value(Pointload.kN).ToString(ci) + ", V_cp.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRk_c.Value(Pointload.kN).ToString(ci) + ", V_cp.VRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRk_cp.Value(Pointload.kN).ToString(ci) + ", V_cp.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_cp.VRk_sc.Value(Pointload.kN).ToString(ci) + ", V_cp.VRk_sc[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(V_cp);");
            }

            sb.AppendLine("//Stahlversagen - Verbindung Schiene/Anker");
            sb.AppendLine("");
            // Same pattern for V_sc, assigned and null-checked before its shear fields.
            var V_sc = maxProofs.V_sc;
            sb.AppendLine("V_sc = maxProofs.V_sc;");

            if (V_sc != null)
            {
                sb.AppendLine("Assert.IsNotNull(V_sc);");
                sb.AppendLine("Assert.AreEqual(" + V_sc.dx.Value(Linear.mm).ToString(ci) + ", V_sc.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Alfa_90V.ToString(ci) + ", V_sc.Alfa_90V, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Alfa_cV.ToString(ci) + ", V_sc.Alfa_cV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Alfa_hV.ToString(ci) + ", V_sc.Alfa_hV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Alfa_p.ToString(ci) + ", V_sc.Alfa_p, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Alfa_sV.ToString(ci) + ", V_sc.Alfa_sV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Beta_V_c.ToString(ci) + ", V_sc.Beta_V_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Beta_V_cp.ToString(ci) + ", V_sc.Beta_V_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Beta_V_sc.ToString(ci) + ", V_sc.Beta_V_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.C_cr_V.Value(Linear.mm).ToString(ci) + ", V_sc.C_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.c1_.Value(Linear.mm).ToString(ci) + ", V_sc.c1_[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.GammaM_c.ToString(ci) + ", V_sc.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.GammaM_cp.ToString(ci) + ", V_sc.GammaM_cp, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + V_sc.GammaM_sc.ToString(ci) + ", V_sc.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.H_cr_V.Value(Linear.mm).ToString(ci) + ", V_sc.H_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.K5.ToString(ci) + ", V_sc.K5, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.NRk_c.Value(Pointload.kN).ToString(ci) + ", V_sc.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.Psi_reV.ToString(ci) + ", V_sc.Psi_reV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_sc.S_cr_V.Value(Linear.mm).ToString(ci) + ", V_sc.S_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.V0Rk_c.Value(Pointload.kN).ToString(ci) + ", V_sc.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VaEd.Value(Pointload.kN).ToString(ci) + ", V_sc.VaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRd_c.Value(Pointload.kN).ToString(ci) + ", V_sc.VRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRd_cp.Value(Pointload.kN).ToString(ci) + ", V_sc.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRd_sc.Value(Pointload.kN).ToString(ci) + ", V_sc.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRk_c.Value(Pointload.kN).ToString(ci) + ", V_sc.VRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRk_cp.Value(Pointload.kN).ToString(ci) + ", V_sc.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_sc.VRk_sc.Value(Pointload.kN).ToString(ci) + ", V_sc.VRk_sc[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(V_sc);");
            }

            sb.AppendLine("//Betonversagen - Betonkantenbruch");
            sb.AppendLine("");
            // Same pattern for V_c, the last shear entry in this region.
            var V_c = maxProofs.V_c;
            sb.AppendLine("V_c = maxProofs.V_c;");

            if (V_c != null)
            {
                sb.AppendLine("Assert.IsNotNull(V_c);");
                sb.AppendLine("Assert.AreEqual(" + V_c.dx.Value(Linear.mm).ToString(ci) + ", V_c.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c.Alfa_90V.ToString(ci) + ", V_c.Alfa_90V, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Alfa_cV.ToString(ci) + ", V_c.Alfa_cV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Alfa_hV.ToString(ci) + ", V_c.Alfa_hV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Alfa_p.ToString(ci) + ", V_c.Alfa_p, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Alfa_sV.ToString(ci) + ", V_c.Alfa_sV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Beta_V_c.ToString(ci) + ", V_c.Beta_V_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Beta_V_cp.ToString(ci) + ", V_c.Beta_V_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.Beta_V_sc.ToString(ci) + ", V_c.Beta_V_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.C_cr_V.Value(Linear.mm).ToString(ci) + ", V_c.C_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c.c1_.Value(Linear.mm).ToString(ci) + ", V_c.c1_[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c.GammaM_c.ToString(ci) + ", V_c.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.GammaM_cp.ToString(ci) + ", V_c.GammaM_cp, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + V_c.GammaM_sc.ToString(ci) + ", V_c.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.H_cr_V.Value(Linear.mm).ToString(ci) + ", V_c.H_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c.K5.ToString(ci) + ", V_c.K5, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.NRk_c.Value(Pointload.kN).ToString(ci) + ", V_c.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.Psi_reV.ToString(ci) + ", V_c.Psi_reV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c.S_cr_V.Value(Linear.mm).ToString(ci) + ", V_c.S_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c.V0Rk_c.Value(Pointload.kN).ToString(ci) + ", V_c.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VaEd.Value(Pointload.kN).ToString(ci) + ", V_c.VaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRd_c.Value(Pointload.kN).ToString(ci) + ", V_c.VRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRd_cp.Value(Pointload.kN).ToString(ci) + ", V_c.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRd_sc.Value(Pointload.kN).ToString(ci) + ", V_c.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRk_c.Value(Pointload.kN).ToString(ci) + ", V_c.VRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRk_cp.Value(Pointload.kN).ToString(ci) + ", V_c.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c.VRk_sc.Value(Pointload.kN).ToString(ci) + ", V_c.VRk_sc[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(V_c);");
            }

            sb.AppendLine("#endregion");

            // The three interaction entries share one field set. Each compares dx, Beta and all
            // nine combined ratios, whichever pair the entry is named after.
            sb.AppendLine("#region Interaktion Ankerzug- und querzugbeanspruchung");
            sb.AppendLine("");
            var Nc_Vcp_Interaction = maxProofs.Nc_Vcp_Interaction;
            sb.AppendLine("Nc_Vcp_Interaction = maxProofs.Nc_Vcp_Interaction;");
            if (Nc_Vcp_Interaction != null)
            {
                sb.AppendLine("Assert.IsNotNull(Nc_Vcp_Interaction);");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.dx.Value(Linear.mm).ToString(ci) + ", Nc_Vcp_Interaction.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.Beta.ToString(ci) + ", Nc_Vcp_Interaction.Beta, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc_BetaVc.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc_BetaVc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc_BetaVcp.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc_BetaVcp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc15_BetaVc15.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc15_BetaVc15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNc15_BetaVcp15.ToString(ci) + ", Nc_Vcp_Interaction.BetaNc15_BetaVcp15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.BetaNsc2_BetaVsc2.ToString(ci) + ", Nc_Vcp_Interaction.BetaNsc2_BetaVsc2, 0.0001); ");
                // The two minimum values are compared as the proof stores them. The writer does
                // not recompute them from the ratios above.
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2, 0.0001); ");

            }
            else
            {
                sb.AppendLine("Assert.IsNull(Nc_Vcp_Interaction);");
            }

            sb.AppendLine("");
            // Same eleven values for Nc_Vc_Interaction.
            var Nc_Vc_Interaction = maxProofs.Nc_Vc_Interaction;
            sb.AppendLine("Nc_Vc_Interaction = maxProofs.Nc_Vc_Interaction;");
            if (Nc_Vc_Interaction != null)
            {
                sb.AppendLine("Assert.IsNotNull(Nc_Vc_Interaction);");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.dx.Value(Linear.mm).ToString(ci) + ", Nc_Vc_Interaction.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.Beta.ToString(ci) + ", Nc_Vc_Interaction.Beta, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc_BetaVc.ToString(ci) + ", Nc_Vc_Interaction.BetaNc_BetaVc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc_BetaVcp.ToString(ci) + ", Nc_Vc_Interaction.BetaNc_BetaVcp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nc_Vc_Interaction.BetaNc_BetaVcp_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc15_BetaVc15.ToString(ci) + ", Nc_Vc_Interaction.BetaNc15_BetaVc15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNc15_BetaVcp15.ToString(ci) + ", Nc_Vc_Interaction.BetaNc15_BetaVcp15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.BetaNsc2_BetaVsc2.ToString(ci) + ", Nc_Vc_Interaction.BetaNsc2_BetaVsc2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nc_Vc_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nc_Vc_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nc_Vc_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2, 0.0001); ");

            }
            else
            {
                sb.AppendLine("Assert.IsNull(Nc_Vc_Interaction);");
            }

            sb.AppendLine("");
            // Same eleven values again for Nsc_Vsc_Interaction.
            var Nsc_Vsc_Interaction = maxProofs.Nsc_Vsc_Interaction;
            sb.AppendLine("Nsc_Vsc_Interaction = maxProofs.Nsc_Vsc_Interaction;");
            if (Nsc_Vsc_Interaction != null)
            {
                sb.AppendLine("Assert.IsNotNull(Nsc_Vsc_Interaction);");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.dx.Value(Linear.mm).ToString(ci) + ", Nsc_Vsc_Interaction.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.Beta.ToString(ci) + ", Nsc_Vsc_Interaction.Beta, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc_BetaVc.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc_BetaVc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc_BetaVcp.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc_BetaVcp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc_BetaVcp_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc15_BetaVc15.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc15_BetaVc15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNc15_BetaVcp15.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNc15_BetaVcp15, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2.ToString(ci) + ", Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2.ToString(ci) + ", Nsc_Vsc_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + Nsc_Vsc_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2.ToString(ci) + ", Nsc_Vsc_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2, 0.0001); ");

            }
            else
            {
                sb.AppendLine("Assert.IsNull(Nsc_Vsc_Interaction);");
            }

            sb.AppendLine("#endregion");

            sb.AppendLine("#region Lastparallel zum Rand");
            sb.AppendLine("//Betonversagen - Betonkantenbruch");
            sb.AppendLine("");
            // V_c_90 uses the shear field set of the previous region, placed in its own region for
            // load parallel to the edge.
            var V_c_90 = maxProofs.V_c_90;
            sb.AppendLine("V_c_90 = maxProofs.V_c_90;");

            if (V_c_90 != null)
            {
                sb.AppendLine("Assert.IsNotNull(V_c_90);");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.dx.Value(Linear.mm).ToString(ci) + ", V_c_90.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Alfa_90V.ToString(ci) + ", V_c_90.Alfa_90V, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Alfa_cV.ToString(ci) + ", V_c_90.Alfa_cV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Alfa_hV.ToString(ci) + ", V_c_90.Alfa_hV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Alfa_p.ToString(ci) + ", V_c_90.Alfa_p, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Alfa_sV.ToString(ci) + ", V_c_90.Alfa_sV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Beta_V_c.ToString(ci) + ", V_c_90.Beta_V_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Beta_V_cp.ToString(ci) + ", V_c_90.Beta_V_cp, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Beta_V_sc.ToString(ci) + ", V_c_90.Beta_V_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.C_cr_V.Value(Linear.mm).ToString(ci) + ", V_c_90.C_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.c1_.Value(Linear.mm).ToString(ci) + ", V_c_90.c1_[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.GammaM_c.ToString(ci) + ", V_c_90.GammaM_c, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.GammaM_cp.ToString(ci) + ", V_c_90.GammaM_cp, 0.0001);");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.GammaM_sc.ToString(ci) + ", V_c_90.GammaM_sc, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.H_cr_V.Value(Linear.mm).ToString(ci) + ", V_c_90.H_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.K5.ToString(ci) + ", V_c_90.K5, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.NRk_c.Value(Pointload.kN).ToString(ci) + ", V_c_90.NRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.Psi_reV.ToString(ci) + ", V_c_90.Psi_reV, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.S_cr_V.Value(Linear.mm).ToString(ci) + ", V_c_90.S_cr_V[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.V0Rk_c.Value(Pointload.kN).ToString(ci) + ", V_c_90.V0Rk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VaEd.Value(Pointload.kN).ToString(ci) + ", V_c_90.VaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRd_c.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRd_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRd_cp.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRd_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRd_sc.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRd_sc[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRk_c.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRk_c[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRk_cp.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRk_cp[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_c_90.VRk_sc.Value(Pointload.kN).ToString(ci) + ", V_c_90.VRk_sc[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(V_c_90);");
            }

            sb.AppendLine("#endregion");

            // The fire entries N_fi_a, V_fi_a and N_V_fi_a_Interaction each compare dx, the three
            // ratios, and the four forces Nad, NRd_fi_a, Vad and VRd_fi_a in kN.
            sb.AppendLine("#region Brandbeanspruchung");
            sb.AppendLine("//Zug - Brandbeanspruchung");
            sb.AppendLine("");
            var N_fi_a = maxProofs.N_fi_a;
            sb.AppendLine("N_fi_a = maxProofs.N_fi_a;");

            if (N_fi_a != null)
            {
                sb.AppendLine("Assert.IsNotNull(N_fi_a);");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.dx.Value(Linear.mm).ToString(ci) + ", N_fi_a.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.BetaNdfia2_BetaVdfia2.ToString(ci) + ", N_fi_a.BetaNdfia2_BetaVdfia2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.BetaNRd_fi_a.ToString(ci) + ", N_fi_a.BetaNRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.BetaVRd_fi_a.ToString(ci) + ", N_fi_a.BetaVRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.Nad.Value(Pointload.kN).ToString(ci) + ", N_fi_a.Nad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.NRd_fi_a.Value(Pointload.kN).ToString(ci) + ", N_fi_a.NRd_fi_a[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.Vad.Value(Pointload.kN).ToString(ci) + ", N_fi_a.Vad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_fi_a.VRd_fi_a.Value(Pointload.kN).ToString(ci) + ", N_fi_a.VRd_fi_a[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(N_fi_a);");
            }

            sb.AppendLine("//Querzug - Brandbeanspruchung");
            sb.AppendLine("");
            // Same eight fire values for V_fi_a.
            var V_fi_a = maxProofs.V_fi_a;
            sb.AppendLine("V_fi_a = maxProofs.V_fi_a;");

            if (V_fi_a != null)
            {
                sb.AppendLine("Assert.IsNotNull(V_fi_a);");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.dx.Value(Linear.mm).ToString(ci) + ", V_fi_a.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.BetaNdfia2_BetaVdfia2.ToString(ci) + ", V_fi_a.BetaNdfia2_BetaVdfia2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.BetaNRd_fi_a.ToString(ci) + ", V_fi_a.BetaNRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.BetaVRd_fi_a.ToString(ci) + ", V_fi_a.BetaVRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.Nad.Value(Pointload.kN).ToString(ci) + ", V_fi_a.Nad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.NRd_fi_a.Value(Pointload.kN).ToString(ci) + ", V_fi_a.NRd_fi_a[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.Vad.Value(Pointload.kN).ToString(ci) + ", V_fi_a.Vad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + V_fi_a.VRd_fi_a.Value(Pointload.kN).ToString(ci) + ", V_fi_a.VRd_fi_a[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(V_fi_a);");
            }

            sb.AppendLine("//Querzug - Brandbeanspruchung");
            sb.AppendLine("");
            // The third fire entry is the interaction one and compares the same eight values as
            // the two above it.
            var N_V_fi_a_Interaction = maxProofs.N_V_fi_a_Interaction;
            sb.AppendLine("N_V_fi_a_Interaction = maxProofs.N_V_fi_a_Interaction;");

            if (N_V_fi_a_Interaction != null)
            {
                sb.AppendLine("Assert.IsNotNull(N_V_fi_a_Interaction);");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.dx.Value(Linear.mm).ToString(ci) + ", N_V_fi_a_Interaction.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2.ToString(ci) + ", N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.BetaNRd_fi_a.ToString(ci) + ", N_V_fi_a_Interaction.BetaNRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.BetaVRd_fi_a.ToString(ci) + ", N_V_fi_a_Interaction.BetaVRd_fi_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.Nad.Value(Pointload.kN).ToString(ci) + ", N_V_fi_a_Interaction.Nad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.NRd_fi_a.Value(Pointload.kN).ToString(ci) + ", N_V_fi_a_Interaction.NRd_fi_a[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.Vad.Value(Pointload.kN).ToString(ci) + ", N_V_fi_a_Interaction.Vad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + N_V_fi_a_Interaction.VRd_fi_a.Value(Pointload.kN).ToString(ci) + ", N_V_fi_a_Interaction.VRd_fi_a[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(N_V_fi_a_Interaction);");
            }

            sb.AppendLine("#endregion");

            sb.AppendLine("#region Ermüdungsnachweis");
            sb.AppendLine("//Ermüdungsnachweis");
            sb.AppendLine("");
            // DeltaN compares dx, the ratio BetaDeltaNRd_a, and DeltaNad and DeltaNRd_a in kN.
            var DeltaN = maxProofs.DeltaN;
            sb.AppendLine("DeltaN = maxProofs.DeltaN;");

            if (DeltaN != null)
            {
                sb.AppendLine("Assert.IsNotNull(DeltaN);");
                sb.AppendLine("Assert.AreEqual(" + DeltaN.dx.Value(Linear.mm).ToString(ci) + ", DeltaN.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + DeltaN.BetaDeltaNRd_a.ToString(ci) + ", DeltaN.BetaDeltaNRd_a, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + DeltaN.DeltaNad.Value(Pointload.kN).ToString(ci) + ", DeltaN.DeltaNad[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + DeltaN.DeltaNRd_a.Value(Pointload.kN).ToString(ci) + ", DeltaN.DeltaNRd_a[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(DeltaN);");
            }

            sb.AppendLine("#endregion");

            sb.AppendLine("#region Bewehrung");
            sb.AppendLine("//Zusätzliche rechnerische Bewehrung");
            sb.AppendLine("");
            // The reinforcement entry compares only six values: dx, a, Beta, ds, NaEd and VaEd.
            // That is far fewer than the SupplementaryReinforcement section writes for each
            // anchor.
            var SupplementaryReinforcement = maxProofs.SupplementaryReinforcement;
            sb.AppendLine("SupplementaryReinforcement = maxProofs.SupplementaryReinforcement;");

            if (SupplementaryReinforcement != null)
            {
                sb.AppendLine("Assert.IsNotNull(SupplementaryReinforcement);");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.dx.Value(Linear.mm).ToString(ci) + ", SupplementaryReinforcement.dx[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.a.Value(Linear.mm).ToString(ci) + ", SupplementaryReinforcement.a[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.Beta.ToString(ci) + ", SupplementaryReinforcement.Beta, 0.0001); ");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.ds.Value(Linear.mm).ToString(ci) + ", SupplementaryReinforcement.ds[Linear.mm], 0.0001); //[mm]");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.NaEd.Value(Pointload.kN).ToString(ci) + ", SupplementaryReinforcement.NaEd[Pointload.kN], 0.0001); //[kN]");
                sb.AppendLine("Assert.AreEqual(" + SupplementaryReinforcement.VaEd.Value(Pointload.kN).ToString(ci) + ", SupplementaryReinforcement.VaEd[Pointload.kN], 0.0001); //[kN]");
            }
            else
            {
                sb.AppendLine("Assert.IsNull(SupplementaryReinforcement);");
            }

            // This closes the last region. AnchorProofs then appends a blank line before the next
            // anchor's block.
            sb.AppendLine("#endregion");
        }


    }
}
