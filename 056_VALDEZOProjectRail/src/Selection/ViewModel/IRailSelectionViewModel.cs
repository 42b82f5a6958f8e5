/*
 * View model contract for choosing a rail: a settable set of rail items plus the currently
 * selected rail.
 */
using System.Collections.Generic;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Selection.ViewModel
{
    public interface IRailSelectionViewModel : FentaVan.WPF.Controls.IViewModel
    {
        #region Properties

        IEnumerable<IRail> Items { get; set; }

        IRail SelectedItem { get; set; }

        #endregion Properties
    }
}
