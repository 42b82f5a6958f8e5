using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Web.Calculation.Ac232.Converters
{
    /// <summary>
    /// Builds the Ac232 response from a calculated position; hef and hmin of the selected rail come
    /// from the ICC value kernel.
    /// </summary>
    public static class ResponseConverter
    {
        public static Response ToResponse(ICalculationService calculation, IPosition position, IValueKernelICC valueKernel, IDesignCodeService designCodeService)
        {
            var response = PositionConverter.ToResponse<Response>(calculation, position, designCodeService);
            if (calculation.SelectedRail != null)
            {
                response.Hef = valueKernel.getHef(calculation.SelectedRail, position.Rail.Material).Value(Linear.mm);
                response.Hmin = valueKernel.getHmin(calculation.SelectedRail, position.Rail.Material).Value(Linear.mm);
            }

            return response;
        }
    }
}
