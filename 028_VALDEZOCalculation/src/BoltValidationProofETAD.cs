/*
 * Checks that the point loads next to a bolt's load position are at least a diameter-dependent
 * minimum distance apart, and adds a warning message when they are not. The constructor runs the
 * check once, so MessageList and IsSuccessful reflect only the arguments it was built with.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    class BoltValidationProofETAD : IBoltValidationProof
    {
        #region Private Fields

        private bool isSuccessful;
        private IMeasurementService measurementService;
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();

        #endregion Private Fields

        #region Public Constructors

        public BoltValidationProofETAD(IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            this.measurementService = applicationService.GetService<IMeasurementService>();
            this.isSuccessful = this.Validating(position, bolt, nd, nxd, vd, x, model);
        }

        #endregion Public Constructors

        #region Public Properties

        public IList<IValidationMessage> MessageList
        {
            get
            {
                return this.messageList;
            }
        }

        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessful;
            }
        }
        #endregion Public Properties
        #region Private Methods

        /// <summary>
        /// Passes at once when there is no model or fewer than two point loads, since no
        /// neighbouring load exists to check.
        /// </summary>
        private bool Validating(IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            this.messageList.Clear();
            if (model == null || model.Pointloads.Count < 2)
            {
                return true;
            }
            double distance;

            int index = -1;
            // Finds the load at the bolt's position, within 0.001 mm. If none matches, index stays
            // -1 and neither spacing check below runs.
            for (int i = 0; i < model.Pointloads.Count; i++)
            {
                if (Math.Abs(model.Pointloads[i].x[Linear.mm] - x.get_Value(Linear.mm)) < 0.001)
                {
                    index = i;
                    break;
                }
            }
            // The diameter is rounded to whole millimetres before the lookup, and each listed case
            // gives 3d + 2d = 5d; for example, 12 mm needs 60 mm and 27 mm needs 135 mm. Any other
            // diameter throws NotSupportedException, even when no load matched the position.
            int diameter = Convert.ToInt32(bolt.Geometry.Diameter.get_Value(Linear.mm));
            switch (diameter)
            {
                case 6:
                    distance = 3 * diameter + 12;
                    break;
                case 8:
                    distance = 3 * diameter + 16;
                    break;
                case 10:
                    distance = 3 * diameter + 20;
                    break;
                case 12:
                    distance = 3 * diameter + 24;
                    break;
                case 16:
                    distance = 3 * diameter + 32;
                    break;
                case 20:
                    distance = 3 * diameter + 40;
                    break;
                case 24:
                    distance = 3 * diameter + 48;
                    break;
                case 27:
                    distance = 3 * diameter + 54;
                    break;
                case 30:
                    distance = 3 * diameter + 60;
                    break;
                default:
                    throw new NotSupportedException();
            }
            // Since && binds tighter than ||, each side carries its own bounds check. It warns
            // when the gap to the previous or next load falls below the minimum by more than 0.01
            // mm. Example: 12 mm bolt, loads at 0, 50 and 200 mm, bolt at 50 mm; the gap of 50 is
            // below 59.99, so a warning is added.
            if (index > 0 && model.Pointloads[index].x[Linear.mm] - model.Pointloads[index - 1].x[Linear.mm] < distance - 0.01 || index >= 0 && index < model.Pointloads.Count - 1 && model.Pointloads[index + 1].x[Linear.mm] - model.Pointloads[index].x[Linear.mm] < distance - 0.01)
            {
                // The required distance is shown converted into the measurement service's main
                // linear unit.
                this.messageList.Add(new ValidationMessage(default(EValidationMessageID), EValidationMessageType.Warning, string.Format(CommonResources.TheBoltDistanceBetweenTheBoltsMustBeAtLeas, Linear.Convert(distance, Linear.mm, this.measurementService.MainLinearUnit), this.measurementService.MainLinearUnit.Symbol)));
            }
            // Any warning in the list makes the validation fail.
            bool succeed = true;
            for (int i = 0; i < this.messageList.Count; i++)
            {
                if (this.messageList[i].Type == EValidationMessageType.Warning)
                {
                    succeed = false;
                    break;
                }
            }
            return succeed;
        }

        #endregion Private Methods
    }
}
