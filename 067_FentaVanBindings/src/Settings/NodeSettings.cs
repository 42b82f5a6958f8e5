namespace FentaVan.Bindings.Settings
{
    /// <summary>
    /// Determines the behavior on how to handle settings for a node.
    /// </summary>
    public class NodeSettings
    {

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeSettings"/> class.
        /// </summary>
        public NodeSettings()
        {
            // With true, a manual update on a broken target chain writes nothing; with false it
            // writes the descriptor's DefaultValue.
            this.SkipUpdateOnChainBroken = true;
        }


        #endregion .ctor


        #region public properties

        /// <summary>
        /// Gets or sets a value whenever UpdateOnChainBroken shall be skipped or not.
        /// Default value is <see langword="true" />.
        /// </summary>
        public bool SkipUpdateOnChainBroken { get; set; }


        #endregion public properties

    }
}
