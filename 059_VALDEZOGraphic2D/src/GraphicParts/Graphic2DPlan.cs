/*
 * Draws a plan view of the selected rail set in concrete and adds every shape to this picture
 * part: a gray concrete outline, the rail rectangle with two inner lines, the anchors, load
 * symbols and dimension lines. The constructor reads the position model and two services, then
 * calls CreateEdges, CreateRail, CreateAnchors, CreateLoads and CreateDimensionalLines in that
 * order. CreateEdges caps _maxEdgeSpace and fills _edgePoints with the outline corners, and
 * CreateDimensionalLines reads both, so it must run after CreateEdges. When a rail pair is used,
 * the rail and anchor shapes are cloned and shifted by the pair margin, and loads and dimensions
 * are also drawn for the second rail.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Graphic2D.GraphicParts
{
  /// <summary>
  /// Picture part whose content is built once in the constructor; no method here redraws or clears
  /// shapes later.
  /// </summary>
  class Graphic2DPlan: vp_PartPicture
    {
        #region Fields

        /// <summary>
        /// Supplies the selected rail, which the constructor reads once.
        /// </summary>
        ICalculationService _calculationService;
        /// <summary>
        /// Position model holding geometry flags, edge distances, loads and the design code. It is
        /// null when the controller's Model is not an IPosition, and the Create methods dereference
        /// it without a check.
        /// </summary>
        IPosition _position;
        /// <summary>
        /// Spacing between the two parallel dashed break lines drawn for each edge that is farther
        /// away than _maxEdgeSpace.
        /// </summary>
        const double dashLineGap = 5.0;

        /// <summary>
        /// Looks up the display names and indices used to build load and dimension labels.
        /// </summary>
        private IVarNameService _varNameService;
        /// <summary>
        /// Largest edge distance that is drawn to scale. CreateEdges and CreateDimensionalLines
        /// lower it to a quarter of the rail length, and longer or absent edges are drawn at this
        /// distance.
        /// </summary>
        private double _maxEdgeSpace = 500.0;
        /// <summary>
        /// Corners of the concrete outline in the order CreateEdges adds them: [0] start and lower
        /// Y, [1] end and lower Y, [2] end and upper Y, [3] start and upper Y.
        /// CreateDimensionalLines reads indices 0 to 2, so the list must be filled first.
        /// </summary>
        private List<vp_Point> _edgePoints = new List<vp_Point>();
        /// <summary>
        /// Value given to the MLFakt property of each dimension line this class creates.
        /// </summary>
        private float _dimLineMLFaktor = 0.2f;

        #endregion

        #region Properties

        /// <summary>
        /// Leaves all services, the position model and the picture empty, since nothing is
        /// initialised here.
        /// </summary>
        protected Graphic2DPlan()
        {
        }

        /// <summary>
        /// Builds the full drawing. If no rail is selected, it returns after reading the services,
        /// and the picture stays empty.
        /// </summary>
        public Graphic2DPlan(IApplicationService applicationService, vp_Viewport viewport) : base(viewport)
        {
            // The view controller service is cast to IController and its Model read as an
            // IPosition; a Model of another type leaves _position null.
            _position = ((IController)applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;
            _calculationService = applicationService.GetService<ICalculationService>();
            _varNameService = applicationService.GetService<IVarNameService>();

            IRail rail = _calculationService.SelectedRail;
            if (rail == null)
            {
                return;
            }

            // CreateEdges must come before CreateDimensionalLines because it fills _edgePoints and
            // caps _maxEdgeSpace, which the dimension lines use.
            CreateEdges(rail);
            CreateRail(rail);
            CreateAnchors(rail);
            CreateLoads(ref viewport, rail);
            CreateDimensionalLines(ref viewport, rail);
        }

        /// <summary>
        /// These nine properties fetch a fresh wrapper from the variable-name service on each call.
        /// CreateLoads joins each Name and Index into the text shown next to a load symbol.
        /// </summary>
        public IVarNameWrapper Nd
        {
            get { return _varNameService["Loads.Nd"]; }
        }

        public IVarNameWrapper Nxd
        {
            get { return _varNameService["Loads.Nxd"]; }
        }

        public IVarNameWrapper Vd
        {
            get { return _varNameService["Loads.Vd"]; }
        }

        public IVarNameWrapper Nkg
        {
            get { return _varNameService["Loads.Nkg"]; }
        }

        public IVarNameWrapper Nkq
        {
            get { return _varNameService["Loads.Nkq"]; }
        }

        public IVarNameWrapper Nxkg
        {
            get { return _varNameService["Loads.Nxkg"]; }
        }

        public IVarNameWrapper Nxkq
        {
            get { return _varNameService["Loads.Nxkq"]; }
        }

        public IVarNameWrapper Vkg
        {
            get { return _varNameService["Loads.Vkg"]; }
        }

        public IVarNameWrapper Vkq
        {
            get { return _varNameService["Loads.Vkq"]; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds the dimension lines: the overall length "l", one line per edge whose flag is set,
        /// the rail pair spacing, and the load positions. Edge positions come from _edgePoints, so
        /// CreateEdges must have run. Each branch creates its own line, adds it to the picture, and
        /// then sets style, factor and end points.
        /// </summary>
        private void CreateDimensionalLines(ref vp_Viewport viewport, IRail rail)
        {
            double length = rail.Properties.Length[Linear.mm];
            double width = rail.Properties.Bch[Linear.mm];

            // Same cap as in CreateEdges, so the distances below match the drawn outline. Example:
            // length 1200 gives 1200 / 4 = 300, below 500, so 300 is used; length 3000 gives 750,
            // and 500 stays.
            this._maxEdgeSpace = length / 4.0 < this._maxEdgeSpace ? length / 4.0 : this._maxEdgeSpace;

            // An edge distance is used as given only when its flag is set and it is below the cap;
            // otherwise the cap is used. With a cap of 300, e1 = 200 stays 200, while e1 = 450, or
            // an unset EdgeE1, becomes 300.
            double e1 = _position.Geometry.EdgeE1 && _position.Geometry.e1[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.e1[Linear.mm] : this._maxEdgeSpace;
            double e2 = _position.Geometry.EdgeE2 && _position.Geometry.e2[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.e2[Linear.mm] : this._maxEdgeSpace;
            double c11 = _position.Geometry.EdgeC11 && _position.Geometry.c11[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.c11[Linear.mm] : this._maxEdgeSpace;
            double c12 = _position.Geometry.EdgeC12 && _position.Geometry.c12[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.c12[Linear.mm] : this._maxEdgeSpace;

            // Overall length dimension, drawn from x = length back to x = 0 at a height of Bch
            // plus the line's own Height, so it sits above the rail.
            vp_Dimensional_Line l_l = new vp_Dimensional_Line(ref viewport);
            this.Add(l_l);
            l_l.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
            l_l.MLFakt = this._dimLineMLFaktor;
            l_l.SetValue(length, rail.Properties.Bch[Linear.mm] + l_l.Height, 0, rail.Properties.Bch[Linear.mm] + l_l.Height, "l");

            // Each edge dimension is drawn only when its flag is set. TextOverline marks an edge
            // that is at or beyond the cap and therefore drawn shorter than its real distance.
            if (_position.Geometry.EdgeC11)
            {
                vp_Dimensional_Line l_1 = new vp_Dimensional_Line(ref viewport);
                this.Add(l_1);
                l_1.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                if (_position.Geometry.EdgeC11 && c11 >= this._maxEdgeSpace)
                    l_1.TextOverline = true;
                l_1.MLFakt = this._dimLineMLFaktor;
                // With a rail pair, the line ends at w/2 - RailPairMargin, the centre line of the
                // shifted rail. Its length is still c11, because _edgePoints[1].Y already includes
                // the margin.
                if (_position.Geometry.RailPairUsed)
                {
                    // Under the DiBt design code the edge dimensions use the labels ar1, ar2,
                    // ae1 and ae2 instead of c1,1, c1,2, e1 and e2.
                    l_1.SetValue(this._edgePoints[1].X, this._edgePoints[1].Y, this._edgePoints[1].X, width / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], _position.Common.DesignCode.Equals(EDesignCode.DiBt) ? "ar1" : "c1,1");
                }
                else
                {
                    // Vertical line at the outline's end, from corner [1] up to the rail centre
                    // line w/2. Example: width 60 and c11 = 100 give a line from Y = -70 to Y =
                    // 30, a length of 100.
                    l_1.SetValue(this._edgePoints[1].X, this._edgePoints[1].Y, this._edgePoints[1].X, width / 2.0, _position.Common.DesignCode.Equals(EDesignCode.DiBt) ? "ar1" : "c1,1");
                }
                    
            }

            if (_position.Geometry.EdgeC12)
            {
                vp_Dimensional_Line l_2 = new vp_Dimensional_Line(ref viewport);
                this.Add(l_2);
                l_2.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                if (_position.Geometry.EdgeC12 && c12 >= this._maxEdgeSpace)
                    l_2.TextOverline = true;
                l_2.MLFakt = this._dimLineMLFaktor;
                // Runs from the rail centre line w/2 at the end of the outline up to corner [2],
                // so its length is c12.
                l_2.SetValue(this._edgePoints[1].X, width / 2.0, this._edgePoints[2].X, this._edgePoints[2].Y, _position.Common.DesignCode.Equals(EDesignCode.DiBt) ? "ar2" : "c1,2");
            }

            if (_position.Geometry.EdgeE1)
            {
                vp_Dimensional_Line l_3 = new vp_Dimensional_Line(ref viewport);
                this.Add(l_3);
                l_3.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                if (_position.Geometry.EdgeE1 && e1 >= this._maxEdgeSpace)
                    l_3.TextOverline = true;
                l_3.MLFakt = this._dimLineMLFaktor;
                // Horizontal line along the lower outline edge from corner [0] at x = -e1 to x =
                // 0, the start of the rail, so its length is e1.
                l_3.SetValue(this._edgePoints[0].X, this._edgePoints[0].Y, 0.0, this._edgePoints[0].Y, _position.Common.DesignCode.Equals(EDesignCode.DiBt) ? "ae1" : "e1");
            }

            if (_position.Geometry.EdgeE2)
            {
                vp_Dimensional_Line l_4 = new vp_Dimensional_Line(ref viewport);
                this.Add(l_4);
                l_4.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                if (_position.Geometry.EdgeE2 && e2 >= this._maxEdgeSpace)
                    l_4.TextOverline = true;
                l_4.MLFakt = this._dimLineMLFaktor;
                // Horizontal line from the rail end at x = length to corner [1] at length + e2, so
                // its length is e2.
                l_4.SetValue(length, this._edgePoints[0].Y, this._edgePoints[1].X, this._edgePoints[1].Y, _position.Common.DesignCode.Equals(EDesignCode.DiBt) ? "ae2" : "e2");
            }

            // Spacing between the two rail centre lines, from w/2 - RailPairMargin to w/2 at the
            // outline's end, labelled "a1".
            if (_position.Geometry.RailPairUsed)
            {
                vp_Dimensional_Line l_5 = new vp_Dimensional_Line(ref viewport);
                this.Add(l_5);
                l_5.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                l_5.MLFakt = this._dimLineMLFaktor;
                l_5.SetValue(_edgePoints[1].X, width / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], _edgePoints[1].X, width / 2.0, "a1");
            }

            // Load dimensions depend on the input type. Simple input only dimensions a load pair.
            // Any other input type dimensions each point load.
            if (_position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
            {
                if (_position.Loads.SimpleLoad.Type.Equals(ESimpleLoadType.LoadPair))
                {
                    vp_Dimensional_Line l_4b = new vp_Dimensional_Line(ref viewport);
                    this.Add(l_4b);
                    l_4b.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                    l_4b.MLFakt = this._dimLineMLFaktor;
                    // Distance between the two loads of a pair, centred on the rail middle.
                    // Example: length 1200 and LoadDistance 200 give a line from x = 700 to x =
                    // 500 at Y = Bch.
                    l_4b.SetValue(rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm], rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm], "pi");
                    // The same pair dimension is repeated for the second rail, shifted down by
                    // RailPairMargin.
                    if (_position.Geometry.RailPairUsed)
                    {
                        vp_Dimensional_Line l_4c = new vp_Dimensional_Line(ref viewport);
                        this.Add(l_4c);
                        l_4c.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                        l_4c.MLFakt = this._dimLineMLFaktor;
                        l_4c.SetValue(rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], "pi");
                    }
                }
            }
            else
            {
                // The first point load is dimensioned from x = 0 to its own x. The label joins the
                // Xs name and index with "1".
                if (_position.Loads.Pointloads.Count > 0)
                {
                    vp_Dimensional_Line l_4b = new vp_Dimensional_Line(ref viewport);
                    this.Add(l_4b);
                    l_4b.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                    l_4b.MLFakt = this._dimLineMLFaktor;
                    var p4b = _position.Loads.Pointloads[0];
                    // Example: a first load at x = 150 gives a line from 150 to 0.
                    l_4b.SetValue(p4b.x[Linear.mm], rail.Properties.Bch[Linear.mm], 0, rail.Properties.Bch[Linear.mm], _varNameService["Geometry.Xs"].Name + _varNameService["Geometry.Xs"].Index + "1");
                }
                // The rail pair has its own load list. Its first load is dimensioned the same way,
                // shifted down by RailPairMargin.
                if (_position.Geometry.RailPairUsed && _position.Loads.PointloadsRailPair.Count > 0)
                {
                    vp_Dimensional_Line l_4b = new vp_Dimensional_Line(ref viewport);
                    this.Add(l_4b);
                    l_4b.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                    l_4b.MLFakt = this._dimLineMLFaktor;
                    IDesignLoad p4b = _position.Loads.PointloadsRailPair[0];
                    l_4b.SetValue(p4b.x[Linear.mm], rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], 0.0, rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], _varNameService["Geometry.Xs"].Name + _varNameService["Geometry.Xs"].Index + "1");
                }
                // Each later load gets a spacing dimension that starts at the previous load's x
                // and runs for this load's s. Loads are matched by reference and by IndexOf, so
                // the suffix is the list position plus one.
                if (_position.Loads.Pointloads.Count > 1)
                {
                    foreach (IDesignLoad load in _position.Loads.Pointloads)
                    {
                        // Skips the first load, which is already dimensioned from x = 0.
                        if (load != _position.Loads.Pointloads[0])
                        {
                            vp_Dimensional_Line l_4b = new vp_Dimensional_Line(ref viewport);
                            this.Add(l_4b);
                            l_4b.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                            l_4b.MLFakt = this._dimLineMLFaktor;
                            var p4b = _position.Loads.Pointloads[_position.Loads.Pointloads.IndexOf(load) - 1];
                            int stackHeight = _position.Loads.Pointloads.IndexOf(load) + 1;
                            // The end point is previous x plus this load's s, not this load's own
                            // x. Example: previous x = 150 and s = 200 give a line from 350 to 150
                            // labelled with the Ss name, its index and "2".
                            l_4b.SetValue(p4b.x[Linear.mm] + load.s[Linear.mm], rail.Properties.Bch[Linear.mm], p4b.x[Linear.mm], rail.Properties.Bch[Linear.mm], _varNameService["Geometry.Ss"].Name + _varNameService["Geometry.Ss"].Index + stackHeight.ToString());
                        }
                    }
                }
                // Repeats the spacing dimensions for the second rail's load list, shifted down by
                // RailPairMargin. It runs only when a rail pair is used and that list has more
                // than one load.
                if (_position.Loads.PointloadsRailPair.Count > 1 && _position.Geometry.RailPairUsed)
                {
                    foreach (IDesignLoad load in _position.Loads.PointloadsRailPair)
                    {
                        if (load != _position.Loads.PointloadsRailPair[0])
                        {
                            vp_Dimensional_Line l_4b = new vp_Dimensional_Line(ref viewport);
                            this.Add(l_4b);
                            l_4b.TextPortrayal = vp_DimensionalObject.eTextPortrayal.AboveLine;
                            l_4b.MLFakt = this._dimLineMLFaktor;
                            var p4b = _position.Loads.PointloadsRailPair[_position.Loads.PointloadsRailPair.IndexOf(load) - 1];
                            int stackHeight = _position.Loads.PointloadsRailPair.IndexOf(load) + 1;
                            l_4b.SetValue(p4b.x[Linear.mm] + load.s[Linear.mm], rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], p4b.x[Linear.mm], rail.Properties.Bch[Linear.mm] - _position.Geometry.RailPairMargin[Linear.mm], _varNameService["Geometry.Ss"].Name + _varNameService["Geometry.Ss"].Index + stackHeight.ToString());
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Draws the light gray concrete outline around the rail and records its four corners in
        /// _edgePoints. A side whose edge flag is set is drawn straight. A side without a real edge
        /// is drawn as a wavy curve, which shows the concrete going on. An edge at or beyond the
        /// cap also gets a pair of dashed break lines cutting across the outline.
        /// </summary>
        private void CreateEdges(IRail rail)
        {
            vp_Polygon polygon = new vp_Polygon();
            this.Add(polygon);
            polygon.FillColor = System.Drawing.Color.LightGray;

            double length = rail.Properties.Length[Linear.mm];
            double width = rail.Properties.Bch[Linear.mm];
            // With a rail pair, the lower side is pushed down by the pair margin, so the outline
            // also encloses the shifted second rail.
            double railMargin = _position.Geometry.RailPairUsed ? _position.Geometry.RailPairMargin[Linear.mm] : 0;

            // Caps the drawn edge distance at a quarter of the rail length. Because _maxEdgeSpace
            // is stored, CreateDimensionalLines sees the same cap.
            this._maxEdgeSpace = length / 4.0 < this._maxEdgeSpace ? length/ 4.0 : this._maxEdgeSpace;

            // Clamped distances: a value is used as given only when its flag is set and it is
            // below the cap, otherwise the cap is used. The same rule is repeated in
            // CreateDimensionalLines, so both methods must change together.
            double e1 = _position.Geometry.EdgeE1 && _position.Geometry.e1[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.e1[Linear.mm] : this._maxEdgeSpace;
            double e2 = _position.Geometry.EdgeE2 && _position.Geometry.e2[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.e2[Linear.mm] : this._maxEdgeSpace;
            double c11 = _position.Geometry.EdgeC11 && _position.Geometry.c11[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.c11[Linear.mm] : this._maxEdgeSpace;
            double c12 = _position.Geometry.EdgeC12 && _position.Geometry.c12[Linear.mm] < this._maxEdgeSpace ? _position.Geometry.c12[Linear.mm] : this._maxEdgeSpace;

            // Corners measured from the rail centre line w/2. Example: length 1200, width 60, c11
            // = 100, c12 = 300, e1 = 200, e2 = 300, no pair gives (-200, -70), (1500, -70), (1500,
            // 330), (-200, 330).
            this._edgePoints.Add(new vp_Point(-e1, width / 2 - c11 - railMargin));
            this._edgePoints.Add(new vp_Point(length + e2, width / 2 - c11 - railMargin));
            this._edgePoints.Add(new vp_Point(length + e2, width / 2 + c12));
            this._edgePoints.Add(new vp_Point(-e1, width / 2 + c12));

            // The outline starts at corner [0] and runs through the sides in the order lower, end,
            // upper, start, so each side begins at polygon.LastPoint.
            polygon.NewPoint(-e1, width / 2 - c11 - railMargin);

            if (_position.Geometry.EdgeC11)
            {
                // With both control points at the start point, this Bezier segment is a straight
                // line to the next corner.
                polygon.CreateBezierSegment(polygon.LastPoint, polygon.LastPoint, new vp_Point(length + e2, width / 2 - c11 - railMargin), 20);
            }
            else
            {
                // No real edge on this side, so a wavy horizontal curve is drawn instead of a
                // straight line.
                CreateBezierCurve(polygon.LastPoint, new vp_Point(length + e2, width / 2 - c11 - railMargin), eCurveDirection.horizontal, ref polygon);
            }

            if (_position.Geometry.EdgeE2)
            {
                polygon.CreateBezierSegment(polygon.LastPoint, polygon.LastPoint, new vp_Point(length + e2, width / 2 + c12), 20);
            }
            else
            {
                // The end side runs along Y, so it uses the vertical wave.
                CreateBezierCurve(polygon.LastPoint, new vp_Point(length + e2, width / 2 + c12), eCurveDirection.vertical, ref polygon);
            }

            if (_position.Geometry.EdgeC12)
            {
                polygon.CreateBezierSegment(polygon.LastPoint, polygon.LastPoint, new vp_Point(-e1, width / 2 + c12), 20);
            }
            else
            {
                // This side runs from the end back to the start. Its distance is negative, which
                // flips the wave direction inside CreateBezierCurve.
                CreateBezierCurve(polygon.LastPoint, new vp_Point(-e1, width / 2 + c12), eCurveDirection.horizontal, ref polygon);
            }

            if (_position.Geometry.EdgeE1)
            {
                polygon.CreateBezierSegment(polygon.LastPoint, polygon.LastPoint, new vp_Point(-e1, width / 2 - c11 - railMargin), 20);
            }
            else
            {
                CreateBezierCurve(polygon.LastPoint, new vp_Point(-e1, width / 2 - c11 - railMargin), eCurveDirection.vertical, ref polygon);
            }

            // Break lines are drawn only for a real edge that was capped. Here c11 equals
            // _maxEdgeSpace, so the lines sit a quarter of the cap inside the lower side.
            if (_position.Geometry.EdgeC11 && c11 >= this._maxEdgeSpace)
            {
                // The line reaches 100 past both outline sides so it crosses them even where a
                // side is wavy. GetCutPoints then trims it to the outline.
                vp_Point lineStartPoint = new vp_Point(this._edgePoints[0].X - 100,
                                                       this._edgePoints[0].Y + c11 / 4.0);
                vp_Point lineEndPoint = new vp_Point(this._edgePoints[1].X + 100,
                                                     this._edgePoints[1].Y + c11 / 4.0);
                List<vp_Point> cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                // Fewer than two cut points means the line did not cross the outline twice, so
                // nothing is drawn. Otherwise the first two cut points, in outline order, are
                // joined.
                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }

                // The second line of the pair is dashLineGap further inward, giving two parallel
                // dashed lines.
                lineStartPoint = new vp_Point(this._edgePoints[0].X - 100,
                                              this._edgePoints[0].Y + c11 / 4.0 + dashLineGap);
                lineEndPoint = new vp_Point(this._edgePoints[1].X + 100,
                                            this._edgePoints[1].Y + c11 / 4.0 + dashLineGap);
                cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }
            }

            // Same break lines for the upper side, offset downward from corners [3] and [2].
            // Example: a cap of 300 gives lines at Y = 330 - 75 = 255 and 250.
            if (_position.Geometry.EdgeC12 && c12 >= this._maxEdgeSpace)
            {
                vp_Point lineStartPoint = new vp_Point(this._edgePoints[3].X - 100,
                                                       this._edgePoints[3].Y - c12 / 4.0);
                vp_Point lineEndPoint = new vp_Point(this._edgePoints[2].X + 100,
                                                     this._edgePoints[2].Y - c12 / 4.0);
                List<vp_Point> cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }

                lineStartPoint = new vp_Point(this._edgePoints[3].X - 100,
                                              this._edgePoints[3].Y - c12 / 4.0 - dashLineGap);
                lineEndPoint = new vp_Point(this._edgePoints[2].X + 100,
                                            this._edgePoints[2].Y - c12 / 4.0 - dashLineGap);
                cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }
            }

            // Break lines for the end side run along Y, offset toward the rail from corners [1]
            // and [2] by a quarter of e2, and reach 100 past the outline.
            if (_position.Geometry.EdgeE2 && e2 >= this._maxEdgeSpace)
            {
                vp_Point lineStartPoint = new vp_Point(this._edgePoints[1].X - e2 / 4.0,
                                                       this._edgePoints[1].Y - 100);
                vp_Point lineEndPoint = new vp_Point(this._edgePoints[2].X - e2 / 4.0,
                                                     this._edgePoints[2].Y + 100);
                List<vp_Point> cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }

                lineStartPoint = new vp_Point(this._edgePoints[1].X - e2 / 4.0 - dashLineGap,
                                              this._edgePoints[1].Y - 100);
                lineEndPoint = new vp_Point(this._edgePoints[2].X - e2 / 4.0 - dashLineGap,
                                            this._edgePoints[2].Y + 100);
                cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }
            }

            // Break lines for the start side, offset toward the rail from corners [0] and [3] by a
            // quarter of e1. Example: e1 capped at 250 gives x = -250 + 62.5 = -187.5 and -182.5.
            if (_position.Geometry.EdgeE1 && e1 >= this._maxEdgeSpace)
            {
                vp_Point lineStartPoint = new vp_Point(this._edgePoints[0].X + e1 / 4.0,
                                                       this._edgePoints[0].Y - 100);
                vp_Point lineEndPoint = new vp_Point(this._edgePoints[3].X + e1 / 4.0,
                                                     this._edgePoints[3].Y + 100);
                List<vp_Point> cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }

                lineStartPoint = new vp_Point(this._edgePoints[0].X + e1 / 4.0 + dashLineGap,
                                              this._edgePoints[0].Y - 100);
                lineEndPoint = new vp_Point(this._edgePoints[3].X + e1 / 4.0 + dashLineGap,
                                            this._edgePoints[3].Y + 100);
                cutPoints = this.GetCutPoints(lineStartPoint, lineEndPoint, ref polygon);

                if (cutPoints.Count >= 2)
                {
                    vp_Line line = new vp_Line();
                    this.Add(line);
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    line.SetValue(cutPoints[0], cutPoints[1]);
                }
            }
        }

        /// <summary>
        /// Gets all cut points of an line with polygon / contour
        /// </summary>
        /// <param name="lineStartPoint"></param>
        /// <param name="lineEndPoint"></param>
        /// <param name="contour"></param>
        /// <returns></returns>
        private List<vp_Point> GetCutPoints(vp_Point lineStartPoint,
                                            vp_Point lineEndPoint,
                                            ref vp_Polygon contour)
        {
            // Cut points are collected in outline order, so callers can join the first two.
            var pointList = new List<vp_Point>();
            // Treats the contour as closed: the last vertex pairs with vertex 0, so the closing
            // side is also tested.
            for (int i = 0; i <= contour.Count - 1; i++)
            {
                vp_Point point1 = contour[i];
                vp_Point point2;

                if (i == contour.Count - 1)
                    point2 = contour[0];
                else
                    point2 = contour[i + 1];

                // Geo.CutLines returns null when this side and the test line give no cut point.
                // The two flags are passed through unchanged.
                vp_Point cutPoint = Geo.CutLines(point1, point2, lineStartPoint, lineEndPoint, true, false);

                if (cutPoint != null)
                {
                    // A cut point within 0.001 of the previous one is dropped. This stops a line
                    // that passes exactly through a shared vertex from counting twice. Only the
                    // last stored point is compared, not earlier ones.
                    if (pointList.Count > 0)
                    {
                        if (Geo.Distance(pointList[pointList.Count - 1], cutPoint) > 0.001)
                            pointList.Add(cutPoint);
                    }
                    else
                        pointList.Add(cutPoint);
                }
            }
            // Can be empty when the line misses the contour. Callers check the count before
            // indexing.
            return pointList;
        }

        /// <summary>
        /// Appends a wavy path from the contour's last point to endPoint, either along X or along
        /// Y. The path is split at points whose steps grow by 10 percent (horizontal) or 20 percent
        /// (vertical) of the distance each time. Each piece becomes a Bezier segment whose control
        /// points swing to either side, and the final piece flattens out into endPoint.
        /// </summary>
        private void CreateBezierCurve(vp_Point startPoint, vp_Point endPoint, eCurveDirection direction, ref vp_Polygon contour)
        {
            List<vp_Point> stackPoints = new List<vp_Point>();

            if (direction.Equals(eCurveDirection.horizontal))
            {
                // The distance is signed, so the same code handles left-to-right and right-to-left
                // sides.
                bool isLargerDirection = startPoint.X < endPoint.X;
                double distance = endPoint.X - startPoint.X;
                double percSum = 0;
                double globPosX = startPoint.X;
                stackPoints.Add(new vp_Point(globPosX, startPoint.Y));

                // The loop has no practical bound and ends only through the break once the running
                // position reaches or passes endPoint.
                for (int i = 0; i < int.MaxValue; i++)
                {
                    percSum += 10;
                    globPosX += distance * percSum / 100.0;
                    stackPoints.Add(new vp_Point(globPosX, startPoint.Y));
                    // Trace for distance 1000 from 0: the steps add 100, 200, 300 and 400, giving
                    // 100, 300, 600 and then 1000. The point at 1000 reaches the end and is
                    // removed, leaving stack points 0, 100, 300 and 600.
                    if (isLargerDirection && globPosX >= endPoint.X || !isLargerDirection && globPosX <= endPoint.X)
                    {
                        // The point that reached or passed the end is removed, because the last
                        // segment always targets endPoint exactly.
                        stackPoints.RemoveAt(stackPoints.Count - 1);
                        break;
                    }
                }

                // The wave amplitude is a fortieth of the signed distance, 25 for a distance of
                // 1000. It is negative for a leftward side, which mirrors the wave.
                double minYMargin = distance / 40.0;

                foreach (vp_Point point in stackPoints)
                {
                    vp_Point controlPoint1;
                    vp_Point controlPoint2;
                    // The last stack point gets a segment to endPoint. Its second control point
                    // stays on the line, so the wave settles into the corner.
                    if (stackPoints.IndexOf(point) == stackPoints.Count - 1)
                    {
                        double differnce = endPoint.X - point.X;
                        // Control points sit halfway along the piece, measured from
                        // contour.LastPoint. Example: from 600 to 1000 they are at x = 800, one 25
                        // off the line and one on it.
                        controlPoint1 = new vp_Point(contour.LastPoint.X + differnce / 2.0, contour.LastPoint.Y - minYMargin);
                        controlPoint2 = new vp_Point(contour.LastPoint.X + differnce / 2.0, contour.LastPoint.Y);
                        contour.CreateBezierSegment(controlPoint1, controlPoint2, endPoint, 40);
                    }
                    else
                    {
                        // Inner pieces run to the next stack point, with control points on
                        // opposite sides of the line, which gives an S-shaped wiggle. IndexOf
                        // finds the first equal point in the list.
                        double differnce = stackPoints[stackPoints.IndexOf(point) + 1].X - point.X;
                        controlPoint1 = new vp_Point(contour.LastPoint.X + differnce / 2.0, contour.LastPoint.Y - minYMargin);
                        controlPoint2 = new vp_Point(contour.LastPoint.X + differnce / 2.0, contour.LastPoint.Y + minYMargin);
                        contour.CreateBezierSegment(controlPoint1, controlPoint2, stackPoints[stackPoints.IndexOf(point) + 1], 40);
                    }
                }
            }

            // The vertical branch mirrors the horizontal one along Y, with bigger steps and a
            // larger amplitude.
            if (direction.Equals(eCurveDirection.vertical))
            {
                bool isLargerDirection = startPoint.Y < endPoint.Y;
                double distance = endPoint.Y - startPoint.Y;
                double percSum = 0;
                double globPosY = startPoint.Y;
                stackPoints.Add(new vp_Point(startPoint.X, globPosY));

                for (int i = 0; i < int.MaxValue; i++)
                {
                    // Trace for distance 400 from 0: the steps add 80 and then 160, giving 80 and
                    // 240. The next step reaches 480, passes the end and is removed, leaving stack
                    // points 0, 80 and 240, so the pieces are 0 to 80, 80 to 240, and 240 to 400.
                    percSum += 20;
                    globPosY += distance * percSum / 100.0;
                    stackPoints.Add(new vp_Point(startPoint.X, globPosY));
                    if (isLargerDirection && globPosY >= endPoint.Y || !isLargerDirection && globPosY <= endPoint.Y)
                    {
                        stackPoints.RemoveAt(stackPoints.Count - 1);
                        break;
                    }
                }

                // The amplitude is a twentieth of the signed distance, 20 for a distance of 400.
                double minXMargin = distance / 20.0;

                foreach (vp_Point point in stackPoints)
                {
                    vp_Point controlPoint1;
                    vp_Point controlPoint2;
                    // A zero distance still ends in the last-segment case: the first step already
                    // reaches the end, only the start point remains, and one flat segment is
                    // drawn.
                    if (stackPoints.IndexOf(point) == stackPoints.Count - 1)
                    {
                        double differnce = endPoint.Y - point.Y;
                        controlPoint1 = new vp_Point(contour.LastPoint.X - minXMargin, contour.LastPoint.Y + differnce / 2.0);
                        controlPoint2 = new vp_Point(contour.LastPoint.X, contour.LastPoint.Y + differnce / 2.0);
                        contour.CreateBezierSegment(controlPoint1, controlPoint2, endPoint, 40);
                    }
                    else
                    {
                        double differnce = stackPoints[stackPoints.IndexOf(point) + 1].Y - point.Y;
                        controlPoint1 = new vp_Point(contour.LastPoint.X - minXMargin, contour.LastPoint.Y + differnce / 2.0);
                        controlPoint2 = new vp_Point(contour.LastPoint.X + minXMargin, contour.LastPoint.Y + differnce / 2.0);
                        contour.CreateBezierSegment(controlPoint1, controlPoint2, stackPoints[stackPoints.IndexOf(point) + 1], 40);
                    }
                }
            }
        }

        /// <summary>
        /// Draws load symbols based on input type, simple load type, load type and rail pair use.
        /// Without a rail pair, each load becomes horizontal and vertical arrows. With a rail pair,
        /// it becomes circles on both rail centre lines. Design loads draw one symbol of each kind,
        /// and other load types draw a g and a q symbol stacked one after the other.
        /// </summary>
        private void CreateLoads(ref vp_Viewport viewport, IRail rail)
        {
            ELoadInputType loadInputType = _position.Loads.LoadInputType;
            switch (loadInputType)
            {
                // Simple input: a single load sits at the rail middle, and any other simple type
                // is treated as a pair at middle ± LoadDistance / 2.
                case ELoadInputType.Simple:
                    ESimpleLoadType type = _position.Loads.SimpleLoad.Type;
                    switch (type)
                    {
                        case ESimpleLoadType.SingleLoad:
                            ELoadType loadType = _position.Loads.LoadType;
                            switch (loadType)
                            {
                                // Design load, one symbol set. The horizontal arrow is drawn only
                                // under the design codes accepted by CreateArrowHorizontal.
                                case ELoadType.design:
                                    if (!_position.Geometry.RailPairUsed)
                                    {
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxd.Name + Nxd.Index, rail.RailType);
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vd.Name + Vd.Index);
                                    }
                                    else
                                    {
                                        // With a rail pair, a circle is drawn on each rail centre
                                        // line, the second one RailPairMargin lower.
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nd.Name + Nd.Index, 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nd.Name + Nd.Index, 1);
                                    }
                                    break;
                                // Every load type other than design gets a g and a q symbol. The q
                                // symbols use a higher stack, so they sit apart from the g symbols
                                // and are smaller as circles.
                                default:
                                    if (!_position.Geometry.RailPairUsed)
                                    {
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkg.Name + Nxkg.Index, rail.RailType);
                                        // Stack 1 places this q arrow one arrow width from the g
                                        // arrow, which uses stack 0.
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkq.Name + Nxkq.Index, 1, rail.RailType);

                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkg.Name + Vkg.Index);
                                        // Stack 2 places the q arrow two arrow heights from the
                                        // load point, below the g arrow at stack 1.
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkq.Name + Vkq.Index, 2);
                                    }
                                    else
                                    {
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkg.Name + Nkg.Index, 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkq.Name + Nkq.Index, 2);

                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkg.Name + Nkg.Index, 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkq.Name + Nkq.Index, 2);
                                    }
                                    break;
                            }
                            break;
                        // Every simple type other than a single load is drawn as two loads at
                        // middle ± LoadDistance / 2, with labels ending in ",1" and ",2".
                        default:
                            ELoadType lt = _position.Loads.LoadType;
                            switch (lt)
                            {
                                case ELoadType.design:
                                    if (!_position.Geometry.RailPairUsed)
                                    {
                                        // Example: length 1200 and LoadDistance 200 put load 1 at
                                        // x = 500 and load 2 at x = 700.
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxd.Name + Nxd.Index + ",1", rail.RailType);
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vd.Name + Vd.Index + ",1");

                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxd.Name + Nxd.Index + ",2", rail.RailType);
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vd.Name + Vd.Index + ",2");
                                    }
                                    else
                                    {
                                        // Four circles in total: both loads on the first rail and
                                        // both again on the second rail, RailPairMargin lower.
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nd.Name + Nd.Index + ",1", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nd.Name + Nd.Index + ",2", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nd.Name + Nd.Index + ",1", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nd.Name + Nd.Index + ",2", 1);
                                    }
                                    break;
                                default:
                                    if (!_position.Geometry.RailPairUsed)
                                    {
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkg.Name + Nxkg.Index + ",1", rail.RailType);
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkq.Name + Nxkq.Index + ",1", 1, rail.RailType);
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkg.Name + Vkg.Index + ",1");
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkq.Name + Vkq.Index + ",1", 2);
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkg.Name + Nxkg.Index + ",2", rail.RailType);
                                        this.CreateArrowHorizontal(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nxkq.Name + Nxkq.Index + ",2", 1, rail.RailType);
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkg.Name + Vkg.Index + ",2");
                                        this.CreateArrowVertical(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Vkq.Name + Vkq.Index + ",2", 2);
                                    }
                                    else
                                    {
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkg.Name + Nkg.Index + ",1", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkq.Name + Nkq.Index + ",1", 2);

                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkg.Name + Nkg.Index + ",2", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0, Nkq.Name + Nkq.Index + ",2", 2);

                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkg.Name + Nkg.Index + ",1", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 - this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkq.Name + Nkq.Index + ",1", 2);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkg.Name + Nkg.Index + ",2", 1);
                                        this.CreateCircle(ref viewport, rail.Properties.Length[Linear.mm] / 2.0 + this._position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], Nkq.Name + Nkq.Index + ",2", 2);
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
                // Any other input type draws each point load at its own x. The label suffix is the
                // load's list position plus one.
                default:
                    foreach (IDesignLoad load in _position.Loads.Pointloads)
                    {
                        // IndexOf finds the first equal entry, so the suffix follows list order.
                        int stackHeight = _position.Loads.Pointloads.IndexOf(load) + 1;
                        ELoadType loadType = _position.Loads.LoadType;
                        switch (loadType)
                        {
                            case ELoadType.design:
                                if (!_position.Geometry.RailPairUsed)
                                {
                                    this.CreateArrowHorizontal(ref viewport,
                                                               load.x[Linear.mm],
                                                               rail.Properties.Bch[Linear.mm] / 2.0,
                                                               $"{Nxd.Name}{Nxd.Index},{stackHeight}", rail.RailType);
                                    this.CreateArrowVertical(ref viewport,
                                                               load.x[Linear.mm],
                                                               rail.Properties.Bch[Linear.mm] / 2.0,
                                                               $"{Vd.Name}{Vd.Index},{stackHeight}");
                                }
                                else
                                {
                                    // With a rail pair, the main list is drawn only on the first
                                    // rail centre line. The second rail's loads come from
                                    // PointloadsRailPair below.
                                    this.CreateCircle(ref viewport,
                                                      load.x[Linear.mm],
                                                      rail.Properties.Bch[Linear.mm] / 2.0,
                                                      $"{Nd.Name}{Nd.Index},{stackHeight}", 1);
                                }
                                break;
                            default:
                                if (!_position.Geometry.RailPairUsed)
                                {
                                    this.CreateArrowHorizontal(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Nxkg.Name}{Nxkg.Index},{stackHeight}", rail.RailType);
                                    this.CreateArrowHorizontal(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Nxkq.Name}{Nxkq.Index},{stackHeight}", 1, rail.RailType);
                                    this.CreateArrowVertical(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Vkg.Name}{Vkg.Index},{stackHeight}");
                                    this.CreateArrowVertical(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Vkq.Name}{Vkq.Index},{stackHeight}", 2);
                                }
                                else
                                {
                                    this.CreateCircle(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Nkg.Name}{Nkg.Index},{stackHeight}", 1);
                                    this.CreateCircle(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, $"{Nkq.Name}{Nkq.Index},{stackHeight}", 2);
                                }
                                break;
                        }
                    }

                    // The second rail's own load list is drawn RailPairMargin below the centre
                    // line, always as circles.
                    if (_position.Geometry.RailPairUsed)
                    {
                        foreach (IDesignLoad load in _position.Loads.PointloadsRailPair)
                        {
                            int stackHeight = _position.Loads.PointloadsRailPair.IndexOf(load) + 1;
                            ELoadType loadType = _position.Loads.LoadType;
                            switch (loadType)
                            {
                                case ELoadType.design:
                                    this.CreateCircle(ref viewport,
                                                      load.x[Linear.mm],
                                                      rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm],
                                                      $"{Nd.Name}{Nd.Index},{stackHeight}", 1);
                                    break;
                                default:
                                    this.CreateCircle(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], $"{Nkg.Name}{Nkg.Index},{stackHeight}", 1);
                                    this.CreateCircle(ref viewport, load.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0 - _position.Geometry.RailPairMargin[Linear.mm], $"{Nkq.Name}{Nkq.Index},{stackHeight}", 2);
                                    break;
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// A vertical arrow at stack 1, one arrow height from the load point.
        /// </summary>
        private void CreateArrowVertical(ref vp_Viewport viewport, double x, double y, string text)
        {
            this.CreateArrowVertical(ref viewport, x, y, text, 1);
        }

        /// <summary>
        /// Draws one vertical arrow and its label. The arrow is shifted from y by stack times its
        /// own height, so arrows with different stacks do not overlap.
        /// </summary>
        private void CreateArrowVertical(ref vp_Viewport viewport, double x, double y, string text, int stack)
        {
            vp_PolygonArrow arrow = new vp_PolygonArrow(ref viewport);
            this.Add(arrow);
            // The arrow is built at the origin and then moved into place.
            arrow.SetValue(0, 0, 50, 90);
            // Example: an arrow of height h at stack 2 is moved to y - 2h.
            arrow.MoveTo(x, y - stack * arrow.Bounds.Height);

            vp_Text text1 = new vp_Text(ref viewport);
            this.Add(text1);
            // The text is first placed at the arrow's right edge and then moved to the same point
            // as the arrow.
            text1.SetValue(arrow.Bounds.X + arrow.Bounds.Width, arrow.Bounds.Y, text);
            text1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // Any label containing the letter q turns the arrow green, whatever name it came from.
            if (text.Contains("q"))
            {
                arrow.LineColor = System.Drawing.Color.Green;
            }
            text1.MoveTo(x, y - stack * arrow.Bounds.Height);
        }

        /// <summary>
        /// Horizontal arrows are drawn only under the DiBt code, or under EOTA with an
        /// HZA rail. For all other codes this call draws nothing. Stack 0 puts the first arrow level
        /// with the load point.
        /// </summary>
        private void CreateArrowHorizontal(ref vp_Viewport viewport, double x, double y, string text, ERailType railType)
        {
            if (_position.Common.DesignCode == EDesignCode.DiBt || (_position.Common.DesignCode == EDesignCode.EOTA && railType == ERailType.HZA))
            {
                this.CreateArrowHorizontal(ref viewport, x, y, text, 0, railType);
            }
        }

        private void CreateArrowHorizontal(ref vp_Viewport viewport, double x, double y, string text, int stack, ERailType railType)
        {
            // The design code condition is checked again, so direct calls with a stack follow the
            // same rule as the five-argument overload.
            if (_position.Common.DesignCode == EDesignCode.DiBt || (_position.Common.DesignCode == EDesignCode.EOTA && railType == ERailType.HZA))
            {
                vp_PolygonArrow arrow = new vp_PolygonArrow(ref viewport);
                this.Add(arrow);
                arrow.SetValue(0, 0, 50, 180);
                // Shifted right by one arrow width, and away from y by stack times that width.
                // Example: stack 1 moves it to y minus the width.
                arrow.MoveTo(x + arrow.Bounds.Width, y - stack * arrow.Bounds.Width);

                vp_Text text1 = new vp_Text(ref viewport);
                this.Add(text1);
                text1.SetValue(arrow.Bounds.X + arrow.Bounds.Width, arrow.Bounds.Y, text);
                text1.VerticalAlignment = System.Drawing.StringAlignment.Near;
                if (text.Contains("q"))
                {
                    arrow.LineColor = System.Drawing.Color.Green;
                }
                text1.MoveTo(x + arrow.Bounds.Width, y - stack * arrow.Bounds.Width);
            }
        }

        /// <summary>
        /// Draws a load circle with its label at (x, y). The stack sets both size and label side:
        /// the radius is 10 / stack, so 10 at stack 1 and 5 at stack 2. A stack of 0 would divide
        /// by zero.
        /// </summary>
        private void CreateCircle(ref vp_Viewport viewport, double x, double y, string text, int stack)
        {
            double radius = 10;
            vp_Circle circle = new vp_Circle(ref viewport);
            this.Add(circle);
            // Labels containing the letter q are filled green, all others blue.
            circle.FillColor = text.Contains("q") ? System.Drawing.Color.Green : System.Drawing.Color.Blue;
            circle.SetValue(0, 0, radius / stack);
            circle.MoveTo(x, y);

            vp_Text text1 = new vp_Text(ref viewport);
            this.Add(text1);
            text1.SetValue(circle.Bounds.X, circle.Bounds.Y, text);
            // Odd stacks align the label Near and even stacks Far, so stacked g and q labels at
            // one point land on opposite sides.
            text1.VerticalAlignment = stack % 2 == 0 ? System.Drawing.StringAlignment.Far : System.Drawing.StringAlignment.Near;
            text1.MoveTo(x, y);
        }

        private void CreateAnchors(IRail rail)
        {
            foreach (IAnchor anchor in rail.Anchors)
            {
                if (anchor.Properties.Profile.AnchorType.Equals(EAnchorType.B6))
                {
                    this.CreateAnchorB6(rail, anchor);
                }
                if (anchor.Properties.Profile.AnchorType.Equals(EAnchorType.I))
                {
                    this.CreateAnchorI(rail, anchor);
                }
            }
        }

        /// <summary>
        /// Draws an I-profile anchor as two rectangles centred on the anchor's x and on the rail
        /// centre line, both Width tall. The head is yellow and HeadWidth wide. The bearing is a
        /// light gray outline ShaftDepth wide.
        /// </summary>
        private void CreateAnchorI(IRail rail, IAnchor anchor)
        {
            IAnchorGeometryI geometry = (IAnchorGeometryI)anchor.Properties.Geometry;

            /*head*/
            vp_Rectangle anchorHead = new vp_Rectangle();
            this.Add(anchorHead);
            // Example: x = 300 and HeadWidth 40 give a head from x = 280 to 320.
            anchorHead.SetValue(anchor.x[Linear.mm] - geometry.HeadWidth[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - geometry.Width[Linear.mm] / 2.0,
                                anchor.x[Linear.mm] + geometry.HeadWidth[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 + geometry.Width[Linear.mm] / 2.0);
            anchorHead.FillColor = System.Drawing.Color.Yellow;

            vp_Rectangle anchorBearing = new vp_Rectangle();
            this.Add(anchorBearing);
            anchorBearing.SetValue(anchor.x[Linear.mm] - geometry.ShaftDepth[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 - geometry.Width[Linear.mm] / 2.0,
                                   anchor.x[Linear.mm] + geometry.ShaftDepth[Linear.mm] / 2.0, rail.Properties.Bch[Linear.mm] / 2.0 + geometry.Width[Linear.mm] / 2.0);
            anchorBearing.FillColor = System.Drawing.Color.Transparent;
            anchorBearing.LineColor = System.Drawing.Color.LightGray;

            // With a rail pair, both rectangles are cloned and moved RailPairMargin lower, onto
            // the second rail.
            if (this._position.Geometry.RailPairUsed)
            {
                vp_Rectangle anchorHead2 = anchorHead.Clone() as vp_Rectangle;
                this.Add(anchorHead2);
                anchorHead2.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);

                vp_Rectangle anchorBearing2 = anchorBearing.Clone() as vp_Rectangle;
                this.Add(anchorBearing2);
                anchorBearing2.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);
            }
        }

        /// <summary>
        /// Draws a B6 anchor as two circles centred on its x and the rail centre line: a yellow one
        /// of radius D2 / 2 and a light gray outlined one of radius D1 / 2.
        /// </summary>
        private void CreateAnchorB6(IRail rail, IAnchor anchor)
        {
            vp_Circle circle = new vp_Circle();
            this.Add(circle);
            circle.SetValue(anchor.x[Linear.mm], rail.Properties.Bch[Linear.mm] / 2.0, anchor.Properties.D2[Linear.mm] / 2.0);
            circle.FillColor = System.Drawing.Color.Yellow;

            vp_Circle circle2 = new vp_Circle();
            this.Add(circle2);
            // The second circle takes its centre from the first one's MPoint, so both stay
            // concentric.
            circle2.SetValue(circle.MPoint.X, circle.MPoint.Y, anchor.Properties.D1[Linear.mm] / 2.0);
            circle2.FillColor = System.Drawing.Color.Transparent;
            circle2.LineColor = System.Drawing.Color.LightGray;

            // With a rail pair, both circles are cloned and shifted onto the second rail.
            if (this._position.Geometry.RailPairUsed)
            {
                vp_Circle circle2b = circle.Clone() as vp_Circle;
                this.Add(circle2b);
                circle2b.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);

                vp_Circle circle2c = circle2.Clone() as vp_Circle;
                this.Add(circle2c);
                circle2c.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);
            }
        }

        /// <summary>
        /// Draws the rail as a light blue rectangle Length by Bch, with two gray lines running
        /// along its length, each inset (Bch - D) / 2 from a long side.
        /// </summary>
        private void CreateRail(IRail rail)
        {
            vp_Rectangle railRect = new vp_Rectangle();
            railRect.FillColor = System.Drawing.Color.LightBlue;
            this.Add(railRect);
            railRect.SetValueC(0, 0, rail.Properties.Length[Linear.mm], rail.Properties.Bch[Linear.mm]);

            // Example: Bch 50 and D 30 give an inset of 10, so the lines are 10 inside each long
            // side.
            double margin = (rail.Properties.Bch - rail.Properties.D)[Linear.mm] / 2.0;

            vp_Line line1 = new vp_Line();
            vp_Line line2 = new vp_Line();
            this.Add(line1);
            this.Add(line2);
            line1.LineColor = System.Drawing.Color.Gray;
            line2.LineColor = System.Drawing.Color.Gray;
            // The lines run from Bounds.X to an x equal to Bounds.Width. The upper one is placed
            // from Bounds.Height rather than from Bounds.Y plus the height.
            line1.SetValue(new vp_Point(railRect.Bounds.X, railRect.Bounds.Y + margin),
                           new vp_Point(railRect.Bounds.Width, railRect.Bounds.Y + margin));
            line2.SetValue(new vp_Point(railRect.Bounds.X, railRect.Bounds.Height - margin),
                           new vp_Point(railRect.Bounds.Width, railRect.Bounds.Height - margin));

            // With a rail pair, the rectangle and both lines are cloned and moved RailPairMargin
            // lower.
            if (this._position.Geometry.RailPairUsed)
            {
                vp_Rectangle railRect2 = railRect.Clone() as vp_Rectangle;
                this.Add(railRect2);
                railRect2.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);

                vp_Line line1b = line1.Clone() as vp_Line;
                vp_Line line2b = line2.Clone() as vp_Line;
                this.Add(line1b);
                this.Add(line2b);
                line1b.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);
                line2b.Move(0, -this._position.Geometry.RailPairMargin[Linear.mm]);
            }
        }

        /// <summary>
        /// Chooses the axis CreateBezierCurve steps along: horizontal for the lower and upper
        /// outline sides, vertical for the end and start sides.
        /// </summary>
        private enum eCurveDirection
        {
            horizontal = 0,
            vertical = 1
        }
        #endregion

    }
}
