/*
 * Builds a 2D part picture on a given viewport from a flag value: a single plan, a single section,
 * or both together with the section shifted along Y clear of the plan. Any other flag value, or
 * any exception, gives null, and exceptions are logged together with the current model's data.
 */
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using VALDEZO.Graphic2D.GraphicParts;
using System;

namespace VALDEZO.Graphic2D
{
    internal class Graphic2DFactory
    {
        public Graphic2DFactory()
        {
        }

        public static vp_PartPicture GetPartPicture(IApplicationService applicationService, vp_Viewport viewPort, EGraphic2DPartPicture parts)
        {
            try
            {
                switch (parts)
                {
                    case EGraphic2DPartPicture.Plan:
                        return new Graphic2DPlan(applicationService, viewPort);

                    case EGraphic2DPartPicture.Section:
                        return new Graphic2DSection(applicationService, viewPort);

					default:
                        // Only values with both the Plan and Section bits set are built here, e.g.
                        // Plan | Section; any other unmatched value breaks out and returns null.
                        if ((parts & EGraphic2DPartPicture.Plan) == EGraphic2DPartPicture.Plan
                            && (parts & EGraphic2DPartPicture.Section) == EGraphic2DPartPicture.Section)
                        {
                            var retVal = new vp_PartPicture(viewPort);
                            var section = new Graphic2DSection(applicationService, viewPort);
                            retVal.Add(section);
                            // Each part is reset right after being added and before its bounds are
                            // read for placement.
                            section.Reset();
                            var plan = new Graphic2DPlan(applicationService, viewPort);
                            retVal.Add(plan);
                            plan.Reset();

                            // Puts the section's Y at the plan's Y plus its height plus 100: with
                            // plan Y 0 and height 500 and section Y 20, the move is 0 - 20 + 500 +
                            // 100 = 580, so the section's Y becomes 600.
                            section.Move(0d, plan.Bounds.Y - section.Bounds.Y + plan.Bounds.Height + 100f, 0d);
                            
                            // These resets run after the move, once both parts are in their final
                            // positions.
                            retVal.Viewport.Reset();
                            retVal.Reset();
                            return retVal;
                        }
                        break;
                }
            }
            catch (Exception x) 
            {
                // The log call itself reaches services and passes the model through an 'as' cast.
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.eError, x, applicationService.GetService<IDataElementService>().Root.GetDataXML(applicationService.GetService<IViewController>().Model as SellaVia.Data.IDataXMLValues));
            }
            return null;
        }
    }
}
