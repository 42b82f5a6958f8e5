/*
 * Declares an internal printing subject with no members of its own, so all its behavior comes from
 * SpecificPrintingSubjectICCBase.
 */
using System;
using System.Drawing.Printing;

using SellaVia;

using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.Printing.Long {
    internal class SpecificPrintingSubjectICCHTA : SpecificPrintingSubjectICCBase {
        /// <summary>
        /// Hands all three arguments unchanged to the base constructor and does nothing further.
        /// </summary>
        public SpecificPrintingSubjectICCHTA(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions) {

        }
    }
}
