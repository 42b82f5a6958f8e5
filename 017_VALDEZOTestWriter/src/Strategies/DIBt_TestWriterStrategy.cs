/*
 * Builds, as text, the source of a regression test for a DIBt rail calculation. It reads the
 * current position's inputs and the computed proof results, then appends C# statements that
 * recreate those inputs, start the calculation and assert the same results. CreateText is the
 * entry point: it calls the input writers and then the result writers in a fixed order, and all of
 * them append to the shared builder sb. Inputs come from position, and expected results come from
 * the ICalculationService fetched through applicationService, so results must already be present
 * when the text is created. The emitted statements use identifiers such as position, calculation
 * and factoryService, which the generated test has to provide.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using Measurement = SellaVia.Measurement;

namespace VALDEZO.TestWriter.Strategies
{
    /// <summary>
    /// Test-writer strategy for the DIBt proof. The builder sb, the position, the culture object ci
    /// and applicationService it works with are not declared here; they come from the base class.
    /// </summary>
    internal class DIBt_TestWriterStrategy : TestWriterStrategyBase
    {
        #region Constructors

        /// <summary>
        /// Hands the service to the base class. RailProof and BoltsProof later use it to fetch the
        /// calculation results.
        /// </summary>
        public DIBt_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Writes the whole test body. Order matters: inputs are assigned before the emitted
        /// calculation.Start() call. RailProof must come before BoltsProof, because the generated
        /// bolt section reuses the calculationService variable declared in the rail section. The
        /// region lines are text inside the generated test. The last line appends a lone closing
        /// brace to that text.
        /// </summary>
        protected override void CreateText()
        {
            Header("DIBt_Test");
            sb.AppendLine("#region Eingabe");
            //Methode für die Position
            Geometry();
            Material();
            Rail();
            Bolt();
            Loads();
            sb.AppendLine("#endregion");

            sb.AppendLine("//------------------------------------------------------------------------------------");
            sb.AppendLine("//Berechnung durchführen");
            // The generated test runs its own calculation here. Every assertion that follows
            // compares those fresh results with the values captured now.
            sb.AppendLine("calculation.Start();");
            sb.AppendLine("");

            sb.AppendLine("#region Ergebnisse");
            //Methode für die Schienenergenisse
            RailProof();
            //Methode für die Schraubenergenisse
            BoltsProof();

            sb.AppendLine("");
            sb.AppendLine("#endregion");
            sb.AppendLine("}");
        }

        #endregion

        #region Private Methode

        /// <summary>
        /// Emits thickness, the four edge distances, concrete cover and rail pair settings, all
        /// lengths in millimetres through the Linear.mm indexer. Each edge flag is written together
        /// with its distance. The distance is written even when the flag is false, so the stored
        /// value is reproduced either way.
        /// </summary>
        private void Geometry()
        {
            sb.AppendLine("//---- Geometrie");
            sb.AppendLine("//Bauteildicke");
            sb.AppendLine("position.Geometry.ComponentThickness[Linear.mm] = " + position.Geometry.ComponentThickness[Linear.mm] + ";");

            sb.AppendLine("//Randabstand Lastrichtung");
            // Boolean.ToString yields True or False; lower-casing turns it into the C# literals
            // true and false. The same pattern is used for every flag in this writer.
            sb.AppendLine("position.Geometry.EdgeC11 = " + position.Geometry.EdgeC11.ToString().ToLower() + ";");
            sb.AppendLine("position.Geometry.c11[Linear.mm] = " + position.Geometry.c11[Linear.mm] + ";");

            sb.AppendLine("//Randabstand lastabgewande Seite");
            sb.AppendLine("position.Geometry.EdgeC12 = " + position.Geometry.EdgeC12.ToString().ToLower() + ";");
            sb.AppendLine("position.Geometry.c12[Linear.mm] = " + position.Geometry.c12[Linear.mm] + ";");

            sb.AppendLine("//Randabstand senkrecht zur Lastrichtung");
            sb.AppendLine("position.Geometry.EdgeE1 = " + position.Geometry.EdgeE1.ToString().ToLower() + ";");
            sb.AppendLine("position.Geometry.e1[Linear.mm] = " + position.Geometry.e1[Linear.mm] + ";");

            sb.AppendLine("//Randabstand senkrecht zur lastabgewande Seite");
            sb.AppendLine("position.Geometry.EdgeE2 = " + position.Geometry.EdgeE2.ToString().ToLower() + ";");
            sb.AppendLine("position.Geometry.e2[Linear.mm] = " + position.Geometry.e2[Linear.mm] + ";");

            sb.AppendLine("//Betondeckung");
            sb.AppendLine("position.Geometry.ConcreteCoverBack[Linear.mm] = " + position.Geometry.ConcreteCoverBack[Linear.mm] + ";");

            sb.AppendLine("//Schienenpaar");
            sb.AppendLine("position.Geometry.RailPairUsed = " + position.Geometry.RailPairUsed.ToString().ToLower() + ";");

            // The margin is only emitted for a rail pair; without one, the generated test does not
            // assign RailPairMargin at all.
            if (position.Geometry.RailPairUsed)
            {
                sb.AppendLine("position.Geometry.RailPairMargin[Linear.mm] = " + position.Geometry.RailPairMargin[Linear.mm] + ";");
            }

            sb.AppendLine();
        }

        /// <summary>
        /// Emits the concrete grade, the reinforcement flag and the fire settings.
        /// </summary>
        private void Material()
        {
            sb.AppendLine("//---- Material");
            sb.AppendLine("//Beton");
            // The concrete value is wrapped in double quotes to form a string literal; its text is
            // inserted as is, without escaping.
            sb.AppendLine("position.Material.Concrete = \"" + position.Material.Concrete + "\";");

            sb.AppendLine("//Eigenschaft bewehrter Beton");
            sb.AppendLine("position.Material.IsReinforcedConcrete = " + position.Material.IsReinforcedConcrete.ToString().ToLower() + ";");

            sb.AppendLine("//Brandschutz");
            // Enum values are written as TypeName.MemberName, which relies on ToString returning
            // the member's name.
            sb.AppendLine("position.FireProtection.FireResistance = EFireResistance." + position.FireProtection.FireResistance + ";");

            // FireExposure is written only when a fire rating other than None is set. BoltsProof
            // uses the same condition to decide whether the fire asserts are emitted.
            if (position.FireProtection.FireResistance != EFireResistance.None)
            {
                sb.AppendLine("position.FireProtection.FireExposure = EFireExposure." + position.FireProtection.FireExposure + ";");
            }

            sb.AppendLine();
        }

        /// <summary>
        /// Emits the rail profile name, profile type, rolling type, material and length.
        /// </summary>
        private void Rail()
        {
            sb.AppendLine("//---- Schiene");
            sb.AppendLine("position.Rail.Profil = \"" + position.Rail.Profil + "\";");
            sb.AppendLine("//Schienentyp");
            sb.AppendLine("position.Rail.RailProfileType = ERailProfileType." + position.Rail.RailProfileType + ";");
            sb.AppendLine("//warmgewalzt oder kaltgewalzt");

            // When exactly Hot and Cold are both set, the combination is written out as an
            // explicit bitwise OR. This avoids relying on ToString of a combined value, which need
            // not be a single member name. Every other value goes through the general branch
            // below.
            if (position.Rail.RolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                sb.AppendLine("position.Rail.RolledType = ERolledType.Hot | ERolledType.Cold;");
            }
            else
            {
                sb.AppendLine("position.Rail.RolledType = ERolledType." + position.Rail.RolledType + ";");
            }

            sb.AppendLine("//Material");
            sb.AppendLine("position.Rail.Material = ERailMaterial." + position.Rail.Material + ";");
            sb.AppendLine("//Schienenlänge");
            sb.AppendLine("position.Rail.IsStandardLength = " + position.Rail.IsStandardLength.ToString().ToLower() + ";");
            // The length is written whether or not IsStandardLength is set.
            sb.AppendLine("position.Rail.Length[Linear.mm] = " + position.Rail.Length[Linear.mm] + ";");

            sb.AppendLine();
        }

        /// <summary>
        /// Emits diameter, length, strength class, material, clamping length and stand-off data for
        /// the bolt.
        /// </summary>
        private void Bolt()
        {
            sb.AppendLine("//---- Schraube");
            sb.AppendLine("//Schraubendurchmesser");

            // Concatenating NaN would produce text that is not a valid C# expression, so the
            // literal double.NaN is emitted instead.
            if (double.IsNaN(position.Bolt.Diameter[Linear.mm]))
            {
                sb.AppendLine("position.Bolt.Diameter[Linear.mm] = double.NaN;");
            }
            else
            {
                sb.AppendLine("position.Bolt.Diameter[Linear.mm] = " + position.Bolt.Diameter[Linear.mm] + ";");
            }

            sb.AppendLine("//Schraubenlänge");
            sb.AppendLine("position.Bolt.Length[Linear.mm] = " + position.Bolt.Length[Linear.mm] + ";");
            sb.AppendLine("//Schraubenfestigkeit");

            // None is not written by name. The generated test assigns the enum's default value
            // instead.
            if (position.Bolt.StrengthClass == EBoltStrengthClass.None)
            {
                sb.AppendLine("position.Bolt.StrengthClass = default(EBoltStrengthClass);");
            }
            else
            {
                sb.AppendLine("position.Bolt.StrengthClass = EBoltStrengthClass." + position.Bolt.StrengthClass + ";");
            }

            sb.AppendLine("position.Bolt.Material = EBoltMaterial." + position.Bolt.Material + ";");
            sb.AppendLine("//Klemmlänge");
            sb.AppendLine("position.Bolt.IsClampingLength = " + position.Bolt.IsClampingLength.ToString().ToLower() + ";");
            // ClampingLength is written even when IsClampingLength is false. Likewise, LeverArm
            // and DegreeOfRestraint below are written regardless of IsStandOffFixing.
            sb.AppendLine("position.Bolt.ClampingLength[Linear.mm] = " + position.Bolt.ClampingLength[Linear.mm] + ";");
            sb.AppendLine("//Abstandsmontage");
            sb.AppendLine("position.Bolt.IsStandOffFixing = " + position.Bolt.IsStandOffFixing.ToString().ToLower() + ";");
            sb.AppendLine("position.Bolt.LeverArm[Linear.mm] = " + position.Bolt.LeverArm[Linear.mm] + ";");
            sb.AppendLine("position.Bolt.DegreeOfRestraint = " + position.Bolt.DegreeOfRestraint + ";");
            sb.AppendLine();
        }

        /// <summary>
        /// Emits the load block, whose shape depends on two switches. LoadType chooses between
        /// characteristic values (separate g and q components plus the two load factors) and design
        /// values (d suffix). LoadInputType chooses between the single SimpleLoad and the list of
        /// point loads. The load corridor is written in every case.
        /// </summary>
        private void Loads()
        {
            sb.AppendLine("//---- Lasten");
            // Clearing first means the generated list holds only the loads added by the Add calls
            // below, in the same order as captured here.
            sb.AppendLine("position.Loads.Pointloads.Clear();");

            //Lastart charakteristisch oder Bemessungswert
            sb.AppendLine("position.Loads.LoadType = ELoadType." + position.Loads.LoadType + ";");
            sb.AppendLine("position.Loads.AdditionalLoadProof = EAdditionalLoadProof." + position.Loads.AdditionalLoadProof + ";");
            sb.AppendLine("position.Loads.LoadInputType = ELoadInputType." + position.Loads.LoadInputType + ";");

            // Only characteristic takes this branch; every other LoadType value falls to the
            // design branch.
            if (position.Loads.LoadType == ELoadType.characteristic)
            {
                if (position.Loads.LoadInputType == ELoadInputType.Simple)
                {
                    // SimpleLoad is read through the ICharacteristicLoad interface. The generated
                    // lines repeat the same cast so their assignments target the same interface
                    // members.
                    ICharacteristicLoad load = position.Loads.SimpleLoad;
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Nkg[Pointload.kN] = " + load.Nkg[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Nkq[Pointload.kN] = " + load.Nkq[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Nxkg[Pointload.kN] = " + load.Nxkg[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Nxkq[Pointload.kN] = " + load.Nxkq[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Vkg[Pointload.kN] = " + load.Vkg[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Vkq[Pointload.kN] = " + load.Vkq[Pointload.kN] + ";");
                    sb.AppendLine("((ICharacteristicLoad)position.Loads.SimpleLoad).Delta_N[Pointload.kN] = " + load.Delta_N[Pointload.kN] + ";");
                    sb.AppendLine();
                }
                else
                {
                    // One block per list entry, labelled from 1 in the emitted comment line; with
                    // three loads the labels are 1., 2. and 3.
                    for (var i = 0; i < position.Loads.Pointloads.Count; i++)
                    {
                        // Entries must implement ICharacteristicLoad; otherwise the direct cast
                        // throws InvalidCastException.
                        var load = (ICharacteristicLoad)position.Loads.Pointloads[i];
                        sb.AppendLine("//- " + (i + 1) + ". Last");
                        // Only the first block declares the local with its type; later blocks
                        // reassign it, so the generated scope has a single load variable. With two
                        // loads the text reads "ICharacteristicLoad load = ..." and then "load =
                        // ...". An empty list emits no block and no declaration.
                        sb.AppendLine((i == 0 ? "ICharacteristicLoad " : string.Empty) + "load = factoryService.createCharacteristicLoad();");
                        sb.AppendLine("load.s[Linear.mm] = " + load.s[Linear.mm] + ";");
                        sb.AppendLine("load.Nkg[Pointload.kN] = " + load.Nkg[Pointload.kN] + ";");
                        sb.AppendLine("load.Nkq[Pointload.kN] = " + load.Nkq[Pointload.kN] + ";");
                        sb.AppendLine("load.Nxkg[Pointload.kN] = " + load.Nxkg[Pointload.kN] + ";");
                        sb.AppendLine("load.Nxkq[Pointload.kN] = " + load.Nxkq[Pointload.kN] + ";");
                        sb.AppendLine("load.Vkg[Pointload.kN] = " + load.Vkg[Pointload.kN] + ";");
                        sb.AppendLine("load.Vkq[Pointload.kN] = " + load.Vkq[Pointload.kN] + ";");
                        sb.AppendLine("load.Delta_N[Pointload.kN] = " + load.Delta_N[Pointload.kN] + ";");
                        sb.AppendLine("position.Loads.Pointloads.Add(load);");
                        sb.AppendLine();
                    }
                }

                //Teilsicherheitsbeiwerte eigene gamma
                sb.AppendLine("//Teilsicherheitsbeiwerte");
                // The dead and live load factors are written only in the characteristic branch;
                // design values carry none.
                sb.AppendLine("position.Loads.DeadLoadFactor = " + position.Loads.DeadLoadFactor + ";");
                sb.AppendLine("position.Loads.LiveLoadFactor = " + position.Loads.LiveLoadFactor + ";");
            }
            else
            {
                //Bemessungswert
                if (position.Loads.LoadInputType == ELoadInputType.Simple)
                {
                    // Same pattern as the characteristic simple load, through the IDesignLoad
                    // interface and with the d-suffixed members.
                    IDesignLoad load = position.Loads.SimpleLoad;
                    sb.AppendLine("((IDesignLoad)position.Loads.SimpleLoad).Nd[Pointload.kN] = " + load.Nd[Pointload.kN] + ";");
                    sb.AppendLine("((IDesignLoad)position.Loads.SimpleLoad).Nxd[Pointload.kN] = " + load.Nxd[Pointload.kN] + ";");
                    sb.AppendLine("((IDesignLoad)position.Loads.SimpleLoad).Vd[Pointload.kN] = " + load.Vd[Pointload.kN] + ";");
                    sb.AppendLine("((IDesignLoad)position.Loads.SimpleLoad).Delta_N[Pointload.kN] = " + load.Delta_N[Pointload.kN] + ";");
                    sb.AppendLine();
                }
                else
                {
                    for (var i = 0; i < position.Loads.Pointloads.Count; i++)
                    {
                        // Unlike the characteristic branch, the element is used without a cast for
                        // s, Nd, Nxd, Vd and Delta_N.
                        var load = position.Loads.Pointloads[i];
                        sb.AppendLine("//- " + (i + 1) + ". Last");
                        // Same declare-once pattern as above: the first block declares IDesignLoad
                        // load, and later blocks only reassign it.
                        sb.AppendLine((i == 0 ? "IDesignLoad " : string.Empty) + "load = factoryService.createDesignLoad();");
                        sb.AppendLine("load.s[Linear.mm] = " + load.s[Linear.mm] + ";");
                        sb.AppendLine("load.Nd[Pointload.kN] = " + load.Nd[Pointload.kN] + ";");
                        sb.AppendLine("load.Nxd[Pointload.kN] = " + load.Nxd[Pointload.kN] + ";");
                        sb.AppendLine("load.Vd[Pointload.kN] = " + load.Vd[Pointload.kN] + ";");
                        sb.AppendLine("load.Delta_N[Pointload.kN] = " + load.Delta_N[Pointload.kN] + ";");
                        sb.AppendLine("position.Loads.Pointloads.Add(load);");
                        sb.AppendLine();
                    }
                }
            }

            //Lastverschiebung
            sb.AppendLine("//Lastverschiebung");
            // The corridor type, maximum movement and step width are written for both load types
            // and both input modes.
            sb.AppendLine("position.Loads.LoadCorridor.LoadCorridorType = ELoadCorridorType." + position.Loads.LoadCorridor.LoadCorridorType + ";");
            sb.AppendLine("position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] = " + position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] + ";");
            sb.AppendLine("position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] = " + position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] + ";");
            sb.AppendLine();
        }

        /// <summary>
        /// Emits assertions for the selected rail's DIBt proof. These cover overall success, the
        /// number of proof points, then for each point its success flag and, depending on its
        /// runtime interface, the single-load or load-pair values. Expected numbers are taken from
        /// the live result now; the generated code reads the same path after its own calculation.
        /// </summary>
        private void RailProof()
        {
            sb.AppendLine("//RailProof");
            // The selected rail's proof must be an IRailProofDIBt. Otherwise the as-cast yields
            // null and the first member access on proof throws NullReferenceException.
            var proof = applicationService.GetService<ICalculationService>().SelectedRail.Proof as IRailProofDIBt;
            // BoltsProof's generated lines depend on this declaration of calculationService.
            sb.AppendLine("ICalculationService calculationService = ApplicationServices.getService<ICalculationService>();");
            sb.AppendLine("IRailProofDIBt proof = calculationService.SelectedRail.Proof as IRailProofDIBt;");
            sb.AppendLine("Assert.AreEqual(" + proof.IsSuccessful.ToString().ToLower() + ",proof.IsSuccessful);");
            // Asserting the count first makes a count mismatch fail the generated test before any
            // indexed access into ProofPoints.
            sb.AppendLine("Assert.AreEqual(" + proof.ProofPoints.Count + ",proof.ProofPoints.Count);");

            for (var i = 0; i < proof.ProofPoints.Count; i++)
            {
                var point = proof.ProofPoints[i];

                // The point variable is declared on the first pass and only reassigned afterwards,
                // so the generated scope holds a single proofPoint.
                if (i == 0)
                {
                    sb.AppendLine("IProofPoint proofPoint = proof.ProofPoints[" + i + "];");
                }
                else
                {
                    sb.AppendLine("proofPoint = proof.ProofPoints[" + i + "];");
                }

                sb.AppendLine("Assert.AreEqual(" + point.IsSuccessful.ToString().ToLower() + ",proofPoint.IsSuccessful);");

                // The two type checks are independent. A point implementing both interfaces gets
                // both blocks; a point implementing neither gets only its success assert.
                if (point is IRailProofPointDIBtSingleLoad)
                {
                    var single = point as IRailProofPointDIBtSingleLoad;

                    // With simple input, each matching point also asserts that SimpleLoad.Type is
                    // unchanged, so this line repeats once per such point.
                    if (position.Loads.LoadInputType == ELoadInputType.Simple)
                    {
                        sb.AppendLine("Assert.AreEqual(ESimpleLoadType." + position.Loads.SimpleLoad.Type + ",position.Loads.SimpleLoad.Type);");
                    }

                    sb.AppendLine("IRailProofPointDIBtSingleLoad proofPointSingleLoad = proofPoint as IRailProofPointDIBtSingleLoad;");
                    // Numbers are compared with an absolute tolerance of 0.001. ToString(ci)
                    // formats each expected value with the culture object ci.
                    sb.AppendLine("Assert.AreEqual(" + single.BetaFRd + ",proofPointSingleLoad.BetaFRd,0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.FEd[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.FEd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.FRd[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.FRd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.Delta_N[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.Load.Delta_N[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.Nd[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.Load.Nd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.Nxd[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.Load.Nxd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.s[Linear.mm].ToString(ci) + ",proofPointSingleLoad.Load.s[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.Vd[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.Load.Vd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.Load.x[Linear.mm].ToString(ci) + ",proofPointSingleLoad.Load.x[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.zulDeltaN[Pointload.kN].ToString(ci) + ",proofPointSingleLoad.zulDeltaN[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + single.BetaDeltaN.ToString(ci) + ",proofPointSingleLoad.BetaDeltaN,0.001);");
                }

                if (point is IRailProofPointDIBtLoadPair)
                {
                    var pair = point as IRailProofPointDIBtLoadPair;

                    if (position.Loads.LoadInputType == ELoadInputType.Simple)
                    {
                        sb.AppendLine("Assert.AreEqual(ESimpleLoadType." + position.Loads.SimpleLoad.Type + ",position.Loads.SimpleLoad.Type);");
                    }

                    sb.AppendLine("IRailProofPointDIBtLoadPair proofPointLoadPair = proofPoint as IRailProofPointDIBtLoadPair;");
                    // For the pair, each quantity is asserted for Load1 and Load2 side by side,
                    // along with spacing values b1, b2 and p and the maximum FEdmax.
                    sb.AppendLine("Assert.AreEqual(" + pair.BetaFRd + ",proofPointLoadPair.BetaFRd,0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.b1[Linear.mm].ToString(ci) + ",proofPointLoadPair.b1[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.b2[Linear.mm].ToString(ci) + ",proofPointLoadPair.b2[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.FEd1[Pointload.kN].ToString(ci) + ",proofPointLoadPair.FEd1[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.FEd2[Pointload.kN].ToString(ci) + ",proofPointLoadPair.FEd2[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.FEdmax[Pointload.kN].ToString(ci) + ",proofPointLoadPair.FEdmax[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.FRd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.FRd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.p[Linear.mm].ToString(ci) + ",proofPointLoadPair.p[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.Delta_N[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load1.Delta_N[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.Delta_N[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load2.Delta_N[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.Nd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load1.Nd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.Nd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load2.Nd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.Nxd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load1.Nxd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.Nxd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load2.Nxd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.Vd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load1.Vd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.Vd[Pointload.kN].ToString(ci) + ",proofPointLoadPair.Load2.Vd[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.s[Linear.mm].ToString(ci) + ",proofPointLoadPair.Load1.s[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.s[Linear.mm].ToString(ci) + ",proofPointLoadPair.Load2.s[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load1.x[Linear.mm].ToString(ci) + ",proofPointLoadPair.Load1.x[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.Load2.x[Linear.mm].ToString(ci) + ",proofPointLoadPair.Load2.x[Linear.mm],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.zulDeltaN[Pointload.kN].ToString(ci) + ",proofPointLoadPair.zulDeltaN[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + pair.BetaDeltaN.ToString(ci) + ",proofPointLoadPair.BetaDeltaN,0.001);");
                }

                sb.AppendLine("");
            }
        }

        /// <summary>
        /// Emits assertions for the bolt proof held in BoltProofTotal.SelectedProof. It reads the
        /// same DIBt proof as RailProof and has the same precondition on its type. The generated
        /// code declares railProof and boltProof from calculationService, which the rail section
        /// declared earlier.
        /// </summary>
        private void BoltsProof()
        {
            sb.AppendLine("//BoltProof");
            var proof = applicationService.GetService<ICalculationService>().SelectedRail.Proof as IRailProofDIBt;
            // SelectedProof may be null; this is checked below before any of its members are read.
            var selected = proof.BoltProofTotal.SelectedProof;
            sb.AppendLine("IRailProofDIBt railProof = calculationService.SelectedRail.Proof as IRailProofDIBt;");
            sb.AppendLine("IBoltProofDIBt boltProof = railProof.BoltProofTotal.SelectedProof;");

            // With no selected bolt proof, only the two declarations are emitted and no bolt
            // asserts follow.
            if (!(selected is null))
            {
                sb.AppendLine("Assert.AreEqual(" + selected.IsSuccessful.ToString(ci).ToLower() + ",boltProof.IsSuccessful);");
                sb.AppendLine("Assert.AreEqual(" + selected.Bolt.Geometry.Diameter[Linear.mm].ToString(ci) + ",boltProof.Bolt.Geometry.Diameter[Linear.mm],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Bolt.Geometry.Length[Linear.mm].ToString(ci) + ",boltProof.Bolt.Geometry.Length[Linear.mm],0.001);");
                // Bolt and profile names are compared as quoted string literals; their text is
                // inserted without escaping.
                sb.AppendLine("Assert.AreEqual(\"" + selected.Bolt.Name.ToString(ci) + "\",boltProof.Bolt.Name);");
                sb.AppendLine("Assert.AreEqual(\"" + selected.Bolt.Profile.Name.ToString(ci) + "\",boltProof.Bolt.Profile.Name);");
                sb.AppendLine("Assert.AreEqual(" + selected.Beta.ToString(ci) + ",boltProof.Beta,0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.BetaFRd.ToString(ci) + ",boltProof.BetaFRd,0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.BetaMRd.ToString(ci) + ",boltProof.BetaMRd,0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.BetaNEd.ToString(ci) + ",boltProof.BetaNEd,0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.FEd[Pointload.kN].ToString(ci) + ",boltProof.FEd[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.FRd[Pointload.kN].ToString(ci) + ",boltProof.FRd[Pointload.kN],0.001);");
                // Moments are read and compared in kNm through the PointMoment.kNm indexer, while
                // forces use Pointload.kN and lengths Linear.mm.
                sb.AppendLine("Assert.AreEqual(" + selected.MEd[PointMoment.kNm].ToString(ci) + ",boltProof.MEd[PointMoment.kNm],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.MRd[PointMoment.kNm].ToString(ci) + ",boltProof.MRd[PointMoment.kNm],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.NRd[Pointload.kN].ToString(ci) + ",boltProof.NRd[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.x[Linear.mm].ToString(ci) + ",boltProof.x[Linear.mm],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.Delta_N[Pointload.kN].ToString(ci) + ",boltProof.Load.Delta_N[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.Nd[Pointload.kN].ToString(ci) + ",boltProof.Load.Nd[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.Nxd[Pointload.kN].ToString(ci) + ",boltProof.Load.Nxd[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.Vd[Pointload.kN].ToString(ci) + ",boltProof.Load.Vd[Pointload.kN],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.s[Linear.mm].ToString(ci) + ",boltProof.Load.s[Linear.mm],0.001);");
                sb.AppendLine("Assert.AreEqual(" + selected.Load.x[Linear.mm].ToString(ci) + ",boltProof.Load.x[Linear.mm],0.001);");

                //Brandschutz
                if (position.FireProtection.FireResistance != EFireResistance.None)
                {
                    sb.AppendLine("//BoltProof-Brandschutz");
                    // The fire results FFR, zulFFR and BetaFFR use the same 0.001 tolerance as the
                    // other bolt values.
                    sb.AppendLine("Assert.AreEqual(" + selected.FFR[Pointload.kN].ToString(ci) + ",boltProof.FFR[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + selected.zulFFR[Pointload.kN].ToString(ci) + ",boltProof.zulFFR[Pointload.kN],0.001);");
                    sb.AppendLine("Assert.AreEqual(" + selected.BetaFFR.ToString(ci) + ",boltProof.BetaFFR,0.001);");
                }
            }

        }

        #endregion
    }
}
