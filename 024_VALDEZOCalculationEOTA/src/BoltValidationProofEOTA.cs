/*
 * Checks that the point loads next to the load at a given position keep a minimum spacing for a
 * given bolt diameter. The check runs once in the constructor and exposes the result and any error
 * messages. The minimum is five times the bolt diameter in mm, and any Error message makes the
 * proof fail.
 */
using VALDEZO.Contracts;
using VALDEZO.Calculation.Common;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.EOTA
{
    class BoltValidationProofEOTA : IBoltValidationProof
    {
        private bool isSuccessful;
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();
        private IMeasurementService measurementService;

        public BoltValidationProofEOTA (IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            measurementService = applicationService.GetService<IMeasurementService>();

            isSuccessful = Validating(position, bolt, nd, nxd, vd, x, model);
        }

        public IList<IValidationMessage> MessageList { get => messageList; }

        public bool IsSuccessful { get => isSuccessful; }

        private bool Validating (IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            messageList.Clear();

            // With no model or fewer than two point loads there is no spacing to check, so
            // validation passes.
            if (model == null || model.Pointloads.Count < 2)
            {
                return true;
            }

            double bdis;

            int index = -1;
            // Finds the point load at x to within 0.001 mm; index stays -1 if none matches.
            for (int i = 0; i < model.Pointloads.Count; i++)
            {
                if (Math.Abs(model.Pointloads[i].x[Linear.mm] - x.get_Value(Linear.mm)) < 0.001)
                {
                    index = i;
                    break;
                }
            }

            // Convert.ToInt32 rounds to the nearest integer, halves to even, so 11.5 mm is treated
            // as 12.
            int boltdiameter = Convert.ToInt32(bolt.Geometry.Diameter.get_Value(Linear.mm));

            // Every listed diameter maps to 5 × d, the same as the default; for example 27 mm
            // gives 135 mm.
            switch (boltdiameter)
            {
                case 6:
                    bdis = 30;
                    break;
                case 8:
                    bdis = 40;
                    break;
                case 10:
                    bdis = 50;
                    break;
                case 12:
                    bdis = 60;
                    break;
                case 16:
                    bdis = 80;
                    break;
                case 20:
                    bdis = 100;
                    break;
                case 24:
                    bdis = 120;
                    break;
                case 27:
                    bdis = 135;
                    break;
                case 30:
                    bdis = 150;
                    break;
                default:
                    bdis = 5 * boltdiameter;
                    break;
            }

            // Fails when the gap to the previous or next load is below the minimum less a 0.01 mm
            // tolerance. Example: 12 mm needs 60 mm, so loads at 0 and 55 mm fail since 55 <
            // 59.99. With index -1 only the first load is checked, measured from x.
            if ((index > 0 && (model.Pointloads[index].x[Linear.mm] - model.Pointloads[index - 1].x[Linear.mm]) < (bdis-0.01)) ||
                 (index < (model.Pointloads.Count - 1) && (model.Pointloads[index + 1].x[Linear.mm] - (index >= 0 ? model.Pointloads[index].x[Linear.mm] : x.get_Value(Linear.mm))) < (bdis-0.01)))
            {
                // The minimum is shown converted from mm to the main linear unit, with that unit's
                // symbol.
                this.messageList.Add(new ValidationMessage(
                        default(EValidationMessageID),
                        EValidationMessageType.Error,
                        string.Format(CommonResources.TheBoltDistanceBetweenTheBoltsMustBeAtLeas,
                        MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(bdis, Linear.mm, measurementService.MainLinearUnit),
                        measurementService.MainLinearUnit.Symbol)));
            }

            var lipsMessage = false;
            // Any Error message fails the validation; the list is cleared at the start, so only
            // this run's messages count.
            for (int i = 0; i < messageList.Count; i++)
            {
                if (messageList[i].Type == EValidationMessageType.Error)
                {
                    lipsMessage = true;
                    break;
                }
            }

            return !lipsMessage;
        }
    }
}
