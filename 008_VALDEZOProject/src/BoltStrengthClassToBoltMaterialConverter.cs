namespace VALDEZO.Project
{
    using VALDEZO.Contracts;

    internal sealed class BoltStrengthClassToBoltMaterialConverter
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BoltStrengthClassToBoltMaterialConverter" /> class.
        /// </summary>
        public BoltStrengthClassToBoltMaterialConverter()
        {
        }

        /// <summary>
        /// Maps a strength class to its material: 4.6 and 8.8 to FV, A4-50 and A4-70 to A4, HCR-50
        /// to HCR.
        /// </summary>
        public EBoltMaterial Convert(EBoltStrengthClass strengthClass)
        {
            switch (strengthClass)
            {
                case EBoltStrengthClass.BSC4_6:
                case EBoltStrengthClass.BSC8_8:
                    return EBoltMaterial.FV;
                case EBoltStrengthClass.BSCA4_50:
                case EBoltStrengthClass.BSCA4_70:
                    return EBoltMaterial.A4;
                case EBoltStrengthClass.BSCHCR_50:
                    return EBoltMaterial.HCR;
                // Any other value, including an unlisted enum value, gives None instead of
                // throwing.
                default:
                    return EBoltMaterial.None;
            }
        }
    }
}
