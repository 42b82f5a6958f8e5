/*
 * Holds the services and step settings shared by movement-load strategies. It turns a left and
 * right movement into the ordered dx offsets that subclasses loop over. Defaults are a maximum
 * movement of 100 and a step of 10.
 */
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common.Strategies
{
    public class MovementLoadsStrategyBase
    {
        protected IApplicationService applicationService;
        protected ICalculationService calculationService;
        protected double maxLoadMovement = 100;
        protected double intermediateStepWidth = 10;

        #region Constructor

        public MovementLoadsStrategyBase(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.calculationService = applicationService.GetService<ICalculationService>();
        }

        #endregion
        
        /// <summary>
        /// getDxList reads this field directly; at or below 1E-05 both movement branches are
        /// skipped and only 0 is produced.
        /// </summary>
        public double IntermediateStepWidth
        {
            get { return intermediateStepWidth; }
            set
            {
                intermediateStepWidth = value;
            }
        }

        public double MaxLoadMovement
        {
            get { return maxLoadMovement; }
            set { maxLoadMovement = value; }
        }

        /// <summary>
        /// Produces ordered offsets from -left through 0 to +right, ignoring the signs of the
        /// inputs. When a movement is an exact multiple of the step, c is lowered so the end value
        /// is not listed twice. E.g. left 25, right 20 and step 10 give -25, -20, -10, 0, 10, 20. A
        /// movement at or below 0.0001 adds nothing on its side.
        /// </summary>
        protected List<double> getDxList(double leftMovement, double rightMovement)
        {
            var dx = new List<double>();
            leftMovement = Math.Abs(leftMovement);
            rightMovement = Math.Abs(rightMovement);

            if (leftMovement > 0.0001 && intermediateStepWidth > 1E-05)
            {
                dx.Add(-leftMovement);
                var c = (int)(leftMovement / intermediateStepWidth);
                if (Math.Abs(c - (leftMovement / intermediateStepWidth)) < 0.0001)
                {
                    c--;
                }
                for (int i = c; i > 0; i--)
                    dx.Add(i * -intermediateStepWidth);
            }

            dx.Add(0);

            if (rightMovement > 0.0001 && intermediateStepWidth > 1E-05)
            {
                var c = (int)(rightMovement / intermediateStepWidth);
                if (Math.Abs(c - (rightMovement / intermediateStepWidth)) < 0.0001)
                {
                    c--;
                }
                for (int i = 1; i < c + 1; i++)
                    dx.Add(i * intermediateStepWidth);

                dx.Add(rightMovement);
            }

            return dx;
        }
    }
}
