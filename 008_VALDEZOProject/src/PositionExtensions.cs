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
                // For this use, the third loading gives an option only with Normal performance;
                // otherwise it falls through to null.
                case EIntendedUse.Tesar:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.S_bahnMuEu:
                            return ESeismicOptionEota._31;
                        case ELoading.YES_bahnMuMinusE:
                            return ESeismicOptionEota._31;
                        case ELoading.SSL_MehrgleisverkehrEtrasse:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.Normal)
                                {
                                    return ESeismicOptionEota._24;
                                }
                            }

                            break;
                    }

                    break;

                // Unlike the first use, the third loading with a non-Normal performance category
                // gives _22 instead of null.
                case EIntendedUse.Ztr:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.S_bahnMuEu:
                            return ESeismicOptionEota._31;
                        case ELoading.YES_bahnMuMinusE:
                            return ESeismicOptionEota._31;
                        case ELoading.SSL_MehrgleisverkehrEtrasse:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.Normal)
                                {
                                    return ESeismicOptionEota._24;
                                }

                                return ESeismicOptionEota._22;
                            }
                    }

                    break;
                // Both first loadings map to _34 here, and a non-Normal third loading maps to _20.
                case EIntendedUse.Etr:
                    switch (position.Common.Loading.Loading)
                    {
                        case ELoading.S_bahnMuEu:
                            return ESeismicOptionEota._34;
                        case ELoading.YES_bahnMuMinusE:
                            return ESeismicOptionEota._34;
                        case ELoading.SSL_MehrgleisverkehrEtrasse:
                            {
                                if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.Normal)
                                {
                                    return ESeismicOptionEota._24;
                                }

                                return ESeismicOptionEota._20;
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
