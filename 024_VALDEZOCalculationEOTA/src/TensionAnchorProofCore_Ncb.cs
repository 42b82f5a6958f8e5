/*
 * Computes the concrete edge resistance of one tension-loaded anchor of a rail in two directions.
 * One direction uses c1, the smaller of c11 and c12; the other uses c2, a rail-end distance. Each
 * direction is checked only when its distance is below half the effective embedment depth. A basic
 * resistance is multiplied by spacing, corner and thickness factors, divided by the fixed partial
 * factor 1.5 and compared with the anchor load as Beta in a new NcbProof. Cal_Psi_ch_s_Nb_c1
 * provides the spacing factor toward c1 from the loads of neighbouring anchors.
 */
using SellaVia.Measurement;
using static SellaVia.Measurement.Linear;
using static SellaVia.Measurement.Distributedload;
using static SellaVia.Measurement.Pointload;
using static SellaVia.Measurement.Surface;
using VALDEZO.Contracts;
using System.Collections.Generic;
using System;

namespace VALDEZO.Calculation.EOTA
{
    internal class TensionAnchorProofCore_Ncb
    {
        private const double Gamma_Mc = 1.5;

        public TensionAnchorProofCore_Ncb()
        {

        }

        public INcbEOTA Proof(IRail rail, double gammaM_c, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement,
                              double fck_cube,
                              double c11, double c12, double c21, double c22,
                              List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double h, double fck_cyl)
        {
            double hef = rail.Properties.hef[mm];
            // A negative c11 or c12 is ignored; if both are negative, c1 stays at double.MaxValue
            // and its check never runs.
            double c1 = double.MaxValue;
            if (c11 >= 0)
            {
                c1 = Math.Min(c1, c11);
            }
            if (c12 >= 0)
            {
                c1 = Math.Min(c1, c12);
            }
            // Only the first anchor takes c21 and only the last takes c22, and a single anchor
            // takes both; for inner anchors c2 stays at double.MaxValue.
            double c2 = double.MaxValue;
            if (anchorIndex == 0)
            {
                c2 = Math.Min(c2, c21);
            }
            if (anchorIndex == rail.Anchors.Count - 1)
            {
                c2 = Math.Min(c2, c22);
            }
            // With hef = 100 mm, both distances must be at least 50 mm for the method to return
            // null.
            if (c1 >= 0.5 * hef && c2 >= 0.5 * hef)
            {
                return null;
            }

            NcbProof proof = new NcbProof();

            double k1 = 0;
            double Ah = rail.Anchors[0].Properties.Ah[mm2];

            double Na_Ed = anchorTensionLoads[anchorIndex];

            switch (crackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    k1 = 8.7;
                    break;

                case ECrackedConcreteType.NonCracked:
                    k1 = 12.2;
                    break;
            }

            // Example: h = 200 mm, hef = 100 mm and c1 = 40 mm give f = min(100, 80) = 80 mm. If
            // c1 is double.MaxValue, 2 * c1 becomes infinity and f is h - hef. The c2 branch uses
            // this same f.
            double f = Math.Min(h - hef, 2 * c1);

            proof.Gamma_Mc = Gamma_Mc;
            proof.Na_Ed.set_Value(N, Na_Ed);
            proof.f.set_Value(mm, f);
            proof.h.set_Value(mm, h);
            proof.hef.set_Value(mm, hef);
            proof.k5 = k1;
            proof.Ah.set_Value(mm2, Ah);
            proof.fck.set_Value(N_mm2, fck_cyl);//die Gleichung 5.12 wird über den Zylinderwert berechnet; Angabe des Wertes im Nachweis.

            if (c1 < 0.5 * hef)
            {
                // Example: k1 = 8.7, c1 = 40 mm, Ah = 400 mm² and fck_cyl = 25 N/mm² give 8.7 * 40
                // * 20 * 5 = 34800 N. With hef = 100 and f = 80, the thickness factor is
                // min(1.125, 1, 1) = 1. Each corner factor falls below 1 only where c21 or c22 is
                // less than 2 * c1.
                double N0Rk_cb = k1 * c1 * Math.Sqrt(Ah) * Math.Sqrt(fck_cyl);
                double Psi_s_Nb = Cal_Psi_ch_s_Nb_c1(c1, anchorPositions, anchorTensionLoads, anchorIndex);
                double Psi_c_Nb = Math.Min(Math.Pow(c21 / (2 * c1), 0.5), 1) * Math.Min(Math.Pow(c22 / (2 * c1), 0.5), 1);
                double Psi_h_Nb = Math.Min(Math.Min((hef + f) / (4 * c1), (2 * c1 + f) / (4 * c1)), 1);
                double NRk_cb = N0Rk_cb * Psi_s_Nb * Psi_c_Nb * Psi_h_Nb;
                double NRd_cb = NRk_cb / Gamma_Mc;
                double Beta = Na_Ed / NRd_cb;

                proof.c1.set_Value(mm, c1);
                proof.c21.set_Value(mm, c21);
                proof.c22.set_Value(mm, c22);
                proof.Psi_ch_s_Nb_c1 = Psi_s_Nb;
                proof.Psi_ch_c_Nb_c1 = Psi_c_Nb;
                proof.Psi_ch_h_Nb_c1 = Psi_h_Nb;
                proof.N0Rk_cb_c1.set_Value(N, N0Rk_cb);
                proof.NRk_cb_c1.set_Value(N, NRk_cb);
                proof.NRd_cb_c1.set_Value(N, NRd_cb);
                proof.Beta_c1 = Beta;
            } 

            if (c2 < 0.5 * hef)
            {
                double N0Rk_cb = k1 * c2 * Math.Sqrt(Ah) * Math.Sqrt(fck_cyl);
                // Toward c2 there is no neighbour reduction, and a negative c11 or c12 gives a
                // corner factor of 1.
                double Psi_s_Nb = 1;
                double Psi_c_Nb = (c11 < 0 ? 1 : Math.Min(Math.Pow(c11 / (2 * c2), 0.5), 1)) * (c12 < 0 ? 1 : Math.Min(Math.Pow(c12 / (2 * c2), 0.5), 1));
                double Psi_h_Nb = Math.Min(Math.Min((hef + f) / (4 * c2), (2 * c2 + f) / (4 * c2)), 1);
                double NRk_cb = N0Rk_cb * Psi_s_Nb * Psi_c_Nb * Psi_h_Nb;
                double NRd_cb = NRk_cb / Gamma_Mc;
                double Beta = Na_Ed / NRd_cb;

                proof.c2.set_Value(mm, c2);
                proof.c11.set_Value(mm, c11);
                proof.c12.set_Value(mm, c12);
                proof.Psi_ch_s_Nb_c2 = Psi_s_Nb;
                proof.Psi_ch_c_Nb_c2 = Psi_c_Nb;
                proof.Psi_ch_h_Nb_c2 = Psi_h_Nb;
                proof.N0Rk_cb_c2.set_Value(N, N0Rk_cb);
                proof.NRk_cb_c2.set_Value(N, NRk_cb);
                proof.NRd_cb_c2.set_Value(N, NRd_cb);
                proof.Beta_c2 = Beta;
            }

            return proof;
        }

