namespace VALDEZO.Contracts
{
    public enum EBoltMaterial
    {
        /// <summary>
        /// Values start at 1; zero is not a valid bolt material.
        /// </summary>
        GV = 1,
        FV = 2,
        A4 = 3,
        HCR = 4,
        A2 = 5,
    }
}
