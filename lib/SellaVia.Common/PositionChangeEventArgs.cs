using System;

namespace SellaVia.Common
{
    /// <summary>
    /// The answer to a position change request; the handler sets Result.
    /// </summary>
    public class PositionChangeEventArgs : EventArgs
    {
        public EPositionChangeEventResult Result { get; set; }
    }

    /// <summary>
    /// Apply (the default) keeps the changes, Discard drops them, Cancel stops the change.
    /// </summary>
    public enum EPositionChangeEventResult
    {
        Apply,
        Discard,
        Cancel
    }
}
