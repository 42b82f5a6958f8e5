/*
 * Builds a two-dimensional section drawing of a rail inside the component that holds it, as a set
 * of drawing parts added to the base picture. The public constructor reads the position model and
 * services from the application service and gets the selected rail. It then adds the component
 * contour, the rail rectangle, the anchors and the load arrows, in that order. Every length is
 * read in millimetres and used directly as a drawing coordinate, with x = 0 at the start of the
 * rail. The load methods read the position's loads, geometry and design code to decide which
 * arrows and labels to draw.
 */
namespace VALDEZO.Graphic2D.GraphicParts
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using SellaVia.Common;
    using SellaVia.Log;
    using SellaVia.Measurement;
    using SellaVia.ViewGraphic;
    using VALDEZO.Contracts;

    /// <summary>
    /// Section picture whose shapes are all created and registered with Add inside the public
    /// constructor, so an instance is complete once it has been constructed.
    /// </summary>
    class Graphic2DSection : vp_PartPicture
    {
        #region Fields

        private ICalculationService _calculationService;
        /// <summary>
        /// Comes from the view controller's model through an 'as' cast, so it is null when that
        /// model does not implement IPosition.
        /// </summary>
        private IPosition _position;
        /// <summary>
        /// Upper limit in mm for the drawn overhangs e1 and e2. It starts at 500, and CreateEdges
        /// lowers it to a quarter of the rail length when that is smaller; for example, a 1200 mm
        /// rail gives 300.
        /// </summary>
        private double _maxEdgeSpace = 500;
        /// <summary>
        /// Cap in mm for the drawn component thickness. A thicker component is drawn 300 high and
        /// gets break lines and an overlined dimension text.
        /// </summary>
        private const double maxComponentThickness = 300;
        /// <summary>
        /// Distance in mm between the two dashed lines that make up each break mark.
        /// </summary>
        private const double dashLineGap = 5.0;
        /// <summary>
        /// Passed unchanged to the dimension line's MLFakt.
        /// </summary>
        private float _dimLineMLFaktor = 0.2f;
        private IVarNameService _varNameService;

        #endregion


        #region Constructor

        /// <summary>
        /// Leaves the services and the position unset and adds no parts.
        /// </summary>
        protected Graphic2DSection()
        {

        }

        /// <summary>
        /// Stores the services first. When no rail is selected it returns at once, so the picture
        /// stays empty.
        /// </summary>
        public Graphic2DSection(IApplicationService applicationService, vp_Viewport viewport)
            : base(viewport)
        {
            this._position = applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;
            this._calculationService = applicationService.GetService<ICalculationService>();
            this._varNameService = applicationService.GetService<IVarNameService>();

            IRail selectedRail = this._calculationService.SelectedRail;
            if (selectedRail == null) return;

            this.CreateEdges(selectedRail, ref viewport);
            this.CreateRail(selectedRail);
            this.CreateAnchors(selectedRail);
            this.CreateLoads(ref viewport, selectedRail);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property looks up its symbol in the variable name service on every access. Load
        /// labels are built as Name followed by Index.
        /// </summary>
        public IVarNameWrapper Nd => this._varNameService["Loads.Nd"];
        public IVarNameWrapper Nxd => this._varNameService["Loads.Nxd"];
        public IVarNameWrapper Vd => this._varNameService["Loads.Vd"];
        public IVarNameWrapper Nkg => this._varNameService["Loads.Nkg"];
        public IVarNameWrapper Nkq => this._varNameService["Loads.Nkq"];
        public IVarNameWrapper Nxkg => this._varNameService["Loads.Nxkg"];
        public IVarNameWrapper Nxkq => this._varNameService["Loads.Nxkq"];
        public IVarNameWrapper Vkg => this._varNameService["Loads.Vkg"];
        public IVarNameWrapper Vkq => this._varNameService["Loads.Vkq"];

        #endregion


        #region Create Graphic Parts

        /// <summary>
        /// Draws the component around the rail as one polygon: bottom edge, right end, top edge,
        /// then left end. An end that has a real edge becomes a straight side, and an end without
        /// one becomes a wavy cut line. When an edge distance reached the limit, a pair of dashed
        /// break lines is added. The method ends with the thickness dimension.
        /// </summary>
        private void CreateEdges(IRail rail, ref vp_Viewport viewport)
        {
            vp_Polygon contour = new vp_Polygon();
            this.Add(contour);
            contour.FillColor = Color.LightGray;

            double lengthMm = rail.Properties.Length.get_Value(Linear.mm);
            // Example: a 1000 mm rail gives 1000 / 4 = 250, which is below the default of 500, so
            // any overhang wider than 250 mm is shortened.
            this._maxEdgeSpace = lengthMm / 4 < this._maxEdgeSpace ? lengthMm / 4 : this._maxEdgeSpace;
            // The overhang is the real edge distance only when that side has an edge and the
            // distance is below the limit; otherwise it is the limit. With a limit of 250: an edge
            // at 100 gives 100, an edge at 400 gives 250, and no edge gives 250.
            double e1 = this._position.Geometry.EdgeE1 && this._position.Geometry.e1[Linear.mm] < this._maxEdgeSpace ? this._position.Geometry.e1[Linear.mm] : this._maxEdgeSpace;
            double e2 = this._position.Geometry.EdgeE2 && this._position.Geometry.e2[Linear.mm] < this._maxEdgeSpace ? this._position.Geometry.e2[Linear.mm] : this._maxEdgeSpace;
            // Example: a thickness of 180 mm is drawn as 180, and 450 mm is drawn as 300.
            double componentThickness = this._position.Geometry.ComponentThickness[Linear.mm] < maxComponentThickness ? this._position.Geometry.ComponentThickness[Linear.mm] : maxComponentThickness;

            // Bottom-left corner. The top of the contour ends up at the rail height Hch, so the
            // bottom lies componentThickness below it.
            contour.NewPoint(-e1, -componentThickness + rail.Properties.Hch.get_Value(Linear.mm));
            // Bottom edge across the left overhang, the rail and the right overhang. This makes
            // contour points 0 and 1 the two bottom corners, which the break lines further down
            // rely on.
            contour.NewPointDelta(e1 + lengthMm + e2, 0.0);

            // Right end, rising by componentThickness from the bottom-right corner. With an edge
            // it is a straight side; without one, CreateBezierCurve appends a wavy line to the
            // same contour.
            if (this._position.Geometry.EdgeE2)
            {
                // e2 reaches the limit only when the real distance was at or above it. The dashed
                // pair is then drawn halfway into the overhang, with the second line dashLineGap
                // further right.
                if (e2 >= this._maxEdgeSpace)
                {
                    vp_Line edgeLine1 = new vp_Line();
                    this.Add(edgeLine1);
                    edgeLine1.LineStyle = DashStyle.Dash;
                    edgeLine1.SetValue(new vp_Point(contour.LastPoint.X - e2 / 2, contour.LastPoint.Y), new vp_Point(contour.LastPoint.X - e2 / 2, contour.LastPoint.Y + componentThickness));

                    vp_Line edgeLine2 = new vp_Line();
                    this.Add(edgeLine2);
                    edgeLine2.LineStyle = DashStyle.Dash;
                    edgeLine2.SetValue(new vp_Point(contour.LastPoint.X - e2 / 2 + dashLineGap, contour.LastPoint.Y), new vp_Point(contour.LastPoint.X - e2 / 2 + dashLineGap, contour.LastPoint.Y + componentThickness));
                }
                // Both control points equal the end point, so this segment is a straight vertical
                // line.
                contour.CreateBezierSegment(contour.LastPoint, new vp_Point(contour.LastPoint.X, contour.LastPoint.Y + componentThickness), new vp_Point(contour.LastPoint.X, contour.LastPoint.Y + componentThickness), 20);
            }
            else this.CreateBezierCurve(contour.LastPoint, new vp_Point(contour.LastPoint.X, contour.LastPoint.Y + componentThickness), eCurveDirection.vertical, ref contour);

            // Top edge at height Hch, running back left by the full width of the bottom edge to x
            // = -e1.
            contour.NewPointDelta(-e2 - lengthMm - e1, 0.0);

            // The left end mirrors the right end but runs downward, ending at the bottom-left
            // corner. Its dashed pair sits e1/2 to the right of the left side.
            if (this._position.Geometry.EdgeE1)
            {
                if (e1 >= this._maxEdgeSpace)
                {
                    vp_Line edgeLine1 = new vp_Line();
                    this.Add(edgeLine1);
                    edgeLine1.LineStyle = DashStyle.Dash;
                    edgeLine1.SetValue(new vp_Point(contour.LastPoint.X + e1 / 2, contour.LastPoint.Y), new vp_Point(contour.LastPoint.X + e1 / 2, contour.LastPoint.Y - componentThickness));

                    vp_Line edgeLine2 = new vp_Line();
                    this.Add(edgeLine2);
                    edgeLine2.LineStyle = DashStyle.Dash;
                    edgeLine2.SetValue(new vp_Point(contour.LastPoint.X + e1 / 2 + dashLineGap, contour.LastPoint.Y), new vp_Point(contour.LastPoint.X + e1 / 2 + dashLineGap, contour.LastPoint.Y - componentThickness));
                }
                contour.CreateBezierSegment(contour.LastPoint, new vp_Point(contour.LastPoint.X, contour.LastPoint.Y - componentThickness), new vp_Point(contour.LastPoint.X, contour.LastPoint.Y - componentThickness), 20);
            }
            else this.CreateBezierCurve(contour.LastPoint, new vp_Point(contour.LastPoint.X, contour.LastPoint.Y - componentThickness), eCurveDirection.vertical, ref contour);

            //stingerlapp
            if (componentThickness >= maxComponentThickness)
            {
                // Drawn only when the thickness was capped. This horizontal line lies 50 mm above
                // the bottom edge and extends 100 mm past both bottom corners. That way it crosses
                // the left and right ends whether they are straight or wavy.
                var p1 = new vp_Point(contour.get_Point(0).X - 100, contour.get_Point(0).Y + 50);
                var p2 = new vp_Point(contour.get_Point(1).X + 100, contour.get_Point(1).Y + 50);
                List<vp_Point> stringerlappCutpoints = this.GetCutPoints(p1, p2, ref contour);
                // With fewer than two crossings no line is drawn. Otherwise the first two
                // crossings, in contour edge order, are joined.
                if (stringerlappCutpoints.Count >= 2)
                {
                    vp_Line stringerlappline = new vp_Line();
                    this.Add(stringerlappline);
                    stringerlappline.LineStyle = DashStyle.Dash;
                    stringerlappline.SetValue(stringerlappCutpoints[0], stringerlappCutpoints[1]);
                }
                // The second break line lies dashLineGap higher, so the two lines form a pair.
                p1 = new vp_Point(contour.get_Point(0).X - 100, contour.get_Point(0).Y + 50 + dashLineGap);
                p2 = new vp_Point(contour.get_Point(1).X + 100, contour.get_Point(1).Y + 50 + dashLineGap);
                stringerlappCutpoints = this.GetCutPoints(p1, p2, ref contour);
                if (stringerlappCutpoints.Count >= 2)
                {
                    vp_Line stringerlappline = new vp_Line();
                    this.Add(stringerlappline);
                    stringerlappline.LineStyle = DashStyle.Dash;
                    stringerlappline.SetValue(stringerlappCutpoints[0], stringerlappCutpoints[1]);
                }
            }
            //stingerlapp

            //maßlinie
            vp_Dimensional_Line dimLine = new vp_Dimensional_Line(ref viewport);
            this.Add(dimLine);
            dimLine.TextPortrayal = vp_DimensionalObject.eTextPortrayal.Box;
            // The overlined text goes with the break lines: when the thickness is capped, the
            // drawn height is shorter than the real one.
            if (componentThickness >= maxComponentThickness) dimLine.TextOverline = true;
            dimLine.MLFakt = this._dimLineMLFaktor;
            // Vertical dimension at the right end of the contour, from its bottom (Hch -
            // componentThickness) to its top (Hch), labelled h.
            dimLine.SetValue(lengthMm + e2, rail.Properties.Hch.get_Value(Linear.mm) - componentThickness, lengthMm + e2, rail.Properties.Hch.get_Value(Linear.mm), "h");
        }

        /// <summary>
        /// Collects where the given line crosses the contour, testing each edge from point i to
        /// point i + 1 in point order. The loop runs up to Count - 2, so only edges between
        /// consecutive stored points are tested.
        /// </summary>
        private List<vp_Point> GetCutPoints(vp_Point lineStartPoint, vp_Point lineEndPoint, ref vp_Polygon contour)
        {
            List<vp_Point> intersectionPoints = new List<vp_Point>();

            for (int i = 0; i < contour.Count - 1; i++)
            {
                vp_Point p1 = contour.get_Point(i);
                vp_Point p2;
                if (i == contour.Count){
                    p2 = contour.get_Point(0);
                }
                else p2 = contour.get_Point(i+1);

                vp_Point inters = Geo.CutLines(p1, p2, lineStartPoint, lineEndPoint, true, false);
                // A null result means this edge has no crossing, and it is skipped.
                if(inters != null) intersectionPoints.Add(inters);
            }
            return intersectionPoints;
        }

        /// <summary>
        /// Appends a wavy line from startPoint to endPoint to the contour as a chain of Bézier
        /// segments. It first splits the span into points spaced at growing steps. It then joins
        /// each point to the next with a segment whose two control points lie on opposite sides,
        /// which gives each segment an S shape. Control points are computed from contour.LastPoint,
        /// so startPoint is expected to be the contour's current end, as both callers pass.
        /// </summary>
        private void CreateBezierCurve(vp_Point startPoint, vp_Point endPoint, eCurveDirection direction, ref vp_Polygon contour)
        {
            List<vp_Point> pointList = new List<vp_Point>();
            if (direction.Equals(eCurveDirection.horizontal))
            {
                // The direction flag lets a single stop test work for both directions. Steps grow
                // by 10 % of the signed span each time, giving points at 0, 10, 30 and 60 %; in
                // exact arithmetic the next step reaches 100 % and is removed, because endPoint is
                // the target of the last segment.
                bool rightOriented = startPoint.X < endPoint.X ? true : false;
                double deltaXAbs = endPoint.X - startPoint.X;
                double summXDistance = 0;
                double xPosition = startPoint.X;
                pointList.Add(new vp_Point(xPosition, startPoint.Y));

                // The int.MaxValue bound is only a ceiling; the break ends the loop once a point
                // reaches or passes endPoint. A zero span stops at the first step and leaves just
                // the start point, so a single segment is drawn.
                for (int i = 0; i < int.MaxValue; i++)
                {
                    summXDistance += 10;
                    xPosition += deltaXAbs * summXDistance / 100;
                    pointList.Add(new vp_Point(xPosition, startPoint.Y));
                    if ((rightOriented && xPosition >= endPoint.X) || (!rightOriented && xPosition <= endPoint.X))
                    {
                        pointList.RemoveAt(pointList.Count - 1);
                        break;
                    }
                }

                // The control offset is 1/40 of the signed span, so it switches sides when the
                // curve runs the other way.
                double ctrlPos = deltaXAbs / 40;
                foreach (vp_Point point in pointList)
                {
                    double deltaX;
                    vp_Point ctrlStart;
                    vp_Point ctrlEnd;

                    // IndexOf finds the position of this point in the list. The last point joins
                    // endPoint, with the second control point on the line itself, so the wave
                    // flattens into the end.
                    if (pointList.IndexOf(point) == pointList.Count - 1)
                    {
                        deltaX = endPoint.X - point.X;
                        ctrlStart = new vp_Point(contour.LastPoint.X + deltaX / 2, contour.LastPoint.Y - ctrlPos);
                        ctrlEnd = new vp_Point(contour.LastPoint.X + deltaX / 2, contour.LastPoint.Y);
                        contour.CreateBezierSegment(ctrlStart, ctrlEnd, endPoint, 40);
                    }
                    else
                    {
                        // Any other point joins the next list point. The first control point is
                        // pushed to one side of the current contour end and the second to the
                        // other side, halfway along the step.
                        deltaX = pointList[pointList.IndexOf(point) + 1].X - point.X;
                        ctrlStart = new vp_Point(contour.LastPoint.X + deltaX / 2, contour.LastPoint.Y - ctrlPos);
                        ctrlEnd = new vp_Point(contour.LastPoint.X + deltaX / 2, contour.LastPoint.Y + ctrlPos);
                        contour.CreateBezierSegment(ctrlStart, ctrlEnd, pointList[pointList.IndexOf(point) + 1], 40);
                    }
                }
            }
            else if (direction.Equals(eCurveDirection.vertical))
            {
                // Vertical steps grow by 20 % each, giving points at 0, 20 and 60 %, and the 120 %
                // point is removed. Example: from y 0 to y 300 the points are 0, 60 and 180, and
                // the segments run 0–60, 60–180 and 180–300.
                bool topOriented = startPoint.Y < endPoint.Y ? true : false;
                double deltaYAbs = endPoint.Y - startPoint.Y;
                double summYDistance = 0;
                double yPosition = startPoint.Y;
                pointList.Add(new vp_Point(startPoint.X, yPosition));

                for (int i = 0; i < int.MaxValue; i++)
                {
                    summYDistance += 20;
                    yPosition += deltaYAbs * summYDistance / 100;
                    pointList.Add(new vp_Point(startPoint.X, yPosition));
                    if ((topOriented && yPosition >= endPoint.Y) || (!topOriented && yPosition <= endPoint.Y))
                    {
                        pointList.RemoveAt(pointList.Count - 1);
                        break;
                    }
                }

                // The offset is 1/20 of the signed span: 15 mm for a 300 mm rise and -15 mm for a
                // 300 mm fall. This mirrors the wave on the descending left end.
                double ctrlPos = deltaYAbs / 20;
                foreach (vp_Point point in pointList)
                {
                    double deltaY;
                    vp_Point ctrlStart;
                    vp_Point ctrlEnd;
                    // Last point: the segment runs to endPoint, with its second control point on
                    // the line.
                    if (pointList.IndexOf(point) == pointList.Count - 1)
                    {
                        deltaY = endPoint.Y - point.Y;
                        ctrlStart = new vp_Point(contour.LastPoint.X - ctrlPos, contour.LastPoint.Y + deltaY / 2);
                        ctrlEnd = new vp_Point(contour.LastPoint.X, contour.LastPoint.Y + deltaY / 2);
                        contour.CreateBezierSegment(ctrlStart, ctrlEnd, endPoint, 40);
                    }
                    else
                    {
                        // Other points: the segment runs to the next point, with control points
                        // ctrlPos to the left and ctrlPos to the right of the current contour end,
                        // halfway along the step.
                        deltaY = pointList[pointList.IndexOf(point) + 1].Y - point.Y;
                        ctrlStart = new vp_Point(contour.LastPoint.X - ctrlPos, contour.LastPoint.Y + deltaY / 2);
                        ctrlEnd = new vp_Point(contour.LastPoint.X + ctrlPos, contour.LastPoint.Y + deltaY / 2);
                        contour.CreateBezierSegment(ctrlStart, ctrlEnd, pointList[pointList.IndexOf(point) + 1], 40);
                    }
                }
            }
        }

        /// <summary>
        /// Picks load positions and labels from the load input. Simple input puts one load at
        /// mid-span, or two loads LoadDistance apart and centred on mid-span. Advanced input draws
        /// one set per point load at that load's x. Design loads draw Nd in blue; characteristic
        /// loads draw Nkg in blue with Nkq stacked above it in green. Horizontal arrows are
        /// requested only when no rail pair is used, and CreateLoadHorizontal limits them further
        /// to DiBt.
        /// </summary>
        private void CreateLoads(ref vp_Viewport viewport, IRail rail)
        {
            if (this._position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
            {
                if (this._position.Loads.SimpleLoad.Type.Equals(ESimpleLoadType.SingleLoad))
                {
                    if (this._position.Loads.LoadType.Equals(ELoadType.design))
                    {
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nd.Name + this.Nd.Index);

                        if (!this._position.Geometry.RailPairUsed)
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxd.Name + this.Nxd.Index);
                    }
                    else
                    {
                        // For fatigue proofs, ' deltaN' is appended to the vertical Nkq labels
                        // only.
                        string additionalLoadText = this._position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading) ? " deltaN" : "";
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nkg.Name + this.Nkg.Index);
                        // Stack 2 places the Nkq arrow one arrow height above the Nkg arrow, which
                        // uses the default stack 1.
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nkq.Name + this.Nkq.Index + additionalLoadText, 2);

                        if (!this._position.Geometry.RailPairUsed)
                        {
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxkg.Name + this.Nxkg.Index);
                            // Nxkg gets stack 0 through the short overload and Nxkq gets stack 1,
                            // so the green horizontal arrow sits one arrow width above the blue
                            // one.
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nxkq.Name + this.Nxkq.Index, 1);
                        }
                    }
                }
                else //multiple Load
                {
                    if (this._position.Loads.LoadType.Equals(ELoadType.design))
                    {
                        // Example: a length of 2000 and a LoadDistance of 600 place the two loads
                        // at 700 and 1300, labelled ',1' and ',2'.
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nd.Name + this.Nd.Index + ",1");
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nd.Name + this.Nd.Index + ",2");

                        if (!this._position.Geometry.RailPairUsed)
                        {
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxd.Name + this.Nxd.Index + ",1");
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxd.Name + this.Nxd.Index + ",2");
                        }
                    }
                    else
                    {
                        string additionalLoadText = this._position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading) ? " deltaN" : "";
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nkg.Name + this.Nkg.Index + ",1");
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nkq.Name + this.Nkq.Index + ",1" + additionalLoadText, 2);

                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nkg.Name + this.Nkg.Index + ",2");
                        this.CreateLoadVertical(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nkq.Name + this.Nkq.Index + ",2" + additionalLoadText, 2);

                        if (!this._position.Geometry.RailPairUsed)
                        {
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxkg.Name + this.Nxkg.Index + ",1");
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nxkq.Name + this.Nxkq.Index + ",1", 1);

                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, this.Nxkg.Name + this.Nxkg.Index + ",2");
                            this.CreateLoadHorizontal(ref viewport, rail.Properties.Length.get_Value(Linear.mm) / 2 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, rail.Properties.Hch.get_Value(Linear.mm), Color.Green, this.Nxkq.Name + this.Nxkq.Index + ",2", 1);
                        }
                    }
                }
            }
            else //Advanced
            {
                foreach (IDesignLoad pointLoad in this._position.Loads.Pointloads)
                {
                    // Load numbers are 1-based list positions found with IndexOf, so an entry
                    // equal to an earlier one gets the earlier number.
                    int i = this._position.Loads.Pointloads.IndexOf(pointLoad) + 1;

                    if (this._position.Loads.LoadType.Equals(ELoadType.design))
                    {
                        this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, String.Format("{0}{1},{2}", this.Nd.Name, this.Nd.Index, i));
                        if (!this._position.Geometry.RailPairUsed)
                            this.CreateLoadHorizontal(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, String.Format("{0}{1},{2}", this.Nxd.Name, this.Nxd.Index, i));
                    }
                    else
                    {
                        string additionalLoadText = this._position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading) ? " deltaN" : "";
                        this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, String.Format("{0}{1},{2}", this.Nkg.Name, this.Nkg.Index, i));
                        this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Green, String.Format("{0}{1},{2}" + additionalLoadText, this.Nkq.Name, this.Nkq.Index, i), 2);

                        if (!this._position.Geometry.RailPairUsed)
                        {
                            this.CreateLoadHorizontal(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Blue, String.Format("{0}{1},{2}", this.Nxkg.Name, this.Nxkg.Index, i));
                            this.CreateLoadHorizontal(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.Green, String.Format("{0}{1},{2}", this.Nxkq.Name, this.Nxkq.Index, i), 1);
                        }
                    }
                }

                // With a rail pair, the PointloadsRailPair list adds vertical arrows only, in dark
                // blue and dark green, numbered from 1 within that list.
                if (this._position.Geometry.RailPairUsed)
                {
                    foreach (IDesignLoad pointLoad in this._position.Loads.PointloadsRailPair)
                    {
                        int i = this._position.Loads.PointloadsRailPair.IndexOf(pointLoad) + 1;

                        if (this._position.Loads.LoadType.Equals(ELoadType.design))
                            this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.DarkBlue, String.Format("{0}{1},{2}", this.Nd.Name, this.Nd.Index, i));
                        else
                        {
                            string additionalLoadText = this._position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading) ? " deltaN" : "";
                            this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.DarkBlue, String.Format("{0}{1},{2}", this.Nkg.Name, this.Nkg.Index, i));
                            this.CreateLoadVertical(ref viewport, pointLoad.x[Linear.mm], rail.Properties.Hch.get_Value(Linear.mm), Color.DarkGreen, String.Format("{0}{1},{2}" + additionalLoadText, this.Nkq.Name, this.Nkq.Index, i), 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The default stack of 1 lifts the arrow one arrow height above y.
        /// </summary>
        private void CreateLoadVertical(ref vp_Viewport viewport, double x, double y, Color color, string description)
            => this.CreateLoadVertical(ref viewport, x, y, color, description, 1);

        /// <summary>
        /// Builds the arrow at the origin, then moves it to x and stack arrow heights above y, so
        /// loads at the same x do not overlap. Example: if the arrow is 50 high, stack 2 places it
        /// at y + 100.
        /// </summary>
        private void CreateLoadVertical(ref vp_Viewport viewport, double x, double y, Color color, string description, int stack)
        {
            // Arrow (Kraft)
            vp_PolygonArrow loadPoint = new vp_PolygonArrow(ref viewport);
            this.Add(loadPoint);
            loadPoint.SetValue(0.0, 0.0, 50.0, -90.0);
            loadPoint.LineColor = color;
            // Bounds is read after SetValue, so the offset uses the size of the arrow just built.
            loadPoint.MoveTo(x, y + stack * loadPoint.Bounds.Height);

            // Text (Lasttyp)
            vp_Text loadTypeText = new vp_Text(ref viewport);
            this.Add(loadTypeText);
            // The text is first placed from the arrow's bounds, then moved to the same point as
            // the arrow, with Far vertical alignment.
            loadTypeText.SetValue(loadPoint.Bounds.X + loadPoint.Bounds.Width, loadPoint.Bounds.Y + loadPoint.Bounds.Height, description);
            loadTypeText.VerticalAlignment = StringAlignment.Far;
            loadTypeText.MoveTo(x, y + stack * loadPoint.Bounds.Height);
        }


        /// <summary>
        /// Horizontal loads are drawn only under design code DiBt. For other codes the call
        /// draws nothing.
        /// </summary>
        private void CreateLoadHorizontal(ref vp_Viewport viewport, double x, double y, Color color, string description)
        {
            if (this._position.Common.DesignCode == EDesignCode.DiBt)
                this.CreateLoadHorizontal(ref viewport, x, y, color, description, 0);
        }

        /// <summary>
        /// Follows the vertical arrow's pattern, but the offset uses the arrow's width on both
        /// axes: x moves right by one width and y rises by stack widths. The DiBt check is repeated
        /// here, so calls that pass a stack directly are gated too.
        /// </summary>
        private void CreateLoadHorizontal(ref vp_Viewport viewport, double x, double y, Color color, string description, int stack)
        {
            if (this._position.Common.DesignCode == EDesignCode.DiBt)
            {

                // Arrow (Kraft)
                vp_PolygonArrow loadPoint = new vp_PolygonArrow(ref viewport);
                this.Add(loadPoint);
                loadPoint.SetValue(0.0, 0.0, 50.0, 180.0);
                loadPoint.LineColor = color;
                loadPoint.MoveTo(x + loadPoint.Bounds.Width, y + stack * loadPoint.Bounds.Width);

                // Text (Lasttyp)
                vp_Text loadTypeText = new vp_Text(ref viewport);
                this.Add(loadTypeText);
                loadTypeText.SetValue(loadPoint.Bounds.X + loadPoint.Bounds.Width, loadPoint.Bounds.Y + loadPoint.Bounds.Height, description);
                loadTypeText.VerticalAlignment = StringAlignment.Far;
                loadTypeText.MoveTo(x + loadPoint.Bounds.Width, y + stack * loadPoint.Bounds.Width);
            }
        }


        private void CreateAnchors(IRail rail)
        {
            foreach (IAnchor anchor in rail.Anchors)
            {
                if (anchor.Properties.Profile.AnchorType.Equals(EAnchorType.B6))
                    this.CreateAnchorB6(anchor);

                if (anchor.Properties.Profile.AnchorType.Equals(EAnchorType.I))
                    this.CreateAnchorI(anchor);
            }
        }

        /// <summary>
        /// Draws an I-shaped anchor hanging down from y = 0: an upper head, a narrower shaft and a
        /// lower head. It is traced as one polygon down the left side, across the bottom and back
        /// up the right. The explicit cast throws InvalidCastException when the geometry is not an
        /// IAnchorGeometryI.
        /// </summary>
        private void CreateAnchorI(IAnchor anchor)
        {
            IAnchorGeometryI profile = (IAnchorGeometryI)anchor.Properties.Geometry;

            double headWidth = profile.HeadWidth.get_Value(Linear.mm);
            double headHeight = profile.HeadHeight.get_Value(Linear.mm);
            double shaftHeight = profile.ShaftHeight.get_Value(Linear.mm);
            double shaftDepth = profile.ShaftDepth.get_Value(Linear.mm);
            double xAnchorPosition = anchor.x.get_Value(Linear.mm);

            vp_Polygon contour = new vp_Polygon();
            this.Add(contour);

            // Point 0 is the top-left corner, points 1–4 run down the left side to the lower head,
            // 5 and 6 are the bottom corners, and 7–11 mirror this up the right side. Example:
            // headWidth 40 and shaftDepth 10 inset the shaft by 15 on each side.
            contour.NewPoint(0, 0);
            contour.NewPointDelta(0, -headHeight);
            contour.NewPointDelta(headWidth / 2 - shaftDepth / 2, 0);
            contour.NewPointDelta(0, -shaftHeight);
            contour.NewPointDelta(-headWidth / 2 + shaftDepth / 2, 0);
            contour.NewPointDelta(0, -headHeight);

            contour.NewPointDelta(headWidth, 0);

            contour.NewPointDelta(0, headHeight);
            contour.NewPointDelta(-headWidth / 2 + shaftDepth / 2, 0);
            contour.NewPointDelta(0, shaftHeight);
            contour.NewPointDelta(headWidth / 2 - shaftDepth / 2, 0);
            contour.NewPointDelta(0, headHeight);

            // The offset of half the head width matches point 0 at the head's left side. The lines
            // below read the points after this move, so they follow it.
            contour.MoveTo(xAnchorPosition - headWidth / 2, 0);
            contour.FillColor = Color.Yellow;

            vp_Line line1 = new vp_Line();
            vp_Line line2 = new vp_Line();
            this.Add(line1);
            this.Add(line2);
            // Points 2–9 and 3–8 run across the top and bottom of the shaft, separating it from
            // the two heads.
            line1.SetValue(contour.get_Point(2), contour.get_Point(9));
            line2.SetValue(contour.get_Point(3), contour.get_Point(8));
        }

        /// <summary>
        /// Draws a B6 anchor hanging down from y = 0: a shaft d1 wide and shaftHeight long, then a
        /// taper over headHeight - delta out to the head width d2, then a straight head part delta
        /// high.
        /// </summary>
        private void CreateAnchorB6(IAnchor anchor)
        {
            double d2 = anchor.Properties.D2.get_Value(Linear.mm);
            double d1 = anchor.Properties.D1.get_Value(Linear.mm);
            double delta = anchor.Properties.Delta.get_Value(Linear.mm);
            double headHeight = anchor.Properties.HeadHeight.get_Value(Linear.mm);
            double shaftHeight = anchor.Properties.ShaftHeight.get_Value(Linear.mm);
            double xAnchorPosition = anchor.x.get_Value(Linear.mm);

            vp_Polygon contour = new vp_Polygon();
            this.Add(contour);

            // Point 0 is the shaft's top-left, 1 its bottom-left, 2 the start of the straight head
            // part, 3 and 4 the head's bottom corners, 5 back at the straight part's top, 6 the
            // shaft's bottom-right and 7 its top-right. Example: d1 10 and d2 20 make the head
            // stick out 5 on each side.
            contour.NewPoint(0, 0);
            contour.NewPointDelta(0, -shaftHeight);
            contour.NewPointDelta(-((d2 - d1) / 2), -(headHeight - delta));
            contour.NewPointDelta(0, -delta);
            contour.NewPointDelta(d2, 0);
            contour.NewPointDelta(0, delta);
            contour.NewPointDelta(-((d2 - d1) / 2), (headHeight - delta));
            contour.NewPointDelta(0, shaftHeight);

            // The offset uses half the shaft width d1, matching point 0 at the shaft's left side
            // even though the head sticks out further.
            contour.MoveTo(xAnchorPosition - d1 / 2, 0);
            contour.FillColor = Color.Yellow;

            vp_Line line1 = new vp_Line();
            vp_Line line2 = new vp_Line();
            this.Add(line1);
            this.Add(line2);
            // Points 1–6 close off the bottom of the shaft, and points 2–5 mark where the taper
            // meets the straight head part.
            line1.SetValue(contour.get_Point(1), contour.get_Point(6));
            line2.SetValue(contour.get_Point(2), contour.get_Point(5));
        }

        private void CreateRail(IRail rail)
        {
            // Rail drawn as a light blue rectangle from 0, 0 with the rail length and Hch. Loads
            // are placed at height Hch, which is also the top of the contour.
            vp_Rectangle frame = new vp_Rectangle();
            frame.FillColor = Color.LightBlue;
            this.Add(frame);
            frame.SetValueC(0, 0, rail.Properties.Length.get_Value(Linear.mm), rail.Properties.Hch.get_Value(Linear.mm));
        }

        #endregion


        #region Helper Enums

        enum eEdge
        {
            right,
            left,
        }

        /// <summary>
        /// Chooses the axis along which CreateBezierCurve splits its span; the contour ends call it
        /// with vertical.
        /// </summary>
        enum eCurveDirection
        {
            horizontal,
            vertical,
        }

        #endregion
    }
}
