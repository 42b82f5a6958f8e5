namespace VALDEZO.Project
{
    using VALDEZO.Contracts;
    using VALDEZO.Contracts.Enum;

    internal static class PositionExtensions
    {
        #region eota

        /// <summary>
        ///     Determines the <see cref="ESeismicOptionEota"/> of this <see cref="IPosition"/>
        /// </summary>
        /// <param name="position">The current <see cref="IPosition"/></param>
        /// <returns>The seismic option, or <see langword="null"/> if none applies</returns>
        public static ESeismicOptionEota? GetSeismicOptionEota(this IPosition position)
        {
            // Assumes Common and Loading are non-null; null values throw here.
            var eIntendedUse = position.Common.Loading.IntendedUse;
            switch (eIntendedUse)
            {
                // For this use, the seismic loading gives an option only with performance category C1;
                // otherwise it falls through to null.
                case EIntendedUse.EvaluationReport:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.Static:
                            return ESeismicOptionEota.Static_Eta;
                        case ELoading.Accidential:
                            return ESeismicOptionEota.Static_Eta;
                        case ELoading.Seismic:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.C1)
                                {
                                    return ESeismicOptionEota.C1;
                                }
                            }

                            break;
                    }

                    break;

                // Unlike the first use, seismic loading with performance category C2
                // gives C2_Eta instead of null.
                case EIntendedUse.ETA:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.Static:
                            return ESeismicOptionEota.Static_Eta;
                        case ELoading.Accidential:
                            return ESeismicOptionEota.Static_Eta;
                        case ELoading.Seismic:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.C1)
                                {
                                    return ESeismicOptionEota.C1;
                                }

                                return ESeismicOptionEota.C2_Eta;
                            }
                    }

                    break;
                // Static and accidential loading map to Static_Konrad here, and seismic C2 maps to C2_Konrad.
                case EIntendedUse.ZiE:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.Static:
                            return ESeismicOptionEota.Static_Konrad;
                        case ELoading.Accidential:
                            return ESeismicOptionEota.Static_Konrad;
                        case ELoading.Seismic:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.C1)
                                {
                                    return ESeismicOptionEota.C1;
                                }

                                return ESeismicOptionEota.C2_Konrad;
                            }
                    }

                    break;
            }

            // Reached for any other intended use or loading; callers must handle null.
            return null;
        }

        #endregion eota
    }
}
