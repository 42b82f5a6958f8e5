/*
 * Builds the shear anchor reactions for one load position: for step k, each point load is shifted
 * by dx[k] from getDxList and fed into a LoadDistribution. The three builders share this pattern
 * and differ only in which loads count: signed, absolute, or positive only. Each one begins with
 * CreateNewAnchorReactionList and returns the distribution's AnchorReaction.
 */
using SellaVia.Math;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common.Strategies
{
    public partial class MovementLoadsStrategy : MovementLoadsStrategyBase, IMovementLoadsStrategy
    {
        protected IFactoryService factoryService;
        protected IAnchorProofStrategy anchorProofStrategy;

        #region Constructor

        /// <summary>
        /// Resolves IFactoryService here, while the base resolves ICalculationService from the same
        /// application service.
        /// </summary>
        public MovementLoadsStrategy(IApplicationService applicationService, IAnchorProofStrategy anchorProofStrategy)
            : base(applicationService)
        {
            this.anchorProofStrategy = anchorProofStrategy;
            this.factoryService = applicationService.GetService<IFactoryService>();
        }

        #endregion

        /// <summary>
        /// Keeps each load's sign; loads within 0.0001 N of zero are skipped so they never enter
        /// the distribution.
        /// </summary>
        protected List<double> CreateShearAnchorReactions(ICalculationModel calculationModel, LoadDistribution loadDistribution, List<double> dx, int k)
        {
            loadDistribution.CreateNewAnchorReactionList();

            for (int i = 0; i < calculationModel.Pointloads.Count; i++)
            {
                double load = calculationModel.Pointloads[i].Vd[SellaVia.Measurement.Pointload.N];

                if (Math.Abs(load) > 0.0001)
                {
                    // Shifted position, e.g. a load at x = 200 mm with dx[k] = -50 is placed at
                    // 150 mm.
                    double openLength = calculationModel.Pointloads[i].x[SellaVia.Measurement.Linear.mm] + dx[k];
                    loadDistribution.Calculation(load, openLength);
                }
            }

            return loadDistribution.AnchorReaction;
        }

        protected List<double> CreateAbsShearAnchorReactions(ICalculationModel calculationModel, LoadDistribution loadDistribution, List<double> dx, int k)
        {
            loadDistribution.CreateNewAnchorReactionList();

            for (int i = 0; i < calculationModel.Pointloads.Count; i++)
            {
                // A load of -400 N enters as +400 N, so opposing loads add up instead of
                // cancelling.
                double load = Math.Abs(calculationModel.Pointloads[i].Vd[SellaVia.Measurement.Pointload.N]);

                if (load > 0.0001)
                {
                    double openLength = calculationModel.Pointloads[i].x[SellaVia.Measurement.Linear.mm] + dx[k];
                    loadDistribution.Calculation(load, openLength);
                }
            }

            return loadDistribution.AnchorReaction;
        }

        protected List<double> CreateGTnullShearAnchorReactions(ICalculationModel calculationModel, LoadDistribution loadDistribution, List<double> dx, int k)
        {
            loadDistribution.CreateNewAnchorReactionList();

            for (int i = 0; i < calculationModel.Pointloads.Count; i++)
            {
                double load = calculationModel.Pointloads[i].Vd[SellaVia.Measurement.Pointload.N];
                // Only loads above 0.0001 N count, so a -400 N load is dropped entirely.
                if (load > 0.0001)
                {
                    double openLength = calculationModel.Pointloads[i].x[SellaVia.Measurement.Linear.mm] + dx[k];
                    loadDistribution.Calculation(load, openLength);
                }
            }

            return loadDistribution.AnchorReaction;
        }
    }
}
