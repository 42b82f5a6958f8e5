/*
 * Exposes the page-numbering settings for binding. Each property reads and writes through to
 * PrintOption.PrintSideNotation of the shared service, and each setter raises PropertyChanged only
 * when the new value differs from the stored one. The description properties supply localized
 * labels from the print option resources. The start-number bounds are values the view can bind to,
 * but the SideStartNumber setter itself does not check them.
 */
using SellaVia.Log;
using System;
using VALDEZO.MergedPrinting.Ressources;
using VALDEZO.MergedPrinting.Services;
using VALDEZO.Contracts;
using System.ComponentModel;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// Page-numbering settings (on/off, prefix, start number, suffix) live on
    /// PrintOption.PrintSideNotation of the shared service; this class keeps no copies.
    /// </summary>
    internal class PrintSideNotationViewModel : INotifyPropertyChanged, IPrintSideNotation
    {
        #region Private Properties

        /// <summary>
        /// The lower and upper bounds for the start number, 1 to int.MaxValue. They are exposed
        /// read-only and never reassigned here.
        /// </summary>
        private int m_sideStartMinimum = 1;
        private int m_sideStartMaximum = int.MaxValue;

        #endregion

        #region IPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Init and Constructor

        /// <summary>
        /// The service must not be null, because every settings property dereferences it on each
        /// get and set.
        /// </summary>
        public PrintSideNotationViewModel(MergedPrintingService mergedPrintingService)
        {
            MergedPrintingService = mergedPrintingService;
        }

        #endregion

        #region IPrintSideNotation

        public string SidePreFix_Description
        {
            get { return PrintOptionRessource.Chapter; }
        }
        public string SidePreFix
        {
            get { return MergedPrintingService.PrintOption.PrintSideNotation.SidePreFix; }
            set
            {
                // Strings are compared by value, so assigning the same text again raises no event.
                if (value != SidePreFix)
                {
                    MergedPrintingService.PrintOption.PrintSideNotation.SidePreFix = value;
                    firePropertyChangedEvent("SidePreFix");
                }
            }
        }

        public string SideStartNumber_Description
        {
            get { return PrintOptionRessource.Page; }
        }
        public int SideStartNumber
        {
            get { return MergedPrintingService.PrintOption.PrintSideNotation.SideStartNumber; }
            set
            {
                // Any int is stored here, including 0 or negative numbers; only the bound view
                // uses SideStartMinimum and SideStartMaximum.
                if (value != SideStartNumber)
                {
                    MergedPrintingService.PrintOption.PrintSideNotation.SideStartNumber = value;
                    firePropertyChangedEvent("SideStartNumber");
                }
            }
        }

        public string SideSuffix_Description
        {
            get { return PrintOptionRessource.Index; }
        }
        public string SideSuffix
        {
            get { return MergedPrintingService.PrintOption.PrintSideNotation.SideSuffix; }
            set
            {
                if (value != SideSuffix)
                {
                    MergedPrintingService.PrintOption.PrintSideNotation.SideSuffix = value;
                    firePropertyChangedEvent("SideSuffix");
                }
            }
        }

        public bool Enabled
        {
            get { return MergedPrintingService.PrintOption.PrintSideNotation.Enabled; }
            set
            {
                // Enabled turns page numbering on or off as a whole; prefix, start number and
                // suffix keep their values while it is off.
                if (value != Enabled)
                {
                    MergedPrintingService.PrintOption.PrintSideNotation.Enabled = value;
                    firePropertyChangedEvent("Enabled");
                }
            }
        }

        public int SideStartMinimum
        {
            get { return m_sideStartMinimum; }
        }

        public int SideStartMaximum
        {
            get { return m_sideStartMaximum; }
        }

        #endregion

        #region private Properties

        private MergedPrintingService MergedPrintingService { get; set; }

        #endregion

        #region private Methods

        /// <summary>
        /// Nothing is raised while no binding has subscribed to PropertyChanged.
        /// </summary>
        private void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
