/*
 * Signals a calculation's start, its result with a success flag and its clearing, and reports
 * whether it is busy.
 */
using System;

namespace SellaVia.Services
{
    public interface ICalculationService
    {
        event EventHandler Started;

        event EventHandler<CalculationEventArgs> Calculated;

        event EventHandler Cleared;

        Boolean IsBusy { get; }
    }
}
