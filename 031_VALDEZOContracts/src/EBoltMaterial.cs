namespace VALDEZO.Contracts
{
    public enum EBoltMaterial
    {
        /// <summary>
        /// No material chosen; a filter set to None accepts every material.
        /// </summary>
        None = 0,
        GV = 1,
        FV = 2,
        A4 = 3,
        HCR = 4,
        A2 = 5,
    }
}
