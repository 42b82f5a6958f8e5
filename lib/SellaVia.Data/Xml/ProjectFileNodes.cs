namespace SellaVia.Data.Xml.Settings
{
    /// <summary>
    /// Element names of the project file that do not depend on the file extension.
    /// </summary>
    public static class ProjectFileNodes
    {
        /// <summary>The project header.</summary>
        public const string Project = "PROJECT";

        /// <summary>The list of components and positions under the root component.</summary>
        public const string CalculationList = "CALCULATION_LIST";

        /// <summary>A component; its children follow inside it.</summary>
        public const string Component = "COMPONENT";
    }
}
