/*
 * Holds constant docking panel names: input and project explorer at the top, a nested Views class
 * for the view panels, and a nested Messages class for the validation info area.
 */
namespace VALDEZO.Contracts
{
    public static class DockingPanels
    {
        public const string INPUT_PANEL_NAME = "INPUT";
        public const string PROJECTEXPLORER_PANEL_NAME = "PROJECTEXPLORER";

        public static class Views
        {
            /// <summary>
            /// The printing panel's name is stored as VIEWRESULTS, so the constant's name and its
            /// value do not match.
            /// </summary>
            public const string VIEW_PRINTING_PANEL_NAME = "VIEWRESULTS";
            public const string VIEW_2D_PANEL_NAME = "VIEW2D";
            public const string VIEW_3D_PANEL_NAME = "VIEW3D";
            public const string VIEW_RESULTEXPLORER_PANEL_NAME = "VIEWRESULTEXPLORER";
        }


        public static class Messages
        {
            public const string INFOAREA_VALIDATION_PANEL_NAME = "INFOAREAVALIDATION";
        }

    }
}
