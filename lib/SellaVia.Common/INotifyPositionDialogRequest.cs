using System;

namespace SellaVia.Common
{
    /// <summary>
    /// Asks the UI whether a changed position is applied, discarded or the change cancelled.
    /// </summary>
    public interface INotifyPositionDialogRequest
    {
        event EventHandler<PositionChangeEventArgs> PositionChangeDialogRequested;

        /// <summary>
        /// While false, the request is not raised and the default result stands.
        /// </summary>
        bool IsDialogRequestEnabled { get; set; }
    }
}
