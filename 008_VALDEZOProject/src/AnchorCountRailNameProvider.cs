/*
 * Builds a rail display name that adds the position rail's custom anchor count to the inherited
 * name. The count is added only while that rail reports a custom anchor count.
 */
using System;

using FentaVan.Extensions;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorCountRailNameProvider : MaterialLengthRailNameProvider
    {
        [Obsolete]
        public AnchorCountRailNameProvider(string baseRailName, IRailProperties railProperties, IPositionRail positionRail) : base(baseRailName, railProperties) { m_positionRail = positionRail.ThrowIfNull("positionRail"); }

        #region Properties

        public override string Name
        {
            get
            {
                // This is computed on each read and raises no property-change notification; for
                // example, base name "R1" with custom count 4 reads "R1 / 4".
                if (m_positionRail.IsCustomAnchorCount) { return base.Name + string.Format(" / {0}", m_positionRail.CustomAnchorCount); }
                return base.Name;
            }
        }
        #endregion

        #region fields
        private IPositionRail m_positionRail;
        #endregion
    }

}
