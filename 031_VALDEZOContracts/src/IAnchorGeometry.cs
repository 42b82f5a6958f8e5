/*
 * Head, shaft and total heights shared by every anchor geometry; the type-specific interfaces add
 * their own measures. Profile is marked obsolete, pointing callers to AnchorProperties.Profile
 * instead.
 */
using System;

namespace VALDEZO.Contracts
{
    public interface IAnchorGeometry
    {
        /// <summary>
        /// Linear values come from the SellaVia measurement types.
        /// </summary>
        SellaVia.Measurement.Linear HeadWidth { get; }
        SellaVia.Measurement.Linear HeadHeight { get; }
        SellaVia.Measurement.Linear ShaftHeight { get; }
        SellaVia.Measurement.Linear AnchorHeight { get; }
        [Obsolete("Zu performancekritisch -> AnchorProperties.Profile verwenden")]
        IAnchorProfile Profile { get; }
    }
}
