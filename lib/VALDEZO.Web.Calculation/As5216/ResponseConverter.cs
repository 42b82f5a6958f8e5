using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Web.Calculation.As5216.Converters
{
    /// <summary>
    /// Builds the As5216 response from a calculated position; hef (h_nom) and hmin of the selected
    /// rail come from the EOTA value kernel.
    /// </summary>
    public static class ResponseConverter
    {
        public static Response ToResponse(ICalculationService calculation, IPosition position, IValueKernelEOTA valueKernel, IDesignCodeService designCodeService)
        {
            var response = PositionConverter.ToResponse<Response>(calculation, position, designCodeService);
            if (calculation.SelectedRail != null)
            {
                response.Hef = valueKernel.getH_nom(calculation.SelectedRail);
                response.Hmin = valueKernel.getH_min(calculation.SelectedRail);
            }

            return response;
        }
    }
}
