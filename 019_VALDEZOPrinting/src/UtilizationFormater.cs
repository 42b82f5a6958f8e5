/*
 * Turns a utilization ratio into a whole-percent string and colours it red when it fails. Rounding
 * is away from zero, so 0.125 becomes 12.5 and prints as "13%". The number overload compares the
 * rounded percent with ProgramProperties.MaxStressUtilization × 100. The proof overload relies on
 * IsSuccessful instead, and for a null proof it returns a verification-unnecessary text.
 */
using System;

using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;

namespace VALDEZO.Printing
{
    static class UtilizationFormater
    {
        public static string Format(double utilization)
        {
            var percent = Math.Round(utilization * 100, MidpointRounding.AwayFromZero);

            var strPercent = string.Format("{0:0}%", percent);

            // The comparison is strict and uses the rounded value. With a limit of 1.0, a ratio of
            // 1.004 gives 100%, which is not red.
            if(percent > ProgramProperties.MaxStressUtilization * 100)
            {
                strPercent = strPercent.WithColor("Red");
            }

            return strPercent;
        }

        public static string Format(IUtilizationProof proof)
        {
            if(proof == null)
            {
                return Resources.ResultResource.VerificationUnnecessary;
            }

            var percent = Math.Round(proof.Utilization * 100, MidpointRounding.AwayFromZero);

            var strPercent = string.Format("{0:0}%", percent);

            if(proof.IsSuccessful == false)
            {
                strPercent = strPercent.WithColor("Red");
            }

            return strPercent;
        }
    }
}
