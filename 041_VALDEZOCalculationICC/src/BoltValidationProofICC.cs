/*
 * Checks that the point load at position x keeps a minimum distance from its neighbouring point
 * loads, scaled by the bolt diameter. The check runs once in the constructor; IsSuccessful and
 * MessageList then report its stored result.
 */
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.ICC
{
    internal class BoltValidationProofICC : IBoltValidationProof
    {
        private bool isSuccessful;
        private IMeasurementService measurementService;
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();

        public BoltValidationProofICC(IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            measurementService = applicationService.GetService<IMeasurementService>();
            isSuccessful = Validating(position, bolt, nd, nxd, vd, x, model);
        }

        public IList<IValidationMessage> MessageList { get { return messageList; } }
        public bool IsSuccessful { get { return isSuccessful; } }

        private bool Validating(IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            messageList.Clear();
            // With fewer than two point loads there is no neighbour to compare, so the check
            // passes with no messages.
            if (model.Pointloads.Count < 2)
                return true;

            // index der Pointload
            int index = -1;
            for (int i = 0; i < model.Pointloads.Count; i++)
            {
                // The first load whose x lies within 0.001 mm of the given x is used.
                if (System.Math.Abs(model.Pointloads[i].x[Linear.mm] - x.Value(Linear.mm)) < 0.001)
                {
                    index = i;
                    break;
                }
            }

            // Abstand der Schaubenköpfe unterschreitet den Mindestabstand von 2,6667*d
            double min = 2.6666666666666665 * bolt.Geometry.Diameter.Value(Linear.mm);
            // If no load matches x, index stays -1. Both clauses then skip the spacing
            // check.
            if (index > 0 && model.Pointloads[index].x[Linear.mm] - model.Pointloads[index - 1].x[Linear.mm] < min - 0.01
                || index >= 0 && index < model.Pointloads.Count - 1 && model.Pointloads[index + 1].x[Linear.mm] - model.Pointloads[index].x[Linear.mm] < min - 0.01)
            {
                // The message states the minimum in the main linear unit set in the measurement
                // service.
                Linear m = Linear.Create(min, Linear.mm);
                messageList.Add(new ValidationMessage((EValidationMessageID)(-1), EValidationMessageType.Error,
                    string.Format(CommonResources.TheBoltDistanceBetweenTheBoltsMustBeAtLeas,
                        m.ToString(measurementService.MainLinearUnit, false), measurementService.MainLinearUnit.Symbol)));
            }


            // Any Error message fails the check; only the spacing error can be added, so the
            // result is false exactly when a gap is too small.
            bool boltDistanceLowerMinimum = false;
            for (int i = 0; i < messageList.Count; i++)
                if (messageList[i].Type == EValidationMessageType.Error)
                {
                    boltDistanceLowerMinimum = true;
                    break;
                }

            return !boltDistanceLowerMinimum;
        }

    }
}