        public double Cal_Psi_ch_s_Nb_c1(double c1, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            // An anchor without load returns 1 without looking at its neighbours.
            if (anchorTensionLoads[anchorIndex] == 0)
            {
                return 1;
            }
            else
            {
                // Neighbours count within 4 * c1 on either side. With positions in ascending
                // order, the first loop finds the leftmost anchor in range, at the latest the
                // checked anchor itself, and the second loop finds the rightmost.
                double s_cr_N = 4 * c1;
                int i_start = -1;//Anfangsanker, der innerhalb des Einflussbereiches beginnt 
                int i_end = -1;//Endanker, der innerhalb des Einflussbereiches endet

                for (int i = 0; i < anchorPositions.Count; i++)
                {
                    if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_N)
                    {
                        i_start = i;
                        i_end = i;
                        break;
                    }
                }

                for (int i = i_start + 1; i < anchorPositions.Count; i++)
                {
                    if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_N)
                    {
                        i_end = i;
                        continue;
                    }
                }

                double sum = 0;
                double Na_Ed_i = anchorTensionLoads[anchorIndex];
                for (int i = i_start; i <= i_end; i++)
                {
                    if (i == anchorIndex)
                    {
                        continue;
                    }
                    else
                    {
                        double s_i = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                        double N_i = Math.Max(anchorTensionLoads[i], 0);//zugkraft des zu betrachtenden Ankers, muss >= 0 sein, da die Bestimmung des Psi_ch_s_Nb_c1 einer effektive Breite entspricht, der Zug aber, der den Spalt öffnet aus dem gesamte Ankerbrett stammt
                        // Each neighbour adds (1 - s_i / s_cr_N) raised to Gamma_Mc (1.5), times
                        // its load relative to the checked anchor. Example: c1 = 40 mm gives
                        // s_cr_N = 160 mm, so one neighbour 80 mm away with equal load adds
                        // 0.5^1.5 ≈ 0.354 and the factor becomes 1 / 1.354 ≈ 0.739.
                        sum = sum + Math.Pow(1 - s_i / s_cr_N, Gamma_Mc) * N_i / Na_Ed_i;
                    }
                }
                return 1 / (1 + sum);
            }
        }
    }
}
