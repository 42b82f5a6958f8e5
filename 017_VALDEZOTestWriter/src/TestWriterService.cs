/*
 * Picks a test-writer strategy that matches the design code of the current model and passes test
 * generation on to it. When the application service finishes loading, the service attaches itself
 * to the view controller and the calculation service, then chooses a strategy. After that, a
 * property change for the model or its design code runs the choice again. GetTest needs a strategy
 * to be chosen first, because it calls the strategy directly.
 */
using System;
using System.ComponentModel;
using VALDEZO.Contracts;
using SellaVia.TestWriter.Contracts;
using SellaVia.Common;
using VALDEZO.TestWriter.Strategies;

namespace VALDEZO.TestWriter
{
    internal class TestWriterService : VALDEZO.Contracts.ITestWriterService
    {
        /// <summary>
        /// Replaced only when the design code needs a different strategy type, so repeated
        /// selections keep the existing instance.
        /// </summary>
        private ITestWriterStrategy currentStrategy;
        private ICalculationService calculationService;
        private IApplicationService applicationService;

        public event EventHandler WriteTest;
        public TestWriterService()
        {
        }

        public string Name { get { return this.GetType().FullName; } }

        public void Dispose()
        {
            // calculationService is assigned only in the load callback, so disposal before loading
            // skips the detach.
            if(calculationService != null)
                calculationService.detach(this);
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            applicationService = sender;
            
            var controller = sender.GetService<VALDEZO.Contracts.IViewController>();
            controller?.Attach(this);
            calculationService = sender.GetService<ICalculationService>();
            calculationService?.attach(this);
            // Runs last because it reads the design code through the applicationService stored
            // above.
            SetStrategy();
        }

        public string GetTest()
        {
            // Requires that a strategy was chosen, which means the load callback ran with a design
            // code that has a case.
            return currentStrategy.GetTest();
        }

        public void OnCalculated(object sender, IResults result)
        {
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names can change which strategy applies, and all other names
            // are ignored.
            switch (e.PropertyName)
            {
                case "IModel":
                case "Common.DesignCode":
                    SetStrategy();
                    break;
            }

        }

        private void SetStrategy()
        {
            // A design code without a case below leaves the current strategy as it is.
            switch (((applicationService.GetService<VALDEZO.Contracts.IViewController>().Model) as IPosition).Common.DesignCode)
            {
                case EDesignCode.ETACN:
                    // For example, a switch from ETACN to DiBt fails the DiBt check and builds a
                    // new strategy, while a repeated ETACN notification keeps the instance it
                    // already has.
                    if (!(currentStrategy is ETA_CN_TestWriterStrategy))
                        this.currentStrategy = new ETA_CN_TestWriterStrategy(applicationService);
                    break;
                case EDesignCode.ETAD:
                    // Exact type match, unlike the other cases, so a subclass of
                    // ETA_D_TestWriterStrategy is replaced.
                    if (currentStrategy == null || !(currentStrategy.GetType() == typeof(ETA_D_TestWriterStrategy)))
                        this.currentStrategy = new ETA_D_TestWriterStrategy(applicationService);
                    break;
                case EDesignCode.DiBt:
                    if (!(currentStrategy is DIBt_TestWriterStrategy))
                        this.currentStrategy = new DIBt_TestWriterStrategy(applicationService);
                    break;
                case EDesignCode.ICC:
                    if (!(currentStrategy is ICC_Web_TestWriterStrategy))
                        this.currentStrategy = new ICC_Web_TestWriterStrategy(applicationService);
                    break;
                case EDesignCode.EOTA:
                    // EOTA is handled by the web variant of the ETA_D strategy.
                    if (!(currentStrategy is ETA_D_Web_TestWriterStrategy))
                        this.currentStrategy = new ETA_D_Web_TestWriterStrategy(applicationService);
                    break;
                case EDesignCode.EOTAAUS:
                    if (!(currentStrategy is EOTAAUS_Web_TestWriterStrategy))
                        this.currentStrategy = new EOTAAUS_Web_TestWriterStrategy(applicationService);
                    break;
            }
        }

        private void fireWriteTest()
        {
            // With no subscribers, raising the event does nothing.
            if (this.WriteTest != null)
            {
                this.WriteTest(this,EventArgs.Empty);
            }
        }
    }
}
