/*
 * Assigns fixed integer identifiers to validation messages as an enumeration running from 0 to 74,
 * with every value written out and none skipped or repeated. Most members come in
 * FloorBreak/CeilingBreak pairs for one quantity, while the others each name a single condition.
 */
namespace VALDEZO.Validation
{
    /// <summary>
    /// Every member carries an explicit value, so inserting or reordering members leaves the
    /// numbers of the existing ones unchanged. Any integer already mapped to a member keeps its
    /// meaning only while these assignments stay fixed.
    /// </summary>
    public enum EValidationMessageID
    {
        /// <summary>
        /// Because this member is 0, it is also what default(EValidationMessageID) and any unset
        /// field of this enum type evaluate to.
        /// </summary>
        RailLengthGreater0 = 0,
        CommonCountFloorBreak = 1,
        CommonCountCeilingBreak = 2,
        ClampingLengthFloorBreak = 3,
        ClampingLengthCeilingBreak = 4,
        LeverArmFloorBreak = 5,
        LeverArmCeilingBreak = 6,
        MaxShiftFloorBreak = 7,
        MaxShiftCeilingBreak = 8,
        ShiftIntervalFloorBreak = 9,
        ShiftIntervalCeilingBreak = 10,
        ShiftIntervalGreaterMaxShift = 11,
        PointLoadFloorBreak = 12,
        PointLoadCeilingBreak = 13,
        DeadLoadFloorBreak = 14,
        DeadLoadCeilingBreak = 15,
        DeadLoadLessThan1 = 16,
        LiveLoadFloorBreak = 17,
        LiveLoadCeilingBreak = 18,
        LiveLoadLessThan1 = 19,
        E2FloorBreak = 20,
        E2CeilingBreak = 21,
        ConcreteCoverFloorBreak = 22,
        ConcreteCoverCeilingBreak = 23,
        FykFloorBreak = 24,
        FykCeilingBreak = 25,
        RailLengthFloorBreak = 26,
        RailLengthCeilingBreak = 27,
        /// <summary>
        /// The DeltaS group has two floor members, one with a Start suffix, ahead of its single
        /// ceiling member.
        /// </summary>
        DeltaSFloorBreakStart = 28,
        DeltaSFloorBreak = 29,
        DeltaSCeilingBreak = 30,
        DeltaSGreaterRailLength = 31,
        DeltaNonNonDyngripHZA = 32,
        C11FloorBreak = 33,
        C11CeilingBreak = 34,
        C12FloorBreak = 35,
        C12CeilingBreak = 36,
        E1FloorBreak = 37,
        E1CeilingBreak = 38,
        ComponentThicknessFloorBreak = 39,
        ComponentThicknessCeilingBreak = 40,
        RailpairDistanceFloorBreak = 41,
        RailpairDistanceCeilingBreak = 42,
        LoadpairDistanceFloorBreak = 43,
        LoadpairDistanceCeilingBreak = 44,
        DeltaNFloorBreak = 45,
        DeltaNCeilingBreak = 46,
        ManualConcreteIsNotValid = 47,
        RailAnchorStartDistance = 48,
        RailAnchorEndDistance = 49,
        RailAnchorInsideDistance = 50,
        AdditionalLoadProofDisabled = 51,
        RailBoltsEmpty = 52,
        BracketBoltOutOfRailMin = 53,
        BracketBoltOutOfRailMax = 54,
        BracketBoltOutOfBracketMin = 55,
        BracketBoltOutOfBracketMax = 56,
        BracketFlagOutOfBracketMin = 57,
        BracketFlagOutOfBracketMax = 58,
        BracketMinWidth = 59,
        BracketMinHeight = 60,
        BracketMinDistance = 61,
        BracketDistanceTopChannelMin = 62,
        BracketDistanceTopChannelMax = 63,
        BracketBoltDistanceHorizontal = 64,
        BracketBoltDistanceVertical = 65,
        BracketMinThickness = 66,
        BracketMinDistanceTopChannelFos = 67,
        BracketMinLengthTos = 68,
        BracketMinDistanceTopLoad = 69,
        BracketMaxDistanceTopLoad = 70,
        DesignCodeActive = 71,
        ManualHnom = 72,
        RailBoltMaterialOnHorizontalLoad = 73,
        /// <summary>
        /// This is the highest value, so a new member would take 75 to keep the sequence free of
        /// gaps. C# accepts the trailing comma after it.
        /// </summary>
        RailNotApplicableDueSeismic = 74,
        
    }
}
