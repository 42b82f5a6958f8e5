/*
 * Turns a position and its calculation into generated test method source: the position becomes a
 * request, the calculation becomes a response through the ICC value kernel, and the generator's
 * output replaces the inherited sb builder.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Text;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Web.Calculation.Ac232;
using Alias = VALDEZO.Web.Calculation.Ac232;
using RES = VALDEZO.Web.Calculation.Ac232.Converters.ResponseConverter;
using REQ = VALDEZO.Web.Calculation.Ac232.Converters.RequestConverter;

namespace VALDEZO.TestWriter.Strategies
{
    class ICC_Web_TestWriterStrategy : TestWriterStrategyBase
    {
        public ICC_Web_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
        }

        protected override void CreateText()
        {
            Alias.Request request = REQ.ToRequest(position, ProgramProperties.MaxStressUtilization);
            Alias.Response response = RES.ToResponse(calculation, position, applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>(), applicationService.GetService<IDesignCodeService>());
            // A leading digit or each run of non-word characters becomes an underscore, so "3
            // Beam-A" gives "__Beam_ATest".
            string code = TestMethodGenerator.CreateTestMethod(System.Text.RegularExpressions.Regex.Replace(position.Name + "Test", @"^\d|[^\w]+", "_"), request, response, 2);
            sb = new StringBuilder(code);
        }
    }
}
