namespace VALDEZO.Contracts
{
    public enum EBoltStrengthClass
    {
        /// <summary>
        /// No strength class chosen; a filter set to None accepts every class.
        /// </summary>
        None = 0,
        BSC4_6 = 1,
        BSC8_8 = 2,
        BSCA4_50 = 3,
        BSCA4_70 = 4,
        BSCHCR_50 = 5
    }
}
