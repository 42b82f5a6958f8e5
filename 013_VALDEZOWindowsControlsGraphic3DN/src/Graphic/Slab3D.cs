/*
 * Builds the 3D model of a concrete slab around a rail: a mesh with one or two rail channels cut
 * out, six dimension lines, and four edge-line paths. Update is the entry point; it runs
 * UpdateAsync to rebuild the mesh, then adds dimension lines, then turns the edge points gathered
 * while building the contour into paths. UpdateAsync clears the dimension and edge lists and sets
 * the display unit, so it must run before the other two steps. Each side of the slab is drawn
 * straight when the position has that edge, and ragged otherwise, with random offsets marking a
 * cut-off slab.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Options;
using VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic
{
    /// <summary>
    /// Mesh, DimensionLines and EdgeLinePaths change on every Update, and the two lists are the
    /// same instances, cleared and refilled in place rather than replaced, so references held by
    /// callers stay current.
    /// </summary>
    public class Slab3D
    {
        #region Fields
        private readonly IServiceProvider m_serviceProvider;
        private Mesh _slabMesh;
        private List<LinearDim> _dimensionLines = new List<LinearDim>();
        /// <summary>
        /// Starts as mm and is replaced by the measurement service's MainLinearUnit in each
        /// UpdateAsync; it only affects the label text, while all geometry is computed in mm.
        /// </summary>
        private MeasurementUnit<Linear> _linearDisplayUnit = Linear.mm;

        // irregularness values
        private int _minHeight = -25;
        /// <summary>
        /// Bounds for the random offsets of ragged edges; Random.Next excludes the upper bound, so
        /// offsets fall in -25..24 mm. _maxHeight is also used as clearance, so dimension lines sit
        /// outside the furthest a ragged edge can reach.
        /// </summary>
        private int _maxHeight = 25;
        /// <summary>
        /// Target segment length in mm along a ragged edge, e.g. a 1300 mm side gets
        /// (int)(1300/100) = 13 segments.
        /// </summary>
        private int _slicesLength = 100;

        // edgeline generation
        private List<List<Point3D>> _edgeLinesPoints = new List<List<Point3D>>();
        /// <summary>
        /// _edgeLinesPoints receives one list per side, in the order bottom, right, top, left, and
        /// UpdateEdgeLines relies on that index to choose each side's offset direction and tag.
        /// </summary>
        private List<LinearPath> _edgeLinePaths = new List<LinearPath>();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Slab3D"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="rail">The rail.</param>
        /// <param name="serviceProvider">The service provider.</param>
        public Slab3D(IPosition position, IRail rail, IServiceProvider serviceProvider)
        {
            // Validated before Update runs, because Update and the color handler both resolve
            // services through this field.
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
            Update(position, rail);

            var options3D = serviceProvider.GetService<IOptionService>().Options3D;

            // Recolors whatever lines are in DimensionLines when the option changes; since that
            // list is refilled in place, lines created by later Updates are also covered.
            DimensionLineColorChanger = options3D.DimensionlineColor1Option.CreateOptionChangedHandler(
                this,
                (t, c) =>
                {
                    var drawingColor = c.ToDrawingColor();

                    foreach (var item in t.DimensionLines)
                        item.Color = drawingColor;

                    // Changing the entity colors alone does not redraw the view, so the view model
                    // is asked to invalidate.
                    var graphhicViewModel = t.m_serviceProvider.GetService<Graphic3DViewModel>();
                    graphhicViewModel.RequestInvalidate();
                }
            );
        }
        #endregion

        #region Properties
        public Mesh Mesh => _slabMesh;

        private OptionChangedHandler<Slab3D, System.Windows.Media.Color> DimensionLineColorChanger { get; }
        public List<LinearDim> DimensionLines => _dimensionLines;

        /// <summary>
        /// Gets the edge line paths.
        /// </summary>
        public List<LinearPath> EdgeLinePaths => _edgeLinePaths;
        #endregion

        /// <summary>
        /// Updates the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="rail">The rail.</param>
        public void Update(IPosition position, IRail rail)
        {
            // Blocks on the task so the mesh is ready before the next steps. UpdateAsync must come
            // first: it clears _dimensionLines and the edge lists, fills the edge points, and sets
            // _linearDisplayUnit, which the label text then uses.
            _slabMesh = UpdateAsync(position, rail).Result;
            UpdateDimensionLines(position, rail);

            var optionService = m_serviceProvider.GetService<IOptionService>();
            // Uses the same inputs as the height inside UpdateAsync, so the edge lines land on the
            // mesh's top face.
            double slabHeight = getSlabHeight(position, optionService.Options3D, rail);
            UpdateEdgeLines(height: slabHeight);
        }

        #region Methods

        /// <summary>
        /// Updates the asynchronous.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="rail">The rail.</param>
        /// <returns></returns>
        public Task<Mesh> UpdateAsync(IPosition position, IRail rail)
        {
            // The work runs on a thread pool thread but writes to instance fields. Calling this on
            // its own, without Update, leaves DimensionLines and EdgeLinePaths empty while
            // _edgeLinesPoints holds the new side points.
            return Task.Run(() =>
            {
                _dimensionLines.Clear();

                _edgeLinesPoints.Clear();
                _edgeLinePaths.Clear();

                // Get the services
                var optionService = m_serviceProvider.GetService<IOptionService>();
                var measurementService = m_serviceProvider.GetService<IMeasurementService>();
                _linearDisplayUnit = measurementService.MainLinearUnit;

                double right = getEdgeRight(position, optionService.Options3D);
                double left = getEdgeLeft(position, optionService.Options3D);
                double top = getEdgeTop(position, optionService.Options3D);
                double bottom = getEdgeBottom(position, optionService.Options3D);
                // Distance between the two rails of a pair, or 0 for a single rail; it widens the
                // slab in Y.
                double distanceBetweenPlatesRailPair = position.Geometry.RailPairUsed ? position.Geometry.RailPairMargin[Linear.mm] : 0;
                // Overall slab size in mm: rail length plus the left and right edge distances in
                // X, and the bottom and top distances plus any rail-pair margin in Y.
                double x = position.Rail.Length[Linear.mm] + left + right;
                double y = top + distanceBetweenPlatesRailPair + bottom;
                double height = getSlabHeight(position, optionService.Options3D, rail);
                // The contour is built centered, then shifted so the rail stays centered at the
                // origin. Example: rail 1000, left 100, right 200 gives x = 1300, a contour from
                // -650 to 650, and an offset of 50, so the slab spans -600..700 = -500-100 ..
                // 500+200. Y works the same way, giving -bottom - margin/2 .. top + margin/2.
                var xOffset = (right - left) / 2d;
                var yOffset = (top - bottom) / 2d;

                // Concat's arguments are evaluated left to right, which fixes the order of
                // _edgeLinesPoints to bottom, right, top, left. Each side ends on the corner where
                // the next side starts, so corners appear twice in the closed path.
                var linearPath = new LinearPath(getEdgePointsBottom(position.Geometry.EdgeC11, x, y)
                    .Concat(getEdgePointsRight(position.Geometry.EdgeE2, x, y))
                    .Concat(getEdgePointsTop(position.Geometry.EdgeC12, x, y))
                    .Concat(getEdgePointsLeft(position.Geometry.EdgeE1, x, y))
                    .ToList());

                linearPath.Translate(xOffset, yOffset, 0);

                var region = new Region(new List<ICurve> { linearPath }, Plane.XY);
                // Channel size from the rail, slightly enlarged in every direction. With no rail
                // the sizes become 0.1, 0.1 and 0.05, but the subtraction below is then skipped.
                double holeLength = (rail?.Properties.Length[Linear.mm] ?? 0) + 0.1;  // 0.1mm as offset
                double holeBch = (rail?.Properties.Bch[Linear.mm] ?? 0) + 0.1;  // 0.1mm as offset
                double holeHch = (rail?.Properties.Hch[Linear.mm] ?? 0) + 0.05;  // 0.05mm as offset or displacement sizing in z-direction
                // Rectangle of holeLength by holeBch centered at the origin in XY, extruded upward
                // by holeHch to make the cutting solid.
                Solid holeSolid = new Region(new CompositeCurve(new ICurve[]
                                             {
                                                 new Line(Plane.XY, -holeLength / 2, -holeBch / 2, holeLength / 2, -holeBch / 2),
                                                 new Line(Plane.XY, holeLength / 2, -holeBch / 2, holeLength / 2, holeBch / 2),
                                                 new Line(Plane.XY, holeLength / 2, holeBch / 2, -holeLength / 2, holeBch / 2),
                                                 new Line(Plane.XY, -holeLength / 2, holeBch / 2, -holeLength / 2, -holeBch / 2)
                                             }), Plane.XY)
                                                .ExtrudeAsSolid(0, 0, holeHch, 0);

                // Cloned before any translation, so the second copy still starts at the origin; it
                // is only moved and subtracted for a rail pair.
                Solid holeposition_two = (Solid)holeSolid.Clone();
                if (!position.Geometry.RailPairUsed)
                {
                    // move the holes to the correct z-height, Y not necessary
                    holeSolid.Translate(0, 0, height - holeHch);
                }
                else
                {
                    // For a rail pair the two channels sit at +margin/2 and -margin/2 in Y. In
                    // both cases the Z shift of height - holeHch puts each channel's top flush
                    // with the slab's top face.
                    holeSolid.Translate(0, position.Geometry.RailPairMargin[Linear.mm] / 2, height - holeHch);
                    holeposition_two.Translate(0, -position.Geometry.RailPairMargin[Linear.mm] / 2, height - holeHch);
                }

                // The slab is extruded from z = 0 up to height, so the top face is at z = height.
                var mesh = region.ExtrudeAsMesh(height, 1, Mesh.natureType.RichPlain);
                // Rails whose name contains "Dummy" and null rails get a plain slab with no
                // channel.
                if (rail != null && !rail.Name.Contains("Dummy"))
                {
                    // Solid.Difference returns an array and only its first solid is kept; for a
                    // rail pair the second channel is subtracted from that result.
                    Solid[] diffLoop = Solid.Difference(mesh.ConvertToSolid(), holeSolid);

                    if (position.Geometry.RailPairUsed)
                    {
                        diffLoop = Solid.Difference(diffLoop[0], holeposition_two);
                    }

                    mesh = diffLoop[0].ConvertToMesh();
                }

                // apply material values
                mesh.ApplyMaterial("beton", textureMappingType.Box, textureW: 0.4 / (x / 2000), textureH: 0.4 / (x / 2000));

                // All slab entities, including dimension and edge lines, share the "Slab" layer.
                mesh.LayerName = "Slab";
                mesh.Color = System.Drawing.Color.Gray;

                return mesh;
            });
        }

        /// <summary>
        /// Updates the dimension lines.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="rail">The rail.</param>
        private void UpdateDimensionLines(IPosition position, IRail rail)
        {
            var optionService = m_serviceProvider.GetService<IOptionService>();

            // Dimension lines are drawn in the plane of the slab's top face, z = height.
            double height = getSlabHeight(position, optionService.Options3D, rail);
            const double distanceDimFromSlabY = 200d;
            const double textHeight = 25d;
            double zElevator = height;
            double x = position.Rail.Length[Linear.mm];
            var xOffset = x / 2;

            double bottom = getEdgeBottom(position, optionService.Options3D);
            // Y of the horizontal dimensions, below the slab's bottom boundary by the ragged-edge
            // clearance. Example: bottom 300 and margin 200 give -300 - 25 - 100 = -425, with the
            // text a further 175 lower, at -300 - 200 - 100 = -600.
            double bottomY = -bottom - _maxHeight - (position.Geometry.RailPairUsed ? position.Geometry.RailPairMargin[Linear.mm] / 2 : 0);
            double bottomY_text = -bottom - distanceDimFromSlabY - (position.Geometry.RailPairUsed ? position.Geometry.RailPairMargin[Linear.mm] / 2 : 0);

            double right = getEdgeRight(position, optionService.Options3D);
            // X of the vertical dimensions, just beyond the right boundary L/2 + right, plus the
            // same ragged-edge clearance.
            double rightX = xOffset + right + _maxHeight;
            double rightX_text = xOffset + right + _maxHeight + distanceDimFromSlabY;

            // first line (railLength)
            var dimension1 = new LinearDim(
                Plane.XY,
                new Point3D(-xOffset, bottomY, zElevator),
                new Point3D(xOffset, bottomY, zElevator),
                new Point3D(0, bottomY_text, zElevator),
                textHeight)
            {
                EntityData = EDimensionLines.RailLength,
                TextOverride = string.Format("{0:0.##}", position.Rail.Length[_linearDisplayUnit]),
            };

            // second and third line (e1 and e2)
            double left = getEdgeLeft(position, optionService.Options3D);
            // Spans the drawn left edge distance, which is capped by the standard option, while
            // the label shows the real e1. Example: e1 = 5000 with a standard of 300 draws a 300
            // mm span labelled 5000, and the label reads "∞" when the position has no e1 edge. The
            // text X, (-x - left)/2, is the span's midpoint.
            var line_e1 = new LinearDim(
                Plane.XY,
                new Point3D(-xOffset - getEdgeLeft(position, optionService.Options3D), bottomY, zElevator),
                new Point3D(-xOffset, bottomY, zElevator),
                new Point3D(((-x - left) / 2), bottomY_text, zElevator),
                textHeight)
            {
                EntityData = EDimensionLines.e1,
                TextOverride = position.Geometry.EdgeE1 ?
                    string.Format("{0:0.##}",
                        position.Geometry.e1[_linearDisplayUnit])
                    : "∞",
            };

            // Mirror of e1 on the right side: the span is capped, the label holds the real e2 or
            // "∞".
            var line_e2 = new LinearDim(
                Plane.XY,
                new Point3D(xOffset, bottomY, zElevator),
                new Point3D(xOffset + getEdgeRight(position, optionService.Options3D), bottomY, zElevator),
                new Point3D((x + right) / 2, bottomY_text, zElevator),
                textHeight)
            {
                EntityData = EDimensionLines.e2,
                TextOverride = position.Geometry.EdgeE2 ?
                    string.Format("{0:0.##}",
                        position.Geometry.e2[_linearDisplayUnit])
                    : "∞",
            };

            // fourth and fifth line (c11 and c12)
            var plane_45 = Plane.XY;
            // rotate the plane by 90 degrees around the z-axis
            plane_45.Rotate(Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);

            double top = getEdgeTop(position, optionService.Options3D);
            // The plane is rotated 90° so this dimension reads along Y; it measures from y = 0 up
            // to the capped top distance, at the right-hand X.
            var line_c12 = new LinearDim(
                plane_45,
                new Point3D(rightX, 0, zElevator),
                new Point3D(rightX, top, zElevator),
                new Point3D(rightX_text, top / 2, zElevator),
                textHeight)
            {
                EntityData = EDimensionLines.c12,
                TextOverride = position.Geometry.EdgeC12 ?
                    string.Format("{0:0.##}",
                        position.Geometry.c12[_linearDisplayUnit])
                    : "∞",
            };

            // Same as c12 but downward, from -bottom to y = 0.
            var line_c11 = new LinearDim(
                plane_45,
                new Point3D(rightX, -bottom, zElevator),
                new Point3D(rightX, 0, zElevator),
                new Point3D(rightX_text, -bottom / 2, zElevator),
                textHeight)
            {
                EntityData = EDimensionLines.c11,
                TextOverride = position.Geometry.EdgeC11 ?
                    string.Format("{0:0.##}",
                        position.Geometry.c11[_linearDisplayUnit])
                    : "∞",
            };

            // sixth line (thickness)
            var plane_6 = Plane.YZ;
            // Turns the YZ plane so the dimension reads vertically, then rotates it 45° about Z so
            // it faces out diagonally from the slab's bottom-right corner.
            plane_6.Rotate(-Math.PI / 2, Vector3D.AxisX, Point3D.Origin);
            plane_6.Rotate(Math.PI / 4, Vector3D.AxisZ, Point3D.Origin);

            // Runs from z = 0 to the modelled slab height at the corner; 0.707 is about cos 45°,
            // so the text sits 200 mm out along the diagonal. The label shows ComponentThickness,
            // while the drawn length is the modelled height, which can be smaller.
            var line_6 = new LinearDim(
                plane_6,
                new Point3D(rightX, bottomY, 0),
                new Point3D(rightX, bottomY, height),
                new Point3D(0.707 * distanceDimFromSlabY + rightX, (-0.707 * distanceDimFromSlabY) + bottomY, height / 2),
                textHeight)
            {
                EntityData = EDimensionLines.ComponentThickness,
                TextOverride = string.Format("{0:0.##}", position.Geometry.ComponentThickness[_linearDisplayUnit])
            };

            // Added in the order rail length, e1, e2, c12, c11, thickness, after UpdateAsync has
            // emptied the list.
            _dimensionLines.Add(dimension1);
            _dimensionLines.Add(line_e1);
            _dimensionLines.Add(line_e2);
            _dimensionLines.Add(line_c12);
            _dimensionLines.Add(line_c11);
            _dimensionLines.Add(line_6);

            _dimensionLines.ForEach(n =>
            {
                n.LayerName = "Slab";
                n.ColorMethod = colorMethodType.byEntity;
                // Initial color comes from the same option that the constructor's handler watches,
                // so later option changes override it.
                n.Color = System.Drawing.Color.FromArgb(
                    optionService.Options3D.DimensionlineColor1Option.Value.A,
                    optionService.Options3D.DimensionlineColor1Option.Value.R,
                    optionService.Options3D.DimensionlineColor1Option.Value.G,
                    optionService.Options3D.DimensionlineColor1Option.Value.B
                    );
            });
        }
        #endregion

        #region Contour

        /// <summary>
        /// Gets the edge right.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="options3D">The options3 d.</param>
        /// <returns></returns>
        private double getEdgeRight(IPosition position, IOptions3D options3D)
        {
            // Right distance in mm: e2 when the position has that edge, otherwise the standard X
            // option, and never more than the standard. Example: standard 300, e2 = 120 gives 120;
            // e2 = 800 gives 300.
            var standardValue = Linear.mm.FromBaseunit(options3D.StandardEdgeXOption.Value);
            var val = position.Geometry.EdgeE2 ? position.Geometry.e2[Linear.mm] : standardValue;
            return val > standardValue ? standardValue : val;
        }

        /// <summary>
        /// Gets the edge left.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="options3D">The options3 d.</param>
        /// <returns></returns>
        private double getEdgeLeft(IPosition position, IOptions3D options3D)
        {
            // Same rule as the right side, but the cap comes from StandardEdgeYOption, as it does
            // for top and bottom.
            var standardValue = Linear.mm.FromBaseunit(options3D.StandardEdgeYOption.Value);
            var val = position.Geometry.EdgeE1 ? position.Geometry.e1[Linear.mm] : standardValue;
            return val > standardValue ? standardValue : val;
        }

        /// <summary>
        /// Gets the edge top.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="options3D">The options3 d.</param>
        /// <returns></returns>
        private double getEdgeTop(IPosition position, IOptions3D options3D)
        {
            // Top distance from c12 with the same cap rule.
            var standardValue = Linear.mm.FromBaseunit(options3D.StandardEdgeYOption.Value);
            var val = position.Geometry.EdgeC12 ? position.Geometry.c12[Linear.mm] : standardValue;
            return val > standardValue ? standardValue : val;
        }

        /// <summary>
        /// Gets the edge bottom.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="options3D">The options3 d.</param>
        /// <returns></returns>
        private double getEdgeBottom(IPosition position, IOptions3D options3D)
        {
            // Bottom distance from c11 with the same cap rule.
            var standardValue = Linear.mm.FromBaseunit(options3D.StandardEdgeYOption.Value);
            var val = position.Geometry.EdgeC11 ? position.Geometry.c11[Linear.mm] : standardValue;
            return val > standardValue ? standardValue : val;
        }

        /// <summary>
        /// Gets the height of the slab.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="options3D">The 3D options.</param>
        /// <param name="rail">The rail.</param>
        public static double getSlabHeight(IPosition position, IOptions3D options3D, IRail rail)
        {
            // Height starts at the standard Z option in mm. It is raised to the first anchor's
            // height only when that anchor's geometry is IAnchorGeometryR, and further to
            // AnchorHeightLwc for lightweight concrete.
            var standardHeight = Linear.mm.FromBaseunit(options3D.StandardEdgeZOption.Value);
            if (rail?.Anchors != null
                && (rail.Anchors.Count > 0)
                && rail.Anchors[0]?.Properties?.Geometry is IAnchorGeometryR reinforcedRail)
            {
                standardHeight = Math.Max(standardHeight, reinforcedRail.AnchorHeight[Linear.mm]);

                if (position.Material.ConcreteWeight == EConcreteWeight.Light)
                    standardHeight = Math.Max(standardHeight, reinforcedRail.AnchorHeightLwc[Linear.mm]);
            }

            // The result never exceeds the component thickness. Example: standard 150, anchor 180,
            // thickness 160 gives 160.
            return Math.Min(standardHeight, position.Geometry.ComponentThickness[Linear.mm]);
        }
        #endregion

        #region EdgeLine

        /// <summary>
        /// Gets the edge points bottom.
        /// </summary>
        /// <param name="isEdge">if set to <c>true</c> [is edge].</param>
        /// <param name="length">The length.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        private List<Point3D> getEdgePointsBottom(bool isEdge, double length, double width)
        {
            List<Point3D> points;

            // A side with an existing edge is a single straight segment between its two corners.
            if (isEdge)
            {
                points = new List<Point3D>()
                {
                    new Point3D(-length / 2, -width / 2) ,
                    new Point3D(length / 2, -width / 2) ,
                };
            }
            else
            {
                // Ragged side: count segments of about _slicesLength. For length 1300, count = 13
                // and slices are 100. For a length under 100, count is 0, the double division
                // gives infinity, the loop does not run, and only the two corners remain.
                var count = (int)(length / _slicesLength);
                var random = new Random();
                var lengthSlice = length / count;

                points = new List<Point3D>();
                var startValue = -width / 2;
                points.Add(new Point3D(-length / 2, startValue));
                // Adds count - 1 inner points, each one slice further in X than the previous; the
                // last inner point lands one slice short of the end corner.
                for (int i = 1; i <= count - 1; i++)
                {
                    var point = points[i - 1];
                    var newPoint = new Point3D();
                    newPoint.X = point.X + lengthSlice;
                    // Each inner point's Y is the bottom line shifted by a fresh random offset, so
                    // the edge jitters up to 25 mm either side of it.
                    var newValue = random.Next(_minHeight, _maxHeight);
                    newPoint.Y = startValue - newValue;
                    points.Add(newPoint);
                }
                // Ends exactly on the corner so the right side can start from it.
                points.Add(new Point3D(length / 2, startValue));
            }

            var rstPoints = points.ToList();
            // A separate list is stored for the edge lines, so the Z and offset changes
            // UpdateEdgeLines makes to the stored list leave this returned list's contents
            // unchanged.
            _edgeLinesPoints.Add(rstPoints);
            return points;
        }

        /// <summary>
        /// Gets the edge points right.
        /// </summary>
        /// <param name="isEdge">if set to <c>true</c> [is edge].</param>
        /// <param name="length">The length.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        private List<Point3D> getEdgePointsRight(bool isEdge, double length, double width)
        {
            List<Point3D> points;

            if (isEdge)
            {
                points = new List<Point3D>()
                {
                    new Point3D(length / 2, -width / 2) ,
                    new Point3D(length / 2, width / 2) ,
                };

                _edgeLinesPoints.Add(points.ToList());
            }
            else
            {
                // Same ragged scheme as the bottom, but stepping up in Y across the width from the
                // bottom-right corner.
                var count = (int)(width / _slicesLength);
                var random = new Random();
                var heightSlice = width / count;

                points = new List<Point3D>();
                var startValue = length / 2;
                points.Add(new Point3D(length / 2, -width / 2));
                for (int i = 1; i <= count - 1; i++)
                {
                    var point = points[i - 1];
                    var newPoint = new Point3D();
                    newPoint.Y = point.Y + heightSlice;
                    var newValue = random.Next(_minHeight, _maxHeight);
                    // Offsets are applied to X around the right line length/2.
                    newPoint.X = startValue + newValue;
                    points.Add(newPoint);
                }
                points.Add(new Point3D(length / 2, width / 2));

                _edgeLinesPoints.Add(points.ToList());
            }

            return points;
        }

        /// <summary>
        /// Gets the edge points top.
        /// </summary>
        /// <param name="isEdge">if set to <c>true</c> [is edge].</param>
        /// <param name="length">The length.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        private List<Point3D> getEdgePointsTop(bool isEdge, double length, double width)
        {
            List<Point3D> points;

            if (isEdge)
            {
                points = new List<Point3D>()
                {
                    new Point3D(length / 2, width / 2) ,
                    new Point3D(-length / 2, width / 2) ,
                };
            }
            else
            {
                // Walks right to left, from the top-right corner toward the top-left one, keeping
                // the contour in one winding direction.
                var count = (int)(length / _slicesLength);
                var random = new Random();
                var lengthSlice = length / count;

                points = new List<Point3D>();
                var startValue = width / 2;
                points.Add(new Point3D(length / 2, startValue));
                for (int i = 1; i <= count - 1; i++)
                {
                    var point = points[i - 1];
                    var newPoint = new Point3D();
                    newPoint.X = point.X - lengthSlice;
                    var newValue = random.Next(_minHeight, _maxHeight);
                    // Offsets are applied to Y around the top line width/2.
                    newPoint.Y = startValue + newValue;
                    points.Add(newPoint);
                }
                points.Add(new Point3D(-length / 2, startValue));
            }

            var rstPoints = points.ToList();
            _edgeLinesPoints.Add(rstPoints);
            return points;
        }

        /// <summary>
        /// Gets the edge points left.
        /// </summary>
        /// <param name="isEdge">if set to <c>true</c> [is edge].</param>
        /// <param name="length">The length.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        private List<Point3D> getEdgePointsLeft(bool isEdge, double length, double width)
        {
            List<Point3D> points;

            if (isEdge)
            {
                points = new List<Point3D>()
                {
                    new Point3D(-length / 2, width / 2) ,
                    new Point3D(-length / 2, -width / 2) ,
                };

                _edgeLinesPoints.Add(points.ToList());
            }
            else
            {
                // Walks down from the top-left corner to the bottom-left corner, which closes the
                // contour back at the bottom side's start.
                var count = (int)(width / _slicesLength);
                var random = new Random();
                var heightSlice = width / count;

                points = new List<Point3D>();
                var startValue = -length / 2;
                points.Add(new Point3D(-length / 2, width / 2));
                for (int i = 1; i <= count - 1; i++)
                {
                    var point = points[i - 1];
                    var newPoint = new Point3D();
                    newPoint.Y = point.Y - heightSlice;
                    var newValue = random.Next(_minHeight, _maxHeight);
                    // Offsets are applied to X around the left line -length/2.
                    newPoint.X = startValue - newValue;
                    points.Add(newPoint);
                }
                // startValue equals -length/2, so this is the bottom-left corner.
                points.Add(new Point3D(startValue, -width / 2));

                _edgeLinesPoints.Add(points.ToList());
            }

            return points;
        }

        /// <summary>
        /// Updates the edge lines.
        /// </summary>
        /// <param name="height">The height.</param>
        private void UpdateEdgeLines(double height)
        {
            // Each point is lifted just above the top face and pushed 0.01 mm outward from its
            // side, so the lines do not coincide with the mesh's faces.
            var eps = 0.01;
            for (int i = 0; i < _edgeLinesPoints.Count; i++)
            {
                _edgeLinesPoints[i].ForEach(n =>
                                               {
                                                   // Z was 0 for all points, so this sets every edge
                                                   // line to the slab's top height.
                                                   n.Z = height + eps;
                                                   switch (i)
                                                   {
                                                       // The index follows the fill order: 0 is bottom,
                                                       // pushed in -Y; 1 is right, +X; 2 is top, +Y; 3 is
                                                       // left, -X. Any further index is neither moved nor
                                                       // tagged.
                                                       case 0:
                                                           n.Y -= eps;
                                                           break;

                                                       case 1:
                                                           n.X += eps;
                                                           break;

                                                       case 2:
                                                           n.Y += eps;
                                                           break;

                                                       case 3:
                                                           n.X -= eps;
                                                           break;

                                                       default:
                                                           break;
                                                   }
                                               }
                                           );
                var path = new LinearPath(_edgeLinesPoints[i]);
                // Starts transparent, colored per entity, with a global width of 10.
                path.Color = System.Drawing.Color.Transparent;
                path.ColorMethod = colorMethodType.byEntity;
                path.GlobalWidth = 10;
                // The tag names the edge the path belongs to, using the same order as the shift
                // above: 0 is c11, 1 is e2, 2 is c12, 3 is e1.
                switch (i)
                {
                    case 0:
                        path.EntityData = EEdgeLines.c11;
                        break;

                    case 1:
                        path.EntityData = EEdgeLines.e2;
                        break;

                    case 2:
                        path.EntityData = EEdgeLines.c12;
                        break;

                    case 3:
                        path.EntityData = EEdgeLines.e1;
                        break;

                    default:
                        break;
                }
                // Appended to EdgeLinePaths, which UpdateAsync cleared at the start of this
                // Update.
                _edgeLinePaths.Add(path);
                path.LayerName = "Slab";
            }
        }

        #endregion EdgeLine
    }
}
