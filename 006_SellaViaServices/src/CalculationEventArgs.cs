/*
 * Event data for Calculated, carrying only a settable success flag.
 */
using System;

namespace SellaVia.Services
{
    public class CalculationEventArgs : EventArgs
    {
        public CalculationEventArgs()
        {

        }
        public Boolean IsSuccessful { get; set; }
    }

}
