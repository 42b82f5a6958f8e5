/*
 * A parts list exposed as two List collections, single-position and summary, plus an
 * EPartsListView; the getters hand out mutable lists.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IPartsList
    {
        EPartsListView View { get; }

        List<IPartsListSinglePositionElement> PartsListSinglePositionElements { get; }

        List<IPartsListSummaryElement> PartsListSummaryElements { get; }
    }
}
