/*
 * Keeps a set of validation warnings for a position under the EOTA design code: each check
 * compares part of the position with a rule and then either adds a warning or removes it by its
 * message ID. Property changes reach OnPropertyChanged, which runs the horizontal-load check every
 * time and the additional-load-proof check only when that property changed, and then passes the
 * event on to the base class. getAllCheckings extends the base list of checks with the
 * additional-load-proof check. The base class calls the design-load, characteristic-load and
 * concrete-cover overrides with kN bounds.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static VALDEZO.Validation.EValidationMessageID;

namespace VALDEZO.Validation.EOTA
{
    /// <summary>
    /// 具体校验服务类
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class ValidationKernel : ValidationKernelCore
    {
        /// <inheritdoc/>
        public ValidationKernel(IApplicationService applicationService) : base(applicationService, EDesignCode.EOTA) { }

        /// <inheritdoc/>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // A disabled kernel returns before anything else, so base.OnPropertyChanged is skipped
            // as well.
            if (!Enabled)
            {
                return;
            }

            // checkHorizontalLoad is queued for every change, whatever the property name.
            List<Action> actions = new List<Action>
            {
                checkHorizontalLoad
            };

            // The name is matched as the exact dotted path string, so any other path, or a change
            // in case, does not trigger this check.
            if (args.PropertyName == "Loads.AdditionalLoadProof")
            {
                actions.Add(checkDisabledLoadProof);
            }

            foreach (var action in actions)
            {
                action.Invoke();
            }

            // Both checks here run before the base handling of the same event.
            base.OnPropertyChanged(sender, args);
        }

        /// <inheritdoc/>
        protected override IEnumerable<Action> getAllCheckings()
        {
            // The base list is copied and checkDisabledLoadProof is appended to the copy;
            // checkHorizontalLoad is not appended.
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
            // Both values are read in kN. For example, with a minimum of 1 kN and Nd = 0.5 kN, the
            // floor warning is added even if Vd is in range.
            if (load.Nd[Pointload.kN] < minValue.Value(Pointload.kN)
            || load.Vd[Pointload.kN] < minValue.Value(Pointload.kN)
            )
            {
                Add(EValidationMessageType.Warning
                , PointLoadFloorBreak
                , FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit)
                );
            }

            // The two bounds are tested independently, so Nd below the minimum and Vd above the
            // maximum add both warnings.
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
            // A single component out of range among the four is enough for the warning; all are
            // compared in kN.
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

        /// <summary>
        /// 校验水平荷载
        /// </summary>
        protected void checkHorizontalLoad()
        {
            // The bracket scan runs only when no point load has a horizontal component.
            if (isHorizontalLoad_Loads() || isHorizontalLoad_Brackets())
            {
                // Reached only after one of the helpers found a non-null Position, so Position is
                // not null here.
                if (!IsSameMaterial())
                {
                    Add(EValidationMessageType.Warning, RailBoltMaterialOnHorizontalLoad, EtaDResource.SameMaterial);
                    return;
                }
            }

            // Reached when there is no horizontal load or the materials match, which clears an
            // earlier warning.
            Remove(RailBoltMaterialOnHorizontalLoad);
        }

        /// <summary>
        /// 是否为水平荷载(荷载)
        /// </summary>
        /// <returns></returns>
        protected bool isHorizontalLoad_Loads()
        {
            if (Position?.Loads?.Pointloads == null)
            {
                return false;
            }

            // Math.Abs lets negative values count as well: Nxd = -3 kN is horizontal, and only
            // exactly zero is not.
            return Position.Loads.Pointloads.Any(load => Math.Abs(load.Nxd.ValueSI) > 0);
        }

        /// <summary>
        /// 是否为水平荷载(支架)
        /// </summary>
        /// <returns></returns>
        protected bool isHorizontalLoad_Brackets()
        {
            if (Position?.Brackets == null)
            {
                return false;
            }

            return Position.Brackets.Any(bracket => Math.Abs(bracket.Load.Fx.ValueSI) > 0);
        }

        /// <summary>
        /// 是否等级相同
        /// </summary>
        /// <returns></returns>
        protected bool IsSameMaterial()
        {
            // Each rail material accepts one bolt material. A rail material outside these cases
            // returns false, which gives the warning whenever there is a horizontal load.
            switch (Position.Rail.Material)
            {
                case ERailMaterial.A2:
                    return Position.Bolt.Material == EBoltMaterial.A2 || Position.Bolt.Material == EBoltMaterial.A2;
                case ERailMaterial.A4:
                    return Position.Bolt.Material == EBoltMaterial.A4;
                case ERailMaterial.fv:
                    return Position.Bolt.Material == EBoltMaterial.FV;
                case ERailMaterial.HCR:
                    return Position.Bolt.Material == EBoltMaterial.HCR;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 混凝土保护层
        /// </summary>
        protected override void checkConcreteCover()
        {
            // Both bounds are inclusive: 10 mm and 1000 mm are both accepted.
            var boundaryFloor = Linear.Create(10, Linear.mm);
            var boundaryCeiling = Linear.Create(1000, Linear.mm);

            // Each bound is added or removed on its own. For example, a back cover of 8 mm adds
            // the floor warning and removes the ceiling warning.
            if (Position.Geometry.ConcreteCoverBack[Linear.mm] >= boundaryFloor.Value(Linear.mm))
            {
                Remove(ConcreteCoverFloorBreak);
            }
            else
            {
                Add(EValidationMessageType.Warning, ConcreteCoverFloorBreak, FloorBreakMessage(EtaDResource.ConcreteCover, boundaryFloor, MeasurementService.MainLinearUnit));
            }

            if (Position.Geometry.ConcreteCoverBack[Linear.mm] <= boundaryCeiling.Value(Linear.mm))
            {
                Remove(ConcreteCoverCeilingBreak);
            }
            else
            {
                Add(EValidationMessageType.Warning, ConcreteCoverCeilingBreak, CeilingBreakMessage(EtaDResource.ConcreteCover, boundaryCeiling, MeasurementService.MainLinearUnit));
            }
        }
    }
}
