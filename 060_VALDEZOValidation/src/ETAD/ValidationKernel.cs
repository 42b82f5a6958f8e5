/*
 * Keeps the validation warnings for a position under the ETAD design code, adding or removing each
 * warning by its message ID. OnPropertyChanged runs only the additional-load-proof check, and only
 * when that property changed, before handing the event to the base class. getAllCheckings appends
 * the same check to the base list. The base class calls the design-load and characteristic-load
 * overrides, which compare load components in kN against the given bounds.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using static VALDEZO.Validation.EValidationMessageID;

namespace VALDEZO.Validation.ETAD
{
    /// <summary>
    /// 具体校验服务类
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class ValidationKernel : ValidationKernelCore
    {
        /// <inheritdoc/>
        public ValidationKernel(IApplicationService applicationService) : base(applicationService, EDesignCode.ETAD) { }

        /// <inheritdoc/>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // A disabled kernel returns before the base handling as well.
            if (!Enabled)
            {
                return;
            }

            // The list starts empty, so changes to other properties reach only the base handling.
            List<Action> actions = new List<Action>();

            if (args.PropertyName == "Loads.AdditionalLoadProof")
            {
                actions.Add(checkDisabledLoadProof);
            }

            foreach (var action in actions)
            {
                action.Invoke();
            }

            base.OnPropertyChanged(sender, args);
        }

        /// <inheritdoc/>
        protected override IEnumerable<Action> getAllCheckings()
        {
            // The base list is copied and this check is appended, so a full run includes it.
            return new List<Action>(base.getAllCheckings()) { checkDisabledLoadProof };
        }

        /// <summary>
        /// 附加荷载验证报警
        /// </summary>
        protected void checkDisabledLoadProof()
        {
            // Any value other than None raises the warning, and None clears it.
            if (Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.None)
            {
                Remove(AdditionalLoadProofDisabled);
                return;
            }

            Add(EValidationMessageType.Warning, AdditionalLoadProofDisabled, EtaDResource.AdditionalLoadProofDisabledError);
        }

        /// <summary>
        /// 荷载国标要求
        /// </summary>
        protected override void checkDesignLoad(IDesignLoad load, Pointload minValue, Pointload maxValue)
        {
            // Both values are read in kN. For example, with a maximum of 50 kN and Vd = 60 kN, the
            // ceiling warning is added.
            if (load.Nd[Pointload.kN] < minValue.Value(Pointload.kN)
            || load.Vd[Pointload.kN] < minValue.Value(Pointload.kN)
            )
            {
                Add(EValidationMessageType.Warning
                , PointLoadFloorBreak
                , FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit)
                );
            }

            if (load.Nd[Pointload.kN] > maxValue.Value(Pointload.kN)
            || load.Vd[Pointload.kN] > maxValue.Value(Pointload.kN)
            )
            {
                Add(EValidationMessageType.Warning
                , PointLoadCeilingBreak
                , CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit)
                );
            }
        }

        /// <summary>
        /// 荷载国标要求
        /// </summary>
        protected override void checkCharacteristicLoad(ICharacteristicLoad load, Pointload minValue, Pointload maxValue)
        {
            // A single component out of range among the four is enough; each bound is tested on
            // its own, so both warnings can appear together.
            if (load.Nkg[Pointload.kN] < minValue.Value(Pointload.kN)
            || load.Nkq[Pointload.kN] < minValue.Value(Pointload.kN)
            || load.Vkg[Pointload.kN] < minValue.Value(Pointload.kN)
            || load.Vkq[Pointload.kN] < minValue.Value(Pointload.kN)
            )
            {
                Add(EValidationMessageType.Warning
                , PointLoadFloorBreak
                , FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit)
                );
            }

            if (load.Nkg[Pointload.kN] > maxValue.Value(Pointload.kN)
            || load.Nkq[Pointload.kN] > maxValue.Value(Pointload.kN)
            || load.Vkg[Pointload.kN] > maxValue.Value(Pointload.kN)
            || load.Vkq[Pointload.kN] > maxValue.Value(Pointload.kN)
            )
            {
                Add(EValidationMessageType.Warning
                , PointLoadCeilingBreak
                , CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit)
                );
            }
        }
    }
}
