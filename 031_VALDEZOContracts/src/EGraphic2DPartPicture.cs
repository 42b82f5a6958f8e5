/*
 * Flags for 2D part pictures; Plan and Section can be combined, and 3 means both.
 */
using System;

namespace VALDEZO.Contracts
{
    [Flags()]
    public enum EGraphic2DPartPicture
    {
        Plan = 1,
        Section = 1 << 1
    }
}
