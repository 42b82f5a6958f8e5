namespace VALDEZO.Project
{
    using System.Collections.Generic;

    using SellaVia.Measurement;

    using VALDEZO.Contracts;

    /// <summary>
    ///     Represents the descriptor for a design code.
    /// </summary>
    internal class DesignCode : IDesignCode
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DesignCode" /> class.
        /// </summary>
        /// <param name="id"> The id. </param>
        /// <param name="name"> The name. </param>
        /// <param name="countryCode"> </param>
        /// <param name="mainLinearUnitSymbol"> </param>
        /// <param name="mainPointUnitSymbol"> </param>
        /// <param name="defaultConcrete"></param>
        /// <param name="enabled"></param>
        internal DesignCode(
            EDesignCode id,
            string name,
            int countryCode,
            string mainLinearUnitSymbol,
            string mainPointUnitSymbol,
            string defaultConcrete,
            bool enabled)
        {
            // Unknown unit symbols are ignored, and mm and kN are then used as defaults.
            this.ID = id;
            this.Name = name;
            this.CountryCode = countryCode;
            this.DefaultConcrete = defaultConcrete;
            this.Enabled = enabled;

            // The symbol is checked against the known list first so GetUnit is only called with a
            // recognised symbol.
            if (new List<string>(MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnitSymbols())
                .Contains(mainLinearUnitSymbol))
            {
                this.MainLinearUnit = MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnit(mainLinearUnitSymbol);
            }

            if (new List<string>(MeasurementBase<Pointload, MeasurementUnit<Pointload>>.GetUnitSymbols())
                .Contains(mainPointUnitSymbol))
            {
                this.MainPointloadUnit =
                    MeasurementBase<Pointload, MeasurementUnit<Pointload>>.GetUnit(mainPointUnitSymbol);
            }

            // Set when no symbol matched, so both main units are never null after construction.
            if (this.MainLinearUnit == null)
            {
                this.MainLinearUnit = Linear.mm;
            }

            if (this.MainPointloadUnit == null)
            {
                this.MainPointloadUnit = Pointload.kN;
            }
        }

        /// <summary>
        /// Not set by the constructor; it stays null until assigned from inside the assembly.
        /// </summary>
        public IReadOnlyConcreteCollection Concretes { get; internal set; }

        /// <summary>
        ///     Gets the code addinitional id like country code.
        /// </summary>
        public int CountryCode { get; private set; }

        /// <summary>
        ///     Gets id for this <see cref="DesignCode" />.
        /// </summary>
        public EDesignCode ID { get; private set; }

        public bool Enabled { get; private set; }
        public string DefaultConcrete { get; private set; }

        /// <summary>
        ///     Gets the design code name for this <see cref="DesignCode" />.
        /// </summary>
        public string Name { get; private set; }

        public MeasurementUnit<Linear> MainLinearUnit { get; private set; }

        public MeasurementUnit<Pointload> MainPointloadUnit { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
