/*
 * Exposes the 2D vp_Picture and builds a vp_PartPicture for a given viewport and
 * EGraphic2DPartPicture selection.
 */
using SellaVia.Common;
using SellaVia.ViewGraphic;

namespace VALDEZO.Contracts
{
    public interface IGraphic2DService: IService
    {
        vp_Picture Picture { get; }
        vp_PartPicture GetPartPicture(vp_Viewport viewPort, EGraphic2DPartPicture parts);
    }
}
