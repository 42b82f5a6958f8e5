/*
 * Exposes message texts as static read-only properties, each getter reading the entry of the same
 * name from the generated Properties.Resources class at call time, so the text follows the
 * resource culture in effect when it is read. Nothing is cached here. Because the resource class
 * is strongly typed, renaming or removing an entry breaks compilation at these getters rather than
 * failing at run time.
 */
namespace VALDEZO.Calculation.Common
{
    public class CommonResources // Resources are only available as static publics
    {
        //AnchorValidationService
        public static string TheBoltDistanceBetweenTheBoltsMustBeAtLeas { get { return Properties.Resources.TheBoltDistanceBetweenTheBoltsMustBeAtLeas; } }
        public static string TheValue0IsTooSmall1203403 { get { return Properties.Resources.TheValue0IsTooSmall1203403; } }
        public static string TheComponentThicknessHasToBeAtLeast001 { get { return Properties.Resources.TheComponentThicknessHasToBeAtLeast001; } }
        public static string TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be { get { return Properties.Resources.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be; } }
        public static string TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be { get { return Properties.Resources.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be; } }
        //RailcheckService
        public static string RailPairDistance { get { return Properties.Resources.RailPairDistance; } }

        /// <summary>
        /// These getters work exactly like the ones above: each access goes back to
        /// Properties.Resources under the same name.
        /// </summary>
        public static string X0HasToBeAtLeastX1X2 { get { return Properties.Resources.X0HasToBeAtLeastX1X2; } }
        public static string X0HasToBeAtMostX1X2 { get { return Properties.Resources.X0HasToBeAtMostX1X2; } }
        public static string TheAnchorSpacingOfTheFirstAnchorX00X1IsNot { get { return Properties.Resources.TheAnchorSpacingOfTheFirstAnchorX00X1IsNot; } }
        public static string TheAnchorSpacingOfTheLastAnchorX00X1IsNotR { get { return Properties.Resources.TheAnchorSpacingOfTheLastAnchorX00X1IsNotR; } }
        public static string TheExistingAnchorSpacingOfX00X1IsLessThanT { get { return Properties.Resources.TheExistingAnchorSpacingOfX00X1IsLessThanT; } }
        public static string TheExistingAnchorSpacingOfX00X1IsGreaterTh { get { return Properties.Resources.TheExistingAnchorSpacingOfX00X1IsGreaterTh; } }


    }
}
