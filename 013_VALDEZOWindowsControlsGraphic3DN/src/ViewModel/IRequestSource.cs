/*
 * Declares two parameterless EventHandler events, ZoomFit and Invalidate, for a listener to
 * handle.
 */
using System;

namespace VALDEZO.Windows.Controls.Graphic3D.New.ViewModel
{
    public interface IRequestSource
    {
        event EventHandler ZoomFit;
        event EventHandler Invalidate;
    }
}
