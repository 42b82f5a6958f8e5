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
        /// Maps a strength class to its material: 35 and 50 to steel, 60 and 80 to high-strength
        /// steel, 100 to stainless.
        /// </summary>
        public EBoltMaterial Convert(EBoltStrengthClass strengthClass)
        {
            switch (strengthClass)
            {
                case EBoltStrengthClass._35:
                case EBoltStrengthClass._50:
                    return EBoltMaterial.Steel;
                case EBoltStrengthClass._60:
                case EBoltStrengthClass._80:
                    return EBoltMaterial.HighStrengthSteel;
                case EBoltStrengthClass._100:
                    return EBoltMaterial.Stainless;
                // Any other value, including an unlisted enum value, gives Undefined instead of
                // throwing.
                default:
                    return EBoltMaterial.Undefined;
            }
        }
    }
}
