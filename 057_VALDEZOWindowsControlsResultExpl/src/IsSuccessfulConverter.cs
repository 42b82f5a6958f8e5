/*
 * Picks a brush for a rail or bolt shown in the result explorer: red when a linked proof failed or
 * the bolt diameter falls outside an allowed range, black otherwise. A rail is judged from its own
 * proof. For a bolt, Convert reads the rail currently selected in the calculation service and
 * picks one of four checks by the type of that rail's proof. The checks read shared state from the
 * service at each call, such as the selected rail, the bolt proof total and the calculation
 * variants. The brush therefore follows whatever the service holds when the binding refreshes, not
 * only the bound value.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    public class IsSuccessfulConverter : IValueConverter
    {
        /// <summary>
        /// Fetched once in the constructor and read on every conversion; its current selection
        /// drives the bolt checks.
        /// </summary>
        ICalculationService calculationService;

        public IsSuccessfulConverter()
        {
            calculationService = ApplicationServices.getService<ICalculationService>();
        }



        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A rail whose proof failed is red; a rail that passes falls through the bolt branch
            // and ends black.
            IRail rail = (value as IRail);
            if (rail != null && (!rail.Proof.IsSuccessful)) return Brushes.Red;

            IBolt bolt = (value as IBolt);
            // Without a selected rail there is nothing to check a bolt against, so it stays black.
            if (bolt != null && calculationService.SelectedRail != null)
            {

                // rail is the bound value cast to IRail, so for a plain bolt it is null; the ETAD,
                // ICC and EOTA checks replace it with the selected rail, and the DIBt check never
                // uses it. A proof of none of these four types leaves the bolt black.
                if (calculationService.SelectedRail.Proof is IRailProofETAD)
                {
                    return GetBrushForBoltProof_ETAD(rail, bolt);
                }
                else if (calculationService.SelectedRail.Proof is IRailProofDIBt)
                {
                    return GetBrushForBoltProof_DIBt(rail, bolt);
                }
                else if (calculationService.SelectedRail.Proof is IRailProofICC)
                {
                    return GetBrushForBoltProof_ICC(rail, bolt);
                }
                else if (calculationService.SelectedRail.Proof is IRailProofEOTA)
                {
                    return GetBrushForBoltProof_EOTA(rail, bolt);
                }
            }

            return Brushes.Black;
        }

        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// Checks run in a fixed order and the first failure returns red: the fire exposure range,
        /// then the fatigue loading range (each only when that total exists), then the bolt proof
        /// total range, then each per-load proof.
        /// </summary>
        private Brush GetBrushForBoltProof_ETAD(IRail rail, IBolt bolt)
        {
            rail = calculationService.SelectedRail;
            IRailProofETAD railProof = (rail.Proof.getAs<IRailProofETAD>());

            if (railProof.FireExposureRailProofTotal != null)
            {
                // A missing bound counts as a failure. The diameter passes within 0.001 of each
                // bound in SI units: with min 0.012 and max 0.020, a diameter of 0.0115 gives
                // -0.0005, which is not below -0.001, so it passes, while 0.0105 gives -0.0015 and
                // is red.
                if (railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            if (railProof.FatigueLoadingRailProofTotal != null)
            {
                if (railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            // The bolt range and per-load proofs come from the service's bolt proof total, not
            // from the rail proof.
            IBoltProofTotalETAD boltProof = (calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>());

            if (boltProof.MinBoltDiameterforProofIsSuccessful == null || boltProof.MaxBoltDiameterforProofIsSuccessful == null ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                return Brushes.Red;

            // A load case that has no proof for this bolt counts as failed, the same as an
            // unsuccessful proof.
            if (boltProof.BoltProofsPerLoad.Where(n =>
                {
                    IBoltProofETAD proof = n.GetBoltProof(bolt);
                    return proof == null || proof.IsSuccessful == false;
                }).Any())
                return Brushes.Red;


            return Brushes.Black;
        }

        /// <summary>
        /// Unlike the other checks, this one ignores the selected rail and scans the selected rail
        /// of every calculation variant. Any failed proof in any load case whose bolt matches this
        /// bolt's diameter turns the brush red.
        /// </summary>
        private Brush GetBrushForBoltProof_DIBt(IRail rail, IBolt bolt)
        {

            IList<ICalculationVariant> calculationVariantsList = calculationService.CalculationVariations as IList<ICalculationVariant>;
            for (int variantIndex = 0; variantIndex < calculationVariantsList.Count; variantIndex++)
            {
                IRailProofDIBt proof = calculationVariantsList[variantIndex].SelectedRail.Proof as IRailProofDIBt;

                for (int i = 0; i < proof.BoltProofTotal.ProofsPerLoad.Count; i++)
                {
                    for (int j = 0; j < proof.BoltProofTotal.ProofsPerLoad[i].Proofs.Count; j++)
                    {
                        // Bolts are matched by diameter in millimetres, not by identity: 12.0005
                        // and 12.0 differ by 0.0005, which is under 0.001, so they match. Every
                        // proof for that size counts.
                        if (Math.Abs(proof.BoltProofTotal.ProofsPerLoad[i].Proofs[j].Bolt.Geometry.Diameter.Value(Linear.mm) -
                            bolt.Geometry.Diameter.Value(Linear.mm)) < 0.0010)
                        {
                            // The first failing match returns at once; the remaining variants and
                            // loads are not examined.
                            if (proof.BoltProofTotal.ProofsPerLoad[i].Proofs[j].IsSuccessful == false)
                            {
                                return Brushes.Red;
                            }
                        }
                    }
                }
            }

            return Brushes.Black;
        }


        /// <summary>
        /// Follows the same order and tolerances as the ETAD check, using the ICC proof interfaces.
        /// </summary>
        private Brush GetBrushForBoltProof_ICC(IRail rail, IBolt bolt)
        {
            rail = calculationService.SelectedRail;
            IRailProofICC railProof = (rail.Proof.getAs<IRailProofICC>());

            if (railProof.FireExposureRailProofTotal != null)
            {
                if (railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            if (railProof.FatigueLoadingRailProofTotal != null)
            {
                if (railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            IBoltProofTotalICC boltProof = (calculationService.BoltProofTotal.getAs<IBoltProofTotalICC>());

            // A bolt outside the range allowed by the ICC bolt proof total is red, even when both
            // rail totals passed.
            if (boltProof.MinBoltDiameterforProofIsSuccessful == null || boltProof.MaxBoltDiameterforProofIsSuccessful == null ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                return Brushes.Red;

            if (boltProof.BoltProofsPerLoad.Where(n =>
            {
                // A missing proof for this bolt in any load case counts as failed.
                IBoltProofICC proof = n.GetBoltProof(bolt);
                return proof == null || proof.IsSuccessful == false;
            }).Any())
                return Brushes.Red;


            return Brushes.Black;
        }

        /// <summary>
        /// Follows the same order and tolerances as the ETAD check, using the EOTA proof
        /// interfaces.
        /// </summary>
        private Brush GetBrushForBoltProof_EOTA(IRail rail, IBolt bolt)
        {
            rail = calculationService.SelectedRail;
            IRailProofEOTA railProof = (rail.Proof.getAs<IRailProofEOTA>());

            if (railProof.FireExposureRailProofTotal != null)
            {
                if (railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            if (railProof.FatigueLoadingRailProofTotal != null)
            {
                if (railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful == null || railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful == null ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                        (bolt.Geometry.Diameter.ValueSI - railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                    return Brushes.Red;
            }

            IBoltProofTotalEOTA boltProof = (calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>());

            // A null minimum or maximum diameter makes the bolt red before any diameter comparison
            // is made.
            if (boltProof.MinBoltDiameterforProofIsSuccessful == null || boltProof.MaxBoltDiameterforProofIsSuccessful == null ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MinBoltDiameterforProofIsSuccessful.ValueSI) < -0.001 ||
                    (bolt.Geometry.Diameter.ValueSI - boltProof.MaxBoltDiameterforProofIsSuccessful.ValueSI) > 0.001)
                return Brushes.Red;

            if (boltProof.BoltProofsPerLoad.Where(n =>
            {
                // A missing proof for this bolt in any load case counts as failed.
                IBoltProofEOTA proof = n.GetBoltProof(bolt);
                return proof == null || proof.IsSuccessful == false;
            }).Any())
                return Brushes.Red;


            // Black is reached only when all range checks and all per-load proofs passed.
            return Brushes.Black;
        }
    }
}
