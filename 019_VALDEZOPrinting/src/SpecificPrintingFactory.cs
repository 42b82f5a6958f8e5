/*
 * Chooses the printing subject for the current position from its design code and the isLong flag.
 * Long printing picks a long-form class per code and short printing the matching short class. For
 * ICC, EOTA and EOTAAUS, the long class also depends on the calculation service's selected rail.
 * For EOTA and EOTAAUS it also depends on the point loads' Nxd values, and EOTA checks for seismic
 * loading first. Design codes without a case return null.
 */
#region Using Directives

using System;
using System.Resources;
using System.Windows.Forms;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Math;
using VALDEZO.Contracts;
using VALDEZO.Printing.Long;
using VALDEZO.Printing.Short;

#endregion

namespace VALDEZO.Printing
{
    internal class SpecificPrintingFactory 
    {
        /// <summary>
        /// Overload taking an IApplicationService. It converts the service to an IServiceProvider
        /// and delegates to the overload below.
        /// </summary>
        public ISpecificPrintingSubject getSpecificPrinting(IApplicationService serviceContainer,SellaVia.PageFrame pageFrame,
            bool isLong, IPrintOption printOptions)
        {
            return getSpecificPrinting(serviceContainer.ToServiceProvider(), pageFrame, isLong, printOptions);
        }

        public ISpecificPrintingSubject getSpecificPrinting(IServiceProvider serviceContainer,SellaVia.PageFrame pageFrame,
            bool isLong, IPrintOption printOptions)
        {
            // The position is the model of the view controller found in the provider. If the model
            // is not an IPosition, position is null and reading Common in the switch throws.
            var viewManager = serviceContainer.GetService<IViewController>();
            var position = viewManager.Model as IPosition;
         
            // Stays null for any design code without a case below, and that null is what the
            // caller receives.
            ISpecificPrintingSubject specificPrinting = null;
            ICalculationService calculationService;

            switch (position.Common.DesignCode)
            {
                        // Short printing always gives SpecificPrintingSubjectICC here. Only the
                        // long class depends on the rail.
                        case EDesignCode.ICC:
                            calculationService = serviceContainer.GetService<ICalculationService>();
                            // No calculation service, no selected rail, or a rail type of None all
                            // count as "no rail" and give the VALDEZO long form.
                            if (calculationService == null || calculationService.SelectedRail == null || calculationService.SelectedRail.RailType == ERailType.VALDEZO)
                            {
                                 // Taken when the calculation service or its selected rail is
                                 // missing, or the rail type is ERailType.VALDEZO. Any other rail
                                 // type gives the HZA long class.
                                 specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectICCHTA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectICC(serviceContainer, pageFrame, printOptions);
                            }
                            else
                            {
                                specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectICCHZA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectICC(serviceContainer, pageFrame, printOptions);
                            }
                            break;
                        // These three design codes share the ETAD classes from the Long and Short
                        // namespaces.
                        case EDesignCode.ETAD:
                        case EDesignCode.ETACN:
                        case EDesignCode.ETAAUS:
                            specificPrinting = isLong ? (ISpecificPrintingSubject)new Long.SpecificPrintingSubjectETAD(serviceContainer, pageFrame, printOptions) : new Short.SpecificPrintingSubjectETAD(serviceContainer, pageFrame, printOptions);
                            break;
                        case EDesignCode.DiBt:
                            specificPrinting = isLong ? (ISpecificPrintingSubject)new Long.SpecificPrintingSubjectDiBt(serviceContainer, pageFrame, printOptions) : new Short.SpecificPrintingSubjectDiBt(serviceContainer, pageFrame, printOptions);
                            break;
                        case EDesignCode.EOTA:
                            calculationService = serviceContainer.GetService<ICalculationService>();
                            // Seismic loading is tested first, so it picks the _eq long class
                            // whatever the rail or loads.
                            if (position.Common.Loading.Loading.Equals(ELoading.Seismic))
                            {
                                specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectEOTAHZA_eq(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectEOTA(serviceContainer, pageFrame, printOptions);
                            }
                            else if ((calculationService == null || calculationService.SelectedRail == null) | position.Loads.Pointloads.All(n=>n.Nxd.ValueSI ==0))
                            {
                                // Reached when the calculation service or its rail is missing, or
                                // every point load has Nxd.ValueSI of 0, including an empty list.
                                // Because `|` does not short-circuit, Pointloads is read in every
                                // case. For example, loads of 0 and 0 give HTA, while loads of 0
                                // and 5 with a rail selected give HZA.
                                specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectEOTAHTA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectEOTA(serviceContainer, pageFrame, printOptions);
                            }
                            else
                            {
                                // Requires a selected rail and at least one point load with a
                                // nonzero Nxd.
                                specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectEOTAHZA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectEOTA(serviceContainer, pageFrame, printOptions);
                            }
                            break;
                        case EDesignCode.EOTAAUS:
                            {
                                // There is no seismic test here, so a seismic EOTAAUS position
                                // follows the rail and load rule like any other.
                                calculationService = serviceContainer.GetService<ICalculationService>();
                                // Same rule as for EOTA but without the list-loading branch. An
                                // empty point-load list or all-zero Nxd gives the VALDEZO long form.
                                if ((calculationService == null || calculationService.SelectedRail == null) | position.Loads.Pointloads.All(n => n.Nxd.ValueSI == 0))
                                {
                                    // As with EOTA, the non-short-circuit `|` reads the point
                                    // loads even when no rail is selected.
                                    specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectEOTAAUSHTA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectEOTAAUS(serviceContainer, pageFrame, printOptions);
                                }
                                else
                                {
                                    specificPrinting = isLong ? (ISpecificPrintingSubject)new SpecificPrintingSubjectEOTAAUSHZA(serviceContainer, pageFrame, printOptions) : new SpecificPrintingSubjectEOTAAUS(serviceContainer, pageFrame, printOptions);
                                }
                                break;
                            }
            }

            // Null for any design code not handled above.
            return specificPrinting;
        }

    }
}
