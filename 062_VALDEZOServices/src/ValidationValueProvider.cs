/*
 * Computes the minimum component thickness for a rail at a position, choosing the formula by the
 * position's design code. Each call fetches the matching value kernel from the value service. Each
 * branch starts from a kernel's height value and may add the rear concrete cover or the first
 * anchor's head height, all in millimetres. Any failure inside the calculation gives NaN instead
 * of an exception, and the result is rounded up to a whole millimetre.
 */
using System;
using System.IO;

using FentaVan.Extensions;

using SellaVia.Measurement;

using Design = VALDEZO.Contracts;

namespace VALDEZO.Services
{
    public class ValidationValueProvider : Design.IValidationValueProvider
    {
        private readonly IServiceProvider m_serviceProvider;

        public ValidationValueProvider(IServiceProvider serviceProvider)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull("serviceProvider");
        }

        #region IValidationValueProvider Members

        public Linear GetMinimumComponentThickness(Design.IRail rail, Design.IPosition position)
        {
            rail.ThrowIfNull("rail");
            position.ThrowIfNull("position");

            // Anchor 0's head height is read before the try block, so an empty anchor list, like
            // the argument checks, reaches the caller as an exception.
            if (rail.Anchors.Count == 0)
            {
                throw new ArgumentException("Keine Anker in der Schiene vorhanden", "rail");
            }

            double minThickness_mm = double.NaN;

            var headHeight = rail.Anchors[0].Properties.Geometry.HeadHeight[Linear.mm];
            var concreateCoverBack = position.Geometry.ConcreteCoverBack[Linear.mm];

            try
            {
                switch (position.Common.DesignCode)
                {
                    case Design.EDesignCode.DiBt:
                        {
                            // Minimum height looked up by profile name and cover, plus head
                            // height. For example, a kernel value of 100 and a head height of 12
                            // give 112.
                            minThickness_mm = GetValueKernelDiBt().getHmin(rail.Profile.Name, concreateCoverBack) + headHeight;
                        }; break;
                    case Design.EDesignCode.EOTAAUS:
                    case Design.EDesignCode.EOTA:
                        {
                            // The larger of (nominal height - 10 + cover) and the minimum height.
                            // For example, h_nom 100, cover 20 and h_min 100 give max(110, 100) =
                            // 110.
                            minThickness_mm = Math.Max((GetValueKernelEota().getH_nom(rail) - 10.0) + concreateCoverBack,
                                           GetValueKernelEota().getH_min(rail));
                        }; break;
                    case Design.EDesignCode.ICC:
                        {
                            minThickness_mm = GetValueKernelIcc().getHmin(rail, rail.Properties.Material)[Linear.mm];

                            // The cover is added only for rails whose name contains "Custom"; the
                            // check is case-sensitive.
                            if (rail.Name.Contains("Custom"))
                            {
                                minThickness_mm = minThickness_mm + concreateCoverBack;
                            }
                        }; break;
                    case Design.EDesignCode.ETAD:
                    case Design.EDesignCode.ETACN:
                    case Design.EDesignCode.ETAAUS:
                        {
                            minThickness_mm = GetValueKernelEta().getH_min(rail) + concreateCoverBack;
                        }; break;
                    default:
                        {
                            // Thrown inside the try block, so an unknown design code is caught
                            // below and ends as NaN.
                            throw new ArgumentException("Unbekannter Designcode", "position");
                        }
                }
            }
            catch
            {
                minThickness_mm = double.NaN;
            }

            // Rounds up, so 112.3 becomes 113 mm; NaN stays NaN.
            return Linear.Create(Math.Ceiling(minThickness_mm), Linear.mm);
        }

        #endregion

        /// <summary>
        /// Each helper asks the value service for its kernel anew on every call; nothing is cached.
        /// </summary>
        private Design.ValueKernels.IValueKernelDIBt GetValueKernelDiBt()
        {
            return m_serviceProvider.GetService<Design.IValueService>().GetKernel<Design.ValueKernels.IValueKernelDIBt>();
        }

        private Design.ValueKernels.IValueKernelETA GetValueKernelEta()
        {
            return m_serviceProvider.GetService<Design.IValueService>().GetKernel<Design.ValueKernels.IValueKernelETA>();
        }

        private Design.ValueKernels.IValueKernelEOTA GetValueKernelEota()
        {
            return m_serviceProvider.GetService<Design.IValueService>().GetKernel<Design.ValueKernels.IValueKernelEOTA>();
        }

        private Design.ValueKernels.IValueKernelICC GetValueKernelIcc()
        {
            return m_serviceProvider.GetService<Design.IValueService>().GetKernel<Design.ValueKernels.IValueKernelICC>();
        }
    }
}
