using System.Drawing;
using SellaVia.ViewGraphic;
using Xunit;

namespace VALDEZO.Tests.Graphic
{
    /// <summary>
    /// The 2D part picture of a position (059 Graphic2DFactory / Graphic2DPlan / Graphic2DSection)
    /// on the screen (Graphic2DService) and in print (019 printGraphic2D): the rules of the
    /// SellaVia.ViewGraphic model and viewport those parts rest on.
    /// </summary>
    public class Graphic2DViewportTests
    {
        /// <summary>Plan (x -250..1250, y -230..270) and section (y -260..40), stacked as Graphic2DFactory does for both parts.</summary>
        private static vp_PartPicture BuildPlanAndSection(vp_Viewport viewport, out vp_PartPicture section)
        {
            var retVal = new vp_PartPicture(viewport);
            section = new vp_PartPicture(viewport);
            var concrete = new vp_Rectangle();
            concrete.SetValueC(-250, -260, 1500, 300);
            section.Add(concrete);
            retVal.Add(section);
            section.Reset();
            var plan = new vp_PartPicture(viewport);
            var slab = new vp_Rectangle();
            slab.SetValueC(-250, -230, 1500, 500);
            plan.Add(slab);
            retVal.Add(plan);
            plan.Reset();
            section.Move(0d, plan.Bounds.Y - section.Bounds.Y + plan.Bounds.Height + 100f, 0d);
            retVal.Viewport.Reset();
            retVal.Reset();
            return retVal;
        }

        [Fact]
        public void ScreenPicture_StacksSectionAbovePlanAndZoomAllFitsBothWithYUp()
        {
            var viewport = new vp_Viewport();
            viewport.Size(0, 0, 400, 300, false);
            var picture = new vp_Picture(viewport);

            picture.Add(BuildPlanAndSection(viewport, out vp_PartPicture section));
            picture.Viewport.ZoomAll();

            // The section starts 100 above the plan's top edge: 270 + 100.
            Assert.Equal(370f, section.Bounds.Y, 3);
            // Extent 1500 x 900 in 400 x 300: scale 400/1500, 240 high, centred vertically.
            PointF topLeft = viewport.ToDevice(-250, 670);
            PointF bottomRight = viewport.ToDevice(1250, -230);
            Assert.Equal(0f, topLeft.X, 3);
            Assert.Equal(30f, topLeft.Y, 3);
            Assert.Equal(400f, bottomRight.X, 3);
            Assert.Equal(270f, bottomRight.Y, 3);
        }

        [Fact]
        public void PrintedPicture_FitsIntoPrintAreaLessMarginsAfterReset()
        {
            var viewport = new vp_Viewport();
            viewport.PrinterMeasure = vp_Viewport.eLongMeasure.mm;
            viewport.SecondaryLMeasure = vp_Viewport.eLongMeasure.mm;
            viewport.SetMargin(1, 1);
            var partPicture = new vp_PartPicture(viewport);
            partPicture.Add(BuildPlanAndSection(viewport, out _));

            partPicture.Viewport.Size(20, 50, 170, 90, false);
            partPicture.Viewport.Reset();
            partPicture.Reset();

            // Inner area 21..189 x 51..139; 900 high limits: it fills the height, centred across.
            PointF topLeft = viewport.ToDevice(-250, 670);
            PointF bottomRight = viewport.ToDevice(1250, -230);
            Assert.Equal(51f, topLeft.Y, 3);
            Assert.Equal(139f, bottomRight.Y, 3);
            Assert.Equal(210f, topLeft.X + bottomRight.X, 3);
            Assert.Equal(1500 * 88 / 900f, bottomRight.X - topLeft.X, 3);
        }

        [Fact]
        public void LoadArrowsAnchorsAndDimensions_PlaceByReferencePointAndRightHandSide()
        {
            var viewport = new vp_Viewport();

            // Section: a vertical load of stack 1 ends on the rail top (Hch 40) at x 300.
            var down = new vp_PolygonArrow(ref viewport);
            down.SetValue(0.0, 0.0, 50.0, -90.0);
            down.MoveTo(300, 40 + 1 * down.Bounds.Height);
            Assert.Equal(50f, down.Bounds.Height, 3);
            Assert.Equal(300, down.get_Point(1).X, 6);
            Assert.Equal(40, down.get_Point(1).Y, 6);

            // Plan: a horizontal load arrow is shifted right by its width and ends on the load point.
            var left = new vp_PolygonArrow(ref viewport);
            left.SetValue(0, 0, 50, 180);
            left.MoveTo(500 + left.Bounds.Width, 20);
            Assert.Equal(500, left.get_Point(1).X, 6);
            Assert.Equal(20, left.get_Point(1).Y, 6);

            // An anchor outline built from x = 0 is centred on its position by moving its first point.
            var anchor = new vp_Polygon();
            anchor.NewPoint(0, 0);
            anchor.NewPointDelta(0, -100);
            anchor.NewPointDelta(20, 0);
            anchor.NewPointDelta(0, 100);
            anchor.MoveTo(250 - 10, 0);
            Assert.Equal(240f, anchor.Bounds.X, 3);
            Assert.Equal(-100f, anchor.Bounds.Y, 3);

            // Dimensions lie right of first-to-second point: the length (drawn right to left) above
            // the rail, the thickness (drawn upwards) right of the edge.
            var length = new vp_Dimensional_Line(ref viewport) { MLFakt = 0.2f };
            length.SetValue(1000, 40 + length.Height, 0, 40 + length.Height, "l");
            Assert.Equal(40 + 2 * length.Height, length.Bounds.Bottom, 3);
            var thickness = new vp_Dimensional_Line(ref viewport) { MLFakt = 0.2f };
            thickness.SetValue(1250, -260, 1250, 40, "h");
            Assert.Equal(1250 + thickness.Height, thickness.Bounds.Right, 3);
        }

        [Fact]
        public void ConcreteContour_BezierSidesEndOnCornersAndBreakLinesCutOnlyTheSides()
        {
            var contour = new vp_Polygon();
            contour.NewPoint(-250, -230);
            // A straight side: both control points on the start.
            contour.CreateBezierSegment(contour.LastPoint, contour.LastPoint, new vp_Point(1250, -230), 20);
            // A wavy break side.
            contour.CreateBezierSegment(new vp_Point(1250 - 15, -100), new vp_Point(1250 + 15, 100), new vp_Point(1250, 270), 40);

            Assert.Equal(61, contour.Count);
            Assert.Equal(1250, contour.get_Point(20).X, 9);
            Assert.Equal(270, contour.LastPoint.Y, 9);

            // The helper line reaches 100 past the outline; only crossings on a side count.
            var start = new vp_Point(-350, -172.5);
            var end = new vp_Point(1350, -172.5);
            var cuts = new System.Collections.Generic.List<vp_Point>();
            for (int i = 0; i < contour.Count - 1; i++)
            {
                vp_Point cut = Geo.CutLines(contour[i], contour[i + 1], start, end, true, false);
                if (cut != null)
                    cuts.Add(cut);
            }
            vp_Point onWave = Assert.Single(cuts);
            Assert.InRange(onWave.X, 1250 - 15, 1250 + 15);
            Assert.Equal(-172.5, onWave.Y, 9);
            Assert.Null(Geo.CutLines(contour[0], contour[20], new vp_Point(0, 0), new vp_Point(1, 0), false, false));
            Assert.Equal(5, Geo.Distance(new vp_Point(0, 0), new vp_Point(3, 4)), 9);
        }
    }
}
