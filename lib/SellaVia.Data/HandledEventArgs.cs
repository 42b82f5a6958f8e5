using System;

namespace SellaVia.Data
{
    /// <summary>
    /// A handler sets Handled to stop what the event announces.
    /// </summary>
    public class HandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
