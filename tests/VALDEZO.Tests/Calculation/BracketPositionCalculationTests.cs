using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using VALDEZO.Calculation.EOTA.Factories;
using VALDEZO.Calculation.Factories;
using VALDEZO.Contracts;
using VALDEZO.Project;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// A bracket position's calculation as far as it runs without WPF: 060's ValidationService is a
    /// DependencyObject (WindowsBase), CalculationService.Start and the variants' runs pump
    /// WinForms, and the bracket bolt forces (046 BracketBoltingForcesStrategy with 005) work on
    /// System.Windows.Point. Those are followed through the code.
    /// </summary>
    public class BracketPositionCalculationTests
    {
        /// <summary>
        /// Delete results takes the bracket factories' messages out of the validation list only if
        /// CalculationService.attach hooks ValidationService.OnCleared, which it does for an
        /// ICalculationClearedListener. The class cannot be loaded here: its declared interfaces
        /// are read from the assembly.
        /// </summary>
        [Fact]
        public void DeleteResults_ReachesTheValidationService()
        {
            using var pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "VALDEZO.Validation.dll")));
            MetadataReader md = pe.GetMetadataReader();
            TypeDefinition service = md.TypeDefinitions.Select(md.GetTypeDefinition).Single(t => md.GetString(t.Name) == "ValidationService");
            var interfaces = service.GetInterfaceImplementations().Select(i => md.GetTypeReference((TypeReferenceHandle)md.GetInterfaceImplementation(i).Interface))
                                    .Select(t => md.GetString(t.Namespace) + "." + md.GetString(t.Name));
            Assert.Contains(typeof(ICalculationClearedListener).FullName, interfaces);
        }

        /// <summary>
        /// The EOTA bracket variants put a bracket's bolt loads on the rail through the ETA-D
        /// factory, whose bolt model takes the channel's stiffness EA (008's value kernels on 062's
        /// ValueService); the EA it is given is read here.
        /// </summary>
        [Fact]
        public void EotaBracketBoltLoads_TakeEotasChannelStiffness()
        {
            var values = (IValueService)new VALDEZO.Services.ValueServiceFactory().CreateService();
            var app = Fake.Of<IApplicationService>(new Dictionary<string, object> { { "IFactoryService", new FactoryServiceFactory().CreateService() }, { "IValueService", values } });
            values.OnApplicationServiceLoadFinished(app);

            var bracketLoads = (CalculationETADBracketVariantsFactory)typeof(CalculationEOTABracketVariantsFactory)
                .GetField("bracketLoadsFactory", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new CalculationEOTABracketVariantsFactory(app));
            // 28/15: EOTA 12 180 kN (ETA-D 15 375 kN), bolt Nd 6.491 kN (6.519 kN) for the TOS
            // bracket with Fz 5 kN, Fy 3 kN at c11 100 mm.
            Assert.Equal(12180000, bracketLoads.getEA("28/15"));
        }
    }
}
