namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// The whole picture shown by a viewer: the part pictures added to it, emptied by Clear.
    /// </summary>
    public class vp_Picture : vp_PartPicture
    {
        public vp_Picture(vp_Viewport viewport)
            : base(viewport)
        {
        }

        public void Clear()
        {
            RemoveAll();
        }
    }
}
