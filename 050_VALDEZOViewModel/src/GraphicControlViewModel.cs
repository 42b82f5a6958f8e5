/*
 * Chooses which view tab is shown from calculation events: clearing a calculation selects index 0,
 * a finished calculation selects maxIndex. The constructor attaches to the calculation service,
 * when one exists, so these callbacks arrive.
 */
using System;

using FentaVan;
using FentaVan.Windows.ViewModels;

using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.ViewModel
{
	public class GraphicControlViewModel : ViewModelBase, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener
	{
        private int m_controlIndex;

		private int maxIndex = 2;

        public GraphicControlViewModel()
		{
			if(this.CalculationService != null)
            {
                this.CalculationService.attach(this);
            }
		}

        public int Control_Index
        {
            get
            {
                return this.m_controlIndex;
            }
            set
            {
                // Values that isValidIndex rejects against maxIndex are ignored, leaving the
                // current tab unchanged.
                if (isValidIndex(value, maxIndex))
                {
                    this.m_controlIndex = value;
                    this.firePropertyChangedEvent("Control_Index");
                }
            }
        }

        public string Header_2D => "2D";

		public string Header_3D => Resources.RailResource.Header3D;
		public void OnCleared(object sender, EventArgs e)
		{
			Control_Index = 0;
		}

		public void OnCalculated(object sender, IResults result)
		{
			// Switches to the last tab, index 2, once results are available.
			Control_Index = maxIndex;
		}
	}
}
