using System;

namespace SellaVia.SoftRegAuto
{
    /// <summary>
    /// Event data carrying one text, e.g. the name of the culture chosen in the registration dialog.
    /// </summary>
    public class EventArgs_String : EventArgs
    {
        public EventArgs_String(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
