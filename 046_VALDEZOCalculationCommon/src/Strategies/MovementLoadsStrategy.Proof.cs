using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common.Strategies
{
    public partial class MovementLoadsStrategy
    {
        /// <summary>
        /// Moves the point loads along the rail, at most MaxLoadMovement to each side and never
        /// past the first or last anchor, and proves the anchors for every shift: tension from Nd,
        /// shear from Vd and, for fatigue, the load range from Delta_N.
        /// </summary>
        public virtual void Proof(IRail rail, ICalculationModel model)
        {
            anchorProofStrategy.CalculationModel = model;
            if (model.Pointloads.Count == 0)
                return;

            LoadDistribution loadDistribution = new LoadDistribution();
            loadDistribution.Init(rail);

            double left = Math.Min(maxLoadMovement, model.Pointloads[0].x[Linear.mm] - rail.Anchors[0].x[Linear.mm]);
            double right = Math.Min(maxLoadMovement, rail.Anchors[rail.Anchors.Count - 1].x[Linear.mm] - model.Pointloads[model.Pointloads.Count - 1].x[Linear.mm]);
            List<double> dx = getDxList(left, right);

            for (int k = 0; k < dx.Count; k++)
            {
                // Each reaction list belongs to loadDistribution until its next call, so it is
                // copied before the next one is made.
                List<double> tension = new List<double>(CreateAnchorReactions(model, loadDistribution, dx[k], load => load.Nd[Pointload.N]));
                List<double> shear = new List<double>(CreateShearAnchorReactions(model, loadDistribution, dx, k));
                List<double> deltaN = new List<double>(CreateAnchorReactions(model, loadDistribution, dx[k], load => load.Delta_N[Pointload.N]));

                anchorProofStrategy.Proof(rail, tension, shear, deltaN, dx[k]);
            }
        }

        /// <summary>
        /// Sums the anchor reactions of one load component of every point load shifted by dx;
        /// values within 0.0001 N of zero are skipped.
        /// </summary>
        protected List<double> CreateAnchorReactions(ICalculationModel calculationModel, LoadDistribution loadDistribution, double dx, Func<IDesignLoad, double> component)
        {
            loadDistribution.CreateNewAnchorReactionList();

            foreach (IDesignLoad pointload in calculationModel.Pointloads)
            {
                double load = component(pointload);
                if (Math.Abs(load) > 0.0001)
                    loadDistribution.Calculation(load, pointload.x[Linear.mm] + dx);
            }

            return loadDistribution.AnchorReaction;
        }
    }
}
