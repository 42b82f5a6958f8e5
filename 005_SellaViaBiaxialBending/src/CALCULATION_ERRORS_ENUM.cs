/*
 * Outcome codes for the calculation, with E_NO_ERROR fixed at zero.
 */
using System.Windows;

namespace SellaVia.BiaxialBending
{
    public enum CALCULATION_ERRORS_ENUM { E_NO_ERROR = 0, E_NO_EXTERN_FORCES, E_EXTERN_MY_TOO_LARGE, E_EXTERN_ND_TOO_LARGE_CONCR, E_EXTERN_ND_TOO_LARGE_BOLTS, E_GIVEN_NSD_CONCR_CRUNCH, E_EPS_C_LESS_EPS_CU};
}
