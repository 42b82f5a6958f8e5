using System;

namespace SellaVia.Common
{
    /// <summary>
    /// Names the current work place (for example "Project", "Component" or "Position").
    /// </summary>
    public interface IWorkPlace
    {
        delegate void WorkPlaceChangedEventHandler(object sender, EventArgs e);

        event WorkPlaceChangedEventHandler WorkPlaceChanged;

        string WorkPlace { get; set; }
    }
}
