namespace VALDEZO.Options
{
    /// <summary>
    /// Provides references to different options
    /// </summary>
    internal interface IOptionReference
    {
        /// <summary>
        /// Option identifier; paired with Value and DefaultValue, which are untyped, so callers
        /// must cast to the option's expected type.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Value of the option specified by a user
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Default value of the option
        /// </summary>
        object DefaultValue { get; }
    }
}
