using System.Collections.Generic;
using VALDEZO.Calculation;
using VALDEZO.Contracts;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// The rail-only calculation runs the design code's core plus, for a rail pair, a second
    /// variant, all on the model it builds from the position's loads.
    /// </summary>
    public class RailOnlyCalculationVariantsTests
    {
        /// <summary>
        /// A fake that keeps what is set, so a property set by the code reads back.
        /// </summary>
        public class Recorder : Fake
        {
            protected override object Invoke(System.Reflection.MethodInfo targetMethod, object[] args)
            {
                if (!targetMethod.Name.StartsWith("set_"))
                    return base.Invoke(targetMethod, args);
                Values[targetMethod.Name.Substring(4)] = args[0];
                return null;
            }
        }

        [Fact]
        public void RailPairWithoutSecondVariant_MainVariantGetsTheModel()
        {
            // ICC has no rail pair variant: the ICC core alone calculates, on the new model.
            var position = Fake.Of<IPosition>(new Dictionary<string, object>
            {
                { "Common", Fake.Of<ICommon>(new Dictionary<string, object> { { "DesignCode", EDesignCode.ICC } }) },
                { "Geometry", Fake.Of<IGeometry>(new Dictionary<string, object> { { "RailPairUsed", true } }) },
                { "Loads", Fake.Of<ILoads>(new Dictionary<string, object> { { "LoadType", ELoadType.design } }) },
            });
            var core = new CalculationOnlyRailsCore(Fake.Of<IApplicationService>(new Dictionary<string, object> { { "IViewController", Fake.Of<IViewController>() } }));
            var variant = (ICalculationVariant)System.Reflection.DispatchProxy.Create(typeof(ICalculationVariant), typeof(Recorder));

            core.Calculate(position, variant);

            Assert.Equal(new[] { variant }, core.CalculationVariations);
            Assert.Same(core.CalculationModel, variant.CalculationModel);
        }
    }
}
