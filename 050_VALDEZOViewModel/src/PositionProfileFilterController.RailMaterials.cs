using VALDEZO.Contracts;
using System.Collections.ObjectModel;

namespace VALDEZO.ViewModel
{
    public sealed partial class PositionProfileFilterController
    {
        /// <summary>
        /// A new list of the channel materials the position's design code offers, in the order
        /// fv, A4, A2; A2 is left out for DiBt, as in the rail input's material list.
        /// </summary>
        private ObservableCollection<ERailMaterial> RebuildRailMaterial()
        {
            var result = new ObservableCollection<ERailMaterial>();
            result.Add(ERailMaterial.fv);
            result.Add(ERailMaterial.A4);
            if (this.Model.Common.DesignCode != EDesignCode.DiBt)
                result.Add(ERailMaterial.A2);
            return result;
        }
    }
}
