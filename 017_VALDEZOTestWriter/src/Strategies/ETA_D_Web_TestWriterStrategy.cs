/*
 * Builds a request from the position and the maximum stress utilization, converts the calculation
 * into an expected response, and stores the generated test method text in the inherited string
 * builder.
 */
using VALDEZO.Contracts;
using VALDEZO.Web.Calculation.Ec2;
using System;
using System.Text.RegularExpressions;

namespace VALDEZO.TestWriter.Strategies
{
    internal class ETA_D_Web_TestWriterStrategy : TestWriterStrategyBase
    {
        public ETA_D_Web_TestWriterStrategy(VALDEZO.Contracts.IApplicationService applicationService) : base(applicationService)
        {

        }

        protected override void CreateText()
        {
            var webAnalysisFatigueManualRequest = VALDEZO.Web.Calculation.Ec2.Converters.RequestConverter.ToRequest(this.position, ProgramProperties.MaxStressUtilization);

            var webAnalysisFatigueManualResponse = VALDEZO.Web.Calculation.Ec2.Converters.ResponseConverter.ToResponse(this.calculation, this.position,
                 applicationService.GetService<IValueService>().GetKernel<VALDEZO.Contracts.ValueKernels.IValueKernelEOTA>(),
                 applicationService.GetService<IDesignCodeService>());

            // The regex turns a leading digit or any run of non-word characters into one
            // underscore, so "3 Beam-A" gives "__Beam_ATest".
            var text = TestMethodGenerator.CreateTestMethod(Regex.Replace(position.Name + "Test", "^\\d|[^\\w]+", "_"), webAnalysisFatigueManualRequest, webAnalysisFatigueManualResponse, 2);
            // Any earlier text in sb is discarded.
            sb = new System.Text.StringBuilder(text);            
        }
    }

}
