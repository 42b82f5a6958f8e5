using FentaVan.Extensions;
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.Math;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// Sets a custom rail length
    /// </summary>
    public class SetCustomRailLengthCommand : AbstractCommand<Linear>
    {
        #region Fields

        private readonly IPosition m_position;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetCustomRailLengthCommand"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <exception cref="System.ArgumentNullException">
        /// position
        /// </exception>
        public SetCustomRailLengthCommand(IPosition position)
        {
            // A null position is rejected up front, so the members below never check m_position
            // itself.
            m_position = position.ThrowIfNull(nameof(position));
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">The requested length</param>
        /// <returns><code>True</code> if the command can be executed, <code>False</code> otherwise </returns>
        public override bool CanExecute(Linear parameter)
        {
            // A position without a rail refuses any length.
            return (parameter != null) && (m_position.Rail != null);
        }

        /// <summary>
        /// Sets a new rail length with respect to the selected <see cref="EDesignCode"/>. 
        /// </summary>
        /// <param name="parameter">The requested length</param>
        public override void Execute(Linear parameter)
        {
            // The requested length is read in millimetres.
            double val = parameter.ThrowIfNull(nameof(parameter))[Linear.mm];
            // k is 5 by default and 1 under the CEN design code; it is passed to RoundCommonFactor
            // before the value is stored.
            int k = 5;
            if (m_position.Common.DesignCode.Equals(EDesignCode.ETAD))
                k = 1;

            val = val.RoundCommonFactor(k);

            // The rail is marked as non-standard before its length is written.
            m_position.Rail.IsStandardLength = false;
            m_position.Rail.Length[Linear.mm] = val;
        }

        #endregion
    }
}
