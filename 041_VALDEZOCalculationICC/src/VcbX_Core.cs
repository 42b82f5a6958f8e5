/*
 * Evaluates a concrete-edge check for each anchor of a rail under the summed longitudinal load
 * Nxd, but only when that sum's sign matches an end edge marked present: negative with E1,
 * positive with E2. Proof reads geometry and material from the view controller's model. It derives
 * an equivalent diameter and one effective length per anchor, builds reference and actual areas
 * and several reduction factors, and multiplies them into a resistance. The load is shared over at
 * most three anchors, counted from the loaded end. Each anchor then receives a new Vcb_xICC
 * holding all intermediate values and its ratio Beta.
 */
using System.Linq;
using System.Collections.Generic;
using System;

using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Contracts;

using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.Calculation.ICC
{
    internal class VcbX_Core
    {
        #region Felder und Eigenschaften

        private IValueKernelICC valueKernel;
        private IApplicationService applicationService;
        #endregion Felder und Eigenschaften

        #region Konstruktoren

        /// <summary>
        /// The value kernel is looked up once here and reused by every Proof call.
        /// </summary>
        public VcbX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }

        #endregion Konstruktoren

        #region Methoden

        public void Proof(IRail rail, ICalculationModel model)
        {
            // Geometry and material come from the view controller's model, which is expected to be
            // an IPosition; the rail itself supplies anchors, length, profile name and material.
            IPosition positionBase = ((IController)this.applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;

            #region Berechnung Beta für von der Kante wegweisende Kräfte

            // d0 stays 0 when the first anchor's geometry is none of the three handled types; only
            // the first anchor is inspected.
            double d0 = 0;

            if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryI)
            {
                double w = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).Width[Linear.mm];
                double hef = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).ShaftDepth[Linear.mm];
                // For I-shaped geometry d0 is the diameter of a circle with the same second moment
                // of area as a Width by ShaftDepth rectangle, (64/π · w·hef³/12)^0.25; e.g. w =
                // 10, hef = 20 gives about 19.2 mm.
                d0 = Math.Pow(((w * Math.Pow(hef, 3) / 12) * 64 / Math.PI), 0.25);
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryR)
            {
                d0 = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryR).ShaftDiameter[Linear.mm];
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryB6)
            {
                d0 = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryB6).ShaftDiameter[Linear.mm];
            }

            double hef1 = valueKernel.getHef(rail, rail.Properties.Material)[Linear.mm];
            // The concrete value is scaled by 0.006895, and df enters the resistance only through
            // its square root.
            double df = Convert.ToDouble(positionBase.Material.Concrete) * 0.006895;

            // Rails whose name contains HZA-R always use 8·d0; all others are capped by the
            // kernel's hef, e.g. hef1 = 100 and d0 = 16 gives min(100, 128) = 100.
            double l_hef = (((rail.Name.Contains("HZA-R"))) ? (8 * d0) : Math.Min(hef1, 8 * d0));

            // -1 marks an absent side edge; later steps test c >= 0 to tell a present edge from an
            // absent one.
            double c11 = -1;
            double c12 = -1;
            double[] bcr_V_x1 = new double[rail.Anchors.Count];
            double[] bcr_V_x2 = new double[rail.Anchors.Count];
            double[] lv_effektiv = new double[rail.Anchors.Count];

            if (positionBase.Geometry.EdgeC11) { c11 = positionBase.Geometry.c11[Linear.mm]; }
            if (positionBase.Geometry.EdgeC12) { c12 = positionBase.Geometry.c12[Linear.mm]; }

            // Both end distances start at this large value and are replaced only for edges marked
            // present.
            const double dinfinity = 1.7976931348623156e+305;
            double e1v = dinfinity;
            double e2v = dinfinity;

            // Sum of Nxd over all point loads in kN; its sign decides which end edge is loaded.
            double sumnvl = model.Pointloads.Sum(n => n.Nxd[Pointload.kN]);

            // && binds tighter than ||, so the check goes on only for a negative sum with E1 or a
            // positive sum with E2. Otherwise Proof returns and leaves the anchors' existing Vcb_x
            // proofs untouched. Past this point exactly one of BlechkanteFolge and Zugkraft is
            // true.
            if (!(sumnvl < 0 && positionBase.Geometry.EdgeE1 || sumnvl > 0 && positionBase.Geometry.EdgeE2))
            {
                return;
            }

            #region Kräfte wegweisend von Rand E1 oder E2

            // Schritt 1: von Kraft wegweisend
            // Bestimme ctifference [Becker 178, Bild III-9.15]
            // Ermittle rand.c[Linear.mm] - from ["c11"] sind die Randabstände.
            // Rand1 ist die Blechkante
            if (positionBase.Geometry.EdgeE1)
            {
                e1v = positionBase.Geometry.e1[Linear.mm];
            }
            if (positionBase.Geometry.EdgeE2)
            {
                e2v = positionBase.Geometry.e2[Linear.mm];
            }

            // Ermittle Höhe des Baukteils
            double ht0_5 = positionBase.Geometry.ComponentThickness[Linear.mm];

            // Schritt 2: Ist Blechkante der Folge?
            bool BlechkanteFolge = (sumnvl < 0) && positionBase.Geometry.EdgeE1;

            // Schritt 4: Zugkraft wegweisend?
            bool Zugkraft = (sumnvl > 0) && positionBase.Geometry.EdgeE2;

            // Randbedingungen bestimmen für c1, c2 (je Rand), h, Kraftwegweisende Kanten

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // bcr_V_x1 und x2 für alle Ankerpunkte berechnen

                bcr_V_x1[i] = e1v + rail.Anchors[i].x[Linear.mm];
                // bcr_V_x2 measures from the other end: e2 plus rail length minus x, e.g. e2 = 50,
                // length = 500, x = 100 gives 450.
                bcr_V_x2[i] = e2v + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm];

                // Schritt 5: Kräfte wegweisen und bilden von einer Kante
                if (BlechkanteFolge)
                {
                    // Absatz 10.1 stellt zwei Bemessungswege Typ a) und Typ b) bereit (siehe ETAG-001-05-2013 Absatz 7.1(i))
                    // Fall a) und b) sind gecheckt

                    // Fall a)
                    // Falls alle Randbedingungen gegeben sind (c11, c12 und h)
                    if (positionBase.Geometry.EdgeC11 && (c11 < 1.5 * bcr_V_x1[i]) &&
                        positionBase.Geometry.EdgeC12 && (c12 < 1.5 * bcr_V_x1[i]) &&
                         ht0_5 < 1.5 * bcr_V_x1[i])
                    {
                        // All three limits are set and smaller than 1.5·bcr, so the length drops
                        // to the largest of c11, c12 and h divided by 1.5, never above bcr; e.g.
                        // bcr = 200, c11 = 150, c12 = 120, h = 240 gives max(100, 80, 160) = 160.
                        lv_effektiv[i] = Math.Min(bcr_V_x1[i], Math.Max(Math.Max(c11 / 1.5, c12 / 1.5), ht0_5 / 1.5));
                    }

                    // Freie Randbedingung, umlaufend min 150mm
                    else
                    {
                        // If any side edge is missing or any limit reaches 1.5·bcr, the full
                        // distance is used unreduced.
                        lv_effektiv[i] = bcr_V_x1[i];
                    }
                }
                else if (Zugkraft)
                {
                    // Fall a)
                    // Falls alle Randbedingungen gegeben sind (c11, c12 und h)
                    if (positionBase.Geometry.EdgeC11 && (c11 < 1.5 * bcr_V_x2[i]) &&
                        positionBase.Geometry.EdgeC12 && (c12 < 1.5 * bcr_V_x2[i]) &&
                        ht0_5 < 1.5 * bcr_V_x2[i])
                    {
                        // Same reduction as for E1, here with the distance measured from E2.
                        lv_effektiv[i] = Math.Min(bcr_V_x2[i], Math.Max(Math.Max(c11 / 1.5, c12 / 1.5), ht0_5 / 1.5));
                    }

                    // Freie Randbedingung, umlaufend min 150mm
                    else
                    {
                        lv_effektiv[i] = bcr_V_x2[i];
                    }
                }
            }

            #endregion

            #endregion

            #region Betonversagen

            double[] Vb_x = new double[rail.Anchors.Count];

            // Normal-weight concrete uses 1; any other weight takes the material's
            // ModificationFactorLambda.
            double phi_cracked = (positionBase.Material.ConcreteWeight == EConcreteWeight.Normal) ? 1 : positionBase.Material.ModificationFactorLambda;

            // VCONCRERE_BOLT_X - Vb (A.5.2.3 ETAG 001-15) SEITE 488 für untere Material
            double ckontrolv = Math.Min(3.7, 0.6 * Math.Pow(l_hef / d0, 0.2) * Math.Sqrt(d0)) * phi_cracked * Math.Sqrt(df);
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The basic value grows with lv^1.5, its coefficient is capped at 3.7 before the
                // material factors, and the /1000 scales it to the kN value stored on the proof.
                Vb_x[i] = ckontrolv * Math.Pow(lv_effektiv[i], 1.5) / 1000;
            }

            // VCONCREMAX_BOLT_X - Vb (A.5.2.3 ETAG 001-15) SEITE 488 für untere Material
            // in mm2
            double[] Avco = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Reference area is 4.5·lv², e.g. lv = 160 gives 115200 mm².
                Avco[i] = 4.5 * Math.Pow(lv_effektiv[i], 2);
            }

            // Abstände
            double[] Avc = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                double ca1 = (c11 >= 0) ? Math.Min(c11, 1.5 * lv_effektiv[i]) : 1.5 * lv_effektiv[i];
                double ca2 = (c12 >= 0) ? Math.Min(c12, 1.5 * lv_effektiv[i]) : 1.5 * lv_effektiv[i];
                // Each side contributes its edge distance capped at 1.5·lv, or the full 1.5·lv
                // when that edge is absent, and the depth is capped the same way. With lv = 160,
                // c11 = 150, no c12 and h = 240 this gives (150 + 240)·240 = 93600 mm², a ratio of
                // 0.8125 to Avco.
                Avc[i] = (ca1 + ca2) * Math.Min(ht0_5, 1.5 * lv_effektiv[i]);
            }

            // AVCV die von der Blechkante wegweisende Kraft bewirkt, geteilt durch AVCO
            double[] avcdivavco = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                avcdivavco[i] = Avc[i] / Avco[i];
            }

            double[] Psi_edV = new double[rail.Anchors.Count];
            // Psi_edV
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The factor is 1 with no side edges or when the nearer edge reaches 1.5·lv, with
                // a small tolerance for rounding. An absent edge is -1, so Math.Min picks it when
                // only one edge exists, and that case falls through to the single-edge branches.
                if (c11 < 0 && c12 < 0 || Math.Min(c11, c12) >= 1.5 * lv_effektiv[i] - 0.00001)
                {
                    Psi_edV[i] = 1;
                }
                else if (c11 >= 0 && c12 >= 0)
                {
                    // With both edges present the nearer one governs, e.g. c11 = 150, c12 = 200,
                    // lv = 160 gives 0.7 + 0.3·150/240 = 0.8875.
                    Psi_edV[i] = 0.7 + 0.3 * Math.Min(c11, c12) / (1.5 * lv_effektiv[i]);
                }
                else if (c11 >= 0)
                {
                    Psi_edV[i] = 0.7 + 0.3 * c11 / (1.5 * lv_effektiv[i]);
                }
                else if (c12 >= 0)
                {
                    Psi_edV[i] = 0.7 + 0.3 * c12 / (1.5 * lv_effektiv[i]);
                }
            }

            // Psi_cV
            double psicv = 1.0;
            // Cracked concrete takes the factor from the edge-failure type, non-cracked always
            // uses 1.4, and any other value keeps 1.0.
            switch (positionBase.Material.CrackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    // 0,3mm Breite
                    switch (positionBase.Material.ConcreteEdgeFailureType) // "Narrow Space Failure" not included
                    {
                        case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement: psicv = 1.0; break;                         // Lateral free
                        case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement: psicv = 1.2; break;                      // Lateral part 140
                        case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance: psicv = 1.4; break;         // Lateral part 150 plate two faces
                        case EConcreteEdgeFailureType.CalculatedReinforcement: psicv = 1.4; break;         // Lateral part 150 plate one side
                    }
                    break;

                case ECrackedConcreteType.NonCracked:
                    // Rissbreite > 0,3mm
                    psicv = 1.4;
                    break;

            }

            // Psi_hV
            double[] Psi_hV = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // A member thinner than 1.5·lv raises the factor to sqrt(1.5·lv/h), otherwise it
                // stays 1; e.g. lv = 160, h = 180 gives about 1.15.
                Psi_hV[i] = Math.Max(1, Math.Sqrt(1.5 * lv_effektiv[i] / ht0_5));
            }

            // Vcb_x
            double[] Vcb_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vcb_x[i] = avcdivavco[i] * Psi_edV[i] * psicv * Psi_hV[i] * Vb_x[i];
            }

            // The same strength-reduction factor applies to every anchor and is stored on each
            // proof.
            double PhicVStr = 0.7;
            // Ordinary: Phi_cV = 0.7

            double[] Phicv_x_Vcb_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Phicv_x_Vcb_x[i] = PhicVStr * Vcb_x[i];
            }

            // At most three anchors share the load.
            int nax2 = Math.Min(3, rail.Anchors.Count);
            // Falls der Blech an einer Randkante eingeschoben wird, kann die Formel nur in Ankerachse nax=3 benutzt werden.

            // Anker inklusive x - Kraefte
            List<double> xakrafttemp = new List<double>();
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                xakrafttemp.Add(rail.Anchors[i].x[Linear.mm]);
            }

            // These reads need at least two anchors on the rail; with fewer the index is out of
            // range.
            double Anker_2 = xakrafttemp[1];  // Anker 2
            double Anker_1 = xakrafttemp[0];  // Anker 1
            double Anker_vorletzter = xakrafttemp[rail.Anchors.Count - 1];
            double Anker_drittletzter = xakrafttemp[rail.Anchors.Count - 2];

            // Nvl teilen durch die Anzahl der Anker.
            // Absolutwert der Summer Nvl
            double vua = Math.Abs(model.Pointloads.Sum(n => n.Nxd[Pointload.kN]) / nax2);

            double[] vua_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // index counts anchors from the loaded end, from the first anchor when E1 governs
                // and otherwise from the last, and each anchor carries that many shares up to
                // nax2. E.g. four anchors and a sum of -30 kN give vua = 10 and 10, 20, 30, 30 kN,
                // while +30 kN with E2 gives 30, 30, 20, 10.
                int index = (BlechkanteFolge) ? i + 1 : rail.Anchors.Count - i;
                int minvalue = Math.Min(index, nax2);
                vua_x[i] = minvalue * vua;
            }

            // Auslastung
            double[] Verhdva_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Utilization per anchor: the load share over 0.7·Vcb_x.
                Verhdva_x[i] = vua_x[i] / Phicv_x_Vcb_x[i];
            }

            #endregion

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each anchor gets a fresh proof object that replaces the Vcb_x it held; ca2_red
                // records lv_effektiv.
                Vcb_xICC proof = new Vcb_xICC();
                (rail.Anchors[i].Proof as IAnchorProofICC).MaxProofs.Vcb_x = proof;

                proof.Beta = Verhdva_x[i];
                proof.AVc[Surface.mm2] = Avc[i];
                proof.AVco[Surface.mm2] = Avco[i];
                proof.AVc_Div_AVco = avcdivavco[i];
                proof.ca2_red[Linear.mm] = lv_effektiv[i];
                proof.Phi_cV = PhicVStr;
                proof.Phi_cV_x_Vcb_x[Pointload.kN] = Phicv_x_Vcb_x[i];
                proof.Psi_cV = psicv;
                proof.Psi_edV = Psi_edV[i];
                proof.Psi_hV = Psi_hV[i];
                proof.Vb_x[Pointload.kN] = Vb_x[i];
                proof.Vcb_x[Pointload.kN] = Vcb_x[i];
                proof.Vua_x[Pointload.kN] = vua_x[i];
            }
        }

        #endregion Methoden
    }
}
