/*
 * Two short EOTA report variants that each inherit their input printing and helpers from a long
 * HTA counterpart and override only the calculation section. Both run the same sequence: they
 * return at once unless a rail and a bolt are selected, then print the utilization, a row break,
 * the proof overview if one exists, the calculation path for the edge reinforcement and the
 * quality marks.
 */
using System;
using System.Drawing;
using FentaVan.Extensions;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Short
{
    #region class:SpecificPrintingSubjectEota

    /// <summary>
    /// System-spezifische Klasse des Bautechnischen Gutachtens für die Bemessung nach VALDEZO mit Anforderungen nach ETA (Option 1)
    /// </summary>
    internal class SpecificPrintingSubjectEOTA : Long.SpecificPrintingSubjectEOTAHTA
    {
        #region Constructors

        internal SpecificPrintingSubjectEOTA(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) :
            base(serviceContainer, pageFrame, printOptions)
        {
        }

        #endregion //Constructors

        #region public methods

        public override void printCalculation(Graphics g, int page)
        {
            // Without a selected rail and bolt there is nothing to report, so the whole section is
            // skipped.
            if (this._calculationService?.SelectedRail is null ||
                this._calculationService?.SelectedBolt is null)
            { return; }

            var rail = this._calculationService?.SelectedRail;

            // Utilization comes first so the overall result heads the calculation section.
            this.PrintUtilization(g);

            PageFrame.OutTextRow(false);

            // The overview may be null, so it is called with a null-conditional and simply skipped
            // when it is absent.
            this.ProofOverview?.Print(g);

            // Rechenweg Betonkantenbewehrung

            this.Reinforcement.Print(g, page, rail);

            PageFrame.OutTextRow(false);
            // Printing of the new Quality Ribbons
            this.PrintQualityMarks(g, page, rail);
        }

        #endregion //public methods
    }

    #endregion //class:SpecificPrintingSubjectEota


    #region class:SpecificPrintingSubjectEotaAus

    /// <summary>
    /// System-spezifische Klasse des Berichtes für die Bemessung nach EOTA (Option 2)
    /// </summary>
    internal class SpecificPrintingSubjectEOTAAUS : Long.SpecificPrintingSubjectEOTAAUSHTA
    {
        #region Constructors

        public SpecificPrintingSubjectEOTAAUS(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) :
            base(serviceContainer, pageFrame, printOptions)
        {
        }

        #endregion //Constructors

        #region public methods

        public override void printCalculation(Graphics g, int page)
        {
            // Same guard as in the EOTA variant: this section prints only when both a rail and a
            // bolt are selected.
            if (this._calculationService?.SelectedRail is null ||
                this._calculationService?.SelectedBolt is null)
            { return; }

            var rail = this._calculationService?.SelectedRail;

            this.PrintUtilization(g);

            PageFrame.OutTextRow(false);

            // Same order as the EOTA variant: utilization, row break, optional overview,
            // reinforcement and quality marks.
            this.ProofOverview?.Print(g);

            // Rechenweg Betonkantenbewehrung

            this.Reinforcement.Print(g, page, rail);

            PageFrame.OutTextRow(false);
            // Printing of the new Quality Ribbons
            this.PrintQualityMarks(g, page, rail);
        }

        #endregion //public methods
    }

    #endregion //class:SpecificPrintingSubjectEotaAus
}
