/*
 * Holds the print settings and copies them between instances. The constructor sets defaults and
 * reads Address from the stored settings. AdjustValues copies another IPrintOption's values into
 * this object and writes Address back to storage. Clone builds a fresh instance and then fills it
 * through AdjustValues. Page numbering lives in a separate PrintSideNotation object that each
 * PrintOptions owns and never replaces.
 */
namespace VALDEZO.Printing
{
    using System;
    using System.Threading;
    using VALDEZO.Contracts;

    /// <summary>
    /// 记录打印选项
    /// </summary>
    internal class PrintOptions : IPrintOption, IClonable<IPrintOption>, ICloneable
    {
        #region Fields
        #endregion

        #region Construction
        /// <summary>
        /// Defaults are long printing on and fax optimization and black-white off. Input is not
        /// set, so it starts false. The side notation starts with its own field defaults.
        /// </summary>
        public PrintOptions() {
            LongPrinting = true;
            OptimizedForFax = false;
            ColorBlackWhite = false;
            PrintSideNotation = new PrintSideNotation();

            // Address is read from the stored settings. When no value is stored, it falls back to
            // the culture name after its first three characters, for example "de-DE" gives "DE". A
            // culture name of three characters or fewer gives an empty string.
            string cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            Address = SellaVia.Setting.GetValue<string>("Culture", "Address", 
                (object)(cultureName.Length > 3 ? cultureName.Substring(3) : string.Empty));
        }
        #endregion
        #region Properties
        public bool LongPrinting { get; set; }
        public bool Input { get; set; }
        public bool OptimizedForFax { get; set; }
        public bool ColorBlackWhite { get; set; }
        public IPrintSideNotation PrintSideNotation { get; private set; }
        public string Address { get; set; }

        #endregion

        object ICloneable.Clone(){
            return Clone();
        }

        public IPrintOption Clone(){
            // The constructor first loads Address from storage, and AdjustValues then overwrites
            // it with this instance's value.
            var option = new PrintOptions();
            option.AdjustValues(this);
            return option;
        }

        public void AdjustValues(IPrintOption values){
            LongPrinting = values.LongPrinting;
            // Input is copied only when the source is a PrintOptions. From any other IPrintOption,
            // the target keeps its current Input, which is false on a fresh clone.
            if (values is PrintOptions printOptions) Input = printOptions.Input;
            OptimizedForFax = values.OptimizedForFax;
            ColorBlackWhite = values.ColorBlackWhite;
            // The notation setter is private, so its four values are copied one by one instead of
            // sharing the source's object. A clone can then change its numbering without affecting
            // the original.
            PrintSideNotation.Enabled = values.PrintSideNotation.Enabled;
            PrintSideNotation.SidePreFix = values.PrintSideNotation.SidePreFix;
            PrintSideNotation.SideStartNumber = values.PrintSideNotation.SideStartNumber;
            PrintSideNotation.SideSuffix = values.PrintSideNotation.SideSuffix;
            Address = values.Address;
            // Each call, including each Clone, stores Address, so later new instances start from
            // the last copied value.
            SellaVia.Setting.SetValue("Culture", "Address", Address);
        }
    }

    internal class PrintSideNotation : IPrintSideNotation
    {
        string _SidePreFix = string.Empty;
        /// <summary>
        /// Page numbers start at 1, with numbering enabled and an empty prefix and suffix.
        /// </summary>
        int _SideStartNumber = 1;
        string _SideSuffix = string.Empty;
        bool _Enabled = true;

        public PrintSideNotation()
        {
        }

        public string SidePreFix
        {
            get { return this._SidePreFix; }
            set { this._SidePreFix = value; }
        }

        public int SideStartNumber
        {
            get { return this._SideStartNumber; }
            set { this._SideStartNumber = value; }
        }

        public string SideSuffix
        {
            get { return this._SideSuffix; }
            set { this._SideSuffix = value; }
        }

        public bool Enabled
        {
            get { return this._Enabled; }
            set { this._Enabled = value; }
        }

    }
}
