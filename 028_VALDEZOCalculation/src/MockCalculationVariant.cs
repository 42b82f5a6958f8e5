/*
 * Runs a variant through its lifecycle without computing anything. Start launches a
 * BackgroundWorker whose work marks the variant busy and sleeps for the given number of seconds; a
 * delay of 1.5 sleeps 1500 ms. When the work finishes, the completed handler clears isBusy and
 * raises the base class's completion. Listeners such as the core therefore receive OnCalculated
 * with no calculated results. Bolt selection is not supported here.
 */
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Threading;

namespace VALDEZO.Calculation
{
    class MockCalculationVariant : CalculationBase
    {
        private int processNumber;
        private float delay = 2;

        public MockCalculationVariant(IApplicationService applicationService, IPosition position, int processNumber, float delay, int railLocationIndex)
            : base(applicationService, railLocationIndex)
        {
            this.position = position;
            this.processNumber = processNumber;
            this.delay = delay;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isBusy = false;
            fireCalculated();
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Calculation();
        }

        public override void Start()
        {
            backgroundWorker.RunWorkerAsync();
        }

        private void Calculation()
        {
            isBusy = true;
            Thread.Sleep((int)(delay * 1000));
        }

        protected override void SetSelectBolt()
        {
            throw new NotSupportedException();
        }
    }
}
