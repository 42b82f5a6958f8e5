using System;
using System.Drawing.Printing;

namespace SellaVia.WPF.Controlls.PrintPreviewDialog
{
    /// <summary>
    /// An object that prints a PrintDocument in the background and can be previewed.
    /// </summary>
    public interface IPrintingObject : IDisposable
    {
        event EventHandler PrintingStarted;

        event EventHandler PrintingEnded;

        bool IsPrinting { get; }

        PrintDocument PrintDocument { get; }

        void Cancel();
    }
}
