/*
 * Turns the current position and its calculation into the source of one test method: the position
 * becomes a request, the calculation becomes a response, and the generator writes both into a
 * method whose text replaces the shared builder.
 */
using System.Text;
using System.Text.RegularExpressions;

using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Web.Calculation.As5216;
using VALDEZO.Web.Calculation.As5216.Converters;

using Request = VALDEZO.Web.Calculation.As5216.Request;
using Response = VALDEZO.Web.Calculation.As5216.Response;

namespace VALDEZO.TestWriter.Strategies
{
    internal class EOTAAUS_Web_TestWriterStrategy : TestWriterStrategyBase
    {
        public EOTAAUS_Web_TestWriterStrategy(IApplicationService applicationService) :
            base(applicationService)
        { }

        protected override void CreateText()
        {
            Request request = RequestConverter.ToRequest(position, ProgramProperties.MaxStressUtilization);

            Response response = ResponseConverter.ToResponse
                (calculation,
                 position,
                 applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>(),
                 applicationService.GetService<IDesignCodeService>());

            // The method name is made identifier-safe: a leading digit and each run of non-word
            // characters become an underscore, so "3 Anchor-A" yields "__Anchor_ATest".
            var testText = TestMethodGenerator.CreateTestMethod(
                Regex.Replace(position.Name + "Test", @"^\d|[^\w]+", "_"),
                request,
                response,
                2);

            sb = new StringBuilder(testText);
        }
    }
}
