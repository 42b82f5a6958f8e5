namespace SellaVia.Eyeshot
{
    /// <summary>
    /// UI technology part of the native Eyeshot file name, e.g. devDept.Eyeshot.Control.x64.Wpf.v12.dll.
    /// </summary>
    public enum Technology
    {
        Wpf,
        Win
    }
}
