/*
 * Internal contract for a calculation core that exposes its variants, rails, busy state and
 * selected bolt and rail. It raises property changes, runs, cancels or clears a calculation for a
 * position with a chosen variant, and attaches or detaches listeners.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Calculation
{
    using System.ComponentModel;

    internal interface ICalculationVariationsCore
    {
        IList<ICalculationVariant> CalculationVariations { get; }

        ICalculationVariant SelectedCalculationVariation { get; }

        bool IsBusy { get; }

        IList<IRail> Rails { get; }

        IBolt SelectedBolt { get; set; }

        IRail SelectedRail { get; set; }

        event PropertyChangedEventHandler PropertyChanged;

        bool attach(ICalculationServiceListener client);

        void Calculate(IPosition position, ICalculationVariant calculationCore);

        void Cancel();

        void Clear();

        bool detach(ICalculationServiceListener client);
    }
}
