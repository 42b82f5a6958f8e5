namespace VALDEZO.Contracts
{
    public enum EBoltStrengthClass
    {
        /// <summary>
        /// Values start at 1, so a default zero matches no strength class.
        /// </summary>
        BSC4_6 = 1,
        BSC8_8 = 2,
        BSCA4_50 = 3,
        BSCA4_70 = 4,
        BSCHCR_50 = 5
    }
}
