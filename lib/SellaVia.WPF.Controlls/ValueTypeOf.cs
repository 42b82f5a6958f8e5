namespace SellaVia.WPF.Controlls
{
    /// <summary>
    /// Kind of value a text box takes; decides which characters the input accepts.
    /// </summary>
    public enum ValueTypeOf
    {
        STRING,
        INTEGER,
        DECIMAL,
        POSITIVE_DECIMAL,
        /// <summary>Length of a part: positive.</summary>
        Length,
        /// <summary>Linear measure: positive.</summary>
        Linear,
        /// <summary>Distance or offset: may be negative.</summary>
        Distance
    }
}
