using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SellaVia.Measurement;
using SellaVia.UndoRedo;
using VALDEZO.Contracts;
using VALDEZO.Project;
using VALDEZO.Project.Bolt;
using VALDEZO.Tests.Services;
using Xunit;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// The position model of 008 as the view controller holds it: its undo steps are BinaryFormatter
    /// copies, and the factory service starts once the bolt service exists. A Position cannot be
    /// built here (its Common and its bracket listeners need WPF), so the undo step copies the
    /// parts it holds that run without WPF.
    /// </summary>
    public class PositionModelTests
    {
        /// <summary>
        /// The program enables BinaryFormatter in its runtime configuration; the test host does it here.
        /// </summary>
        static PositionModelTests()
        {
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
        }

        private static T Create<T>(string typeName)
        {
            return (T)Activator.CreateInstance(typeof(AnchorAdjuster).Assembly.GetType(typeName, true), true);
        }

        [Fact]
        public void UndoStep_CopiesThePositionsParts_WithTheirValues()
        {
            var brackets = new BracketCollection();
            brackets.AddNew(EFixture.TOS);
            var bolt = Create<IPositionBolt>("VALDEZO.Project.PositionBolt");
            bolt.StrengthClass = EBoltStrengthClass.BSCA4_70;
            var rail = Create<IPositionRail>("VALDEZO.Project.PositionRail");
            rail.Material = ERailMaterial.A4;
            rail.Profil = "38/17";
            object[] parts = { brackets, bolt, rail };

            var observer = new UndoRedoSerializationObserver<object[]>(new UndoRedoProviderBase<byte[]>(25));
            observer.Object = parts;
            observer.OnNext("Bolt.StrengthClass");
            bolt.StrengthClass = EBoltStrengthClass.BSCHCR_50;
            observer.OnCompleted("Bolt.StrengthClass");
            object[] copy = observer.Undo(parts);

            var copiedBrackets = (BracketCollection)copy[0];
            Assert.Equal(EFixture.TOS, copiedBrackets[0].Type);
            Assert.Equal(150, copiedBrackets[0].Geometry.Height[Linear.mm]);
            Assert.Equal(EBoltStrengthClass.BSCA4_70, ((IPositionBolt)copy[1]).StrengthClass);
            Assert.Equal(ERailMaterial.A4, ((IPositionRail)copy[2]).Material);
            Assert.Equal("38/17", ((IPositionRail)copy[2]).Profil);
            // The copied collection still makes brackets, as the bracket input's "add" does.
            Assert.IsAssignableFrom<IBracket>(copiedBrackets.AddNew());
            Assert.Equal(2, copiedBrackets.Count);
        }

        [Fact]
        public void Start_FactoryServiceTakesTheBoltServiceAsTheRailsBoltFilter()
        {
            var services = Fake.Of<IApplicationService>(new Dictionary<string, object>
            {
                { nameof(IBoltProvider), new BoltProviderFactory().CreateService() }
            });
            var factoryService = (IFactoryService)new FactoryServiceFactory().CreateService();

            factoryService.OnApplicationServiceLoadFinished(services);

            Assert.NotNull(factoryService.RailFactory);
        }

        /// <summary>
        /// A view controller whose PropertyChanged handlers the test can raise.
        /// </summary>
        public class ControllerFake : Fake
        {
            public PropertyChangedEventHandler Handlers;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "add_PropertyChanged")
                {
                    Handlers += (PropertyChangedEventHandler)args[0];
                    return null;
                }
                return base.Invoke(targetMethod, args);
            }
        }

        [Fact]
        public void ModelChanges_BeforeAnyFactoryCall_AreHandledOnTheControllersPosition()
        {
            var rail = Fake.Of<IPositionRail>(new Dictionary<string, object> { { "IsCustomRail", true } });
            var loads = Fake.Of<ILoads>(new Dictionary<string, object> { { "AdditionalLoadProof", EAdditionalLoadProof.FatigueLoading } });
            var position = Fake.Of<IPosition>(new Dictionary<string, object> { { "Rail", rail }, { "Loads", loads } });
            var controller = (VALDEZO.Contracts.IViewController)DispatchProxy.Create(typeof(VALDEZO.Contracts.IViewController), typeof(ControllerFake));
            ((ControllerFake)(object)controller).Values["Model"] = position;
            var services = Fake.Of<IApplicationService>(new Dictionary<string, object>
            {
                { nameof(IBoltProvider), new BoltProviderFactory().CreateService() },
                { nameof(VALDEZO.Contracts.IViewController), controller }
            });
            var factoryService = (IFactoryService)new FactoryServiceFactory().CreateService();
            factoryService.OnApplicationServiceLoadFinished(services);
            int railsChanged = 0;
            factoryService.RailsChanged += (sender, e) => railsChanged++;
            PropertyChangedEventHandler raise = ((ControllerFake)(object)controller).Handlers;

            // Raised before any rail or bolt list is made: a selected tree component, a fatigue
            // proof and a custom rail value.
            raise(controller, new PropertyChangedEventArgs("StructureComponent"));
            raise(controller, new PropertyChangedEventArgs("Loads.AdditionalLoadProof"));
            raise(controller, new PropertyChangedEventArgs("Rail.CustomRailProperties.hef"));

            Assert.Equal(1, railsChanged);
        }
    }
}
