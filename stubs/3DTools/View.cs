// Stand-in for 3DTools (the WPF 3D trackball library, not served by any registry): only the View
// type that VALDEZO.Contracts' IView3D.SetViewPosition names.
namespace _3DTools.Trackball
{
    /// <summary>
    /// A standard view direction of the trackball camera.
    /// </summary>
    public enum View
    {
        Front,
        Back,
        Left,
        Right,
        Top,
        Bottom,
        Isometric
    }
}
