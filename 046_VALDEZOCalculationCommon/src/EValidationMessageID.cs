namespace VALDEZO.Calculation.Common
{
    public enum EValidationMessageID
    {
        c11littleCmin_s,            //NE-Check of the plate 1;
        c12littleCmin_s,            //NE-Check of the plate 1;
        c21littleCmin_s,            //NE-Check of the plate 2;
        c22littleCmin_s,            //NE-Check of the plate 2;
        minComponentThickness,      //Component thickness
        Load0xLTAnchor0x,           //Load mN computes a tensile force
        LoadNxLTAnchorNx,           //load Nx computes a tensile force
        RailpairDistanceToSnmall,   //Rail pair distance S is too small.
        AnchorStartDistance,        //Anchor start distance
        AnchorEndDistance,          //Anchor end distance
        AnchorDistanceIsTooSmall,   //Anchor spacing is too small with Eb = {0} Ea1={1} Ea2={2}
        AnchorDistanceIsTooLarge,   //Anchor spacing is too big with Eb = {0} Ea1={1} Ea2={2}
        /// <summary>
        /// The BiaxialBedendingCalculations entries come one per bending failure in the error enum,
        /// so keep them in step when codes are added.
        /// </summary>
        BiaxialBedendingCalculations_UnknownError,
        BiaxialBedendingCalculations_NoEquilibriumFound,
        BiaxialBedendingCalculations_FourPointsOfPlateIsRequired,
        BiaxialBedendingCalculations_PlateIsNotARectangle,
        BiaxialBedendingCalculations_NoPointOfAnchorFound,
        BiaxialBedendingCalculations_InvaildPointsOfAnchor,
        BiaxialBedendingCalculations_InvaildAnchorSection,
        /// <summary>
        /// The order fixes the numeric values; add new IDs at the end so stored or mapped values
        /// keep their meaning.
        /// </summary>
        LongitudinalForceIsNotPermitted,//For instructions to fasten magnetically adhering devices.
    }
}
