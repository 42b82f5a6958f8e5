/*
 * Builds the Eyeshot entities that show one bracket in the 3D view. These are a plate with two
 * drilled flanges, bolt shafts and heads cut through the plate, three dashed axes at the load
 * point, an arrow and a value label for each of the six load components, and a set of linear
 * dimensions. The constructor reads the display units and the slab height from the service
 * provider. It then runs the create steps in a fixed order that fills the shared fields
 * `_bracket`, `_flagList`, `_boltList`, `_axesLines`, `_bracketLoadList` and `_dimensionLines`,
 * and finally `setLayerName` tags them with a layer built from `_index`. All coordinates are
 * computed in millimetres, with X taken relative to the rail's midpoint and Z growing upward from
 * `_componentThickness`, while label and dimension texts use the display units. Callers only read
 * the finished entities through the properties.
 */
using System;
using System.Collections.Generic;
using FentaVan.Extensions;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using SellaVia.Eyeshot;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;


namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Brackets
{
    /// <summary>
    /// Instances are built once: every entity list is filled during construction, and nothing in
    /// this class clears or rebuilds them.
    /// </summary>
    public class BracketFOS3D
    {
        private readonly IServiceProvider m_serviceProvider;
        /// <summary>
        /// Replaced several times rather than edited: `createBracket` stores the uncut plate, and
        /// each `createBolt` call swaps in the result of subtracting one bolt hole, so the
        /// `Bracket` property is only complete after construction.
        /// </summary>
        private Mesh _bracket = new Mesh();
        /// <summary>
        /// Holds the two flanges from `createBracket`: first the one centred at −WebSpacing/2 from
        /// the bracket centre, then the one at +WebSpacing/2.
        /// </summary>
        private List<Mesh> _flagList = new List<Mesh>();
        /// <summary>
        /// Per bolt, holds a shaft cylinder followed, when `_boltElementProps` is set, by its head
        /// mesh.
        /// </summary>
        private List<Mesh> _boltList = new List<Mesh>();
        /// <summary>
        /// Bolt shafts and heads are lowered this far below `_componentThickness`.
        /// </summary>
        private double _channelLipHeight;
        private BracketLoadList3D _bracketLoadList = new BracketLoadList3D();
        private BoltElementProperties _boltElementProps;
        private IBolt _bolt;
        private List<Line> _axesLines = new List<Line>();
        /// <summary>
        /// Arrow shape shared by every load arrow, in draw units. With these defaults an arrow
        /// spans `_cylLength` + `_coneLength` = 130 along its axis, and the axis lengths and moment
        /// ring positions are derived from the same values.
        /// </summary>
        private double _cylRadius = 5;
        private double _cylLength = 100.0;
        private double _coneRadius = 10;
        private double _coneLength = 30;
        private double _deltaToLoadPoint;
        /// <summary>
        /// Bracket number used in the layer name and in the label and dimension tags; for example,
        /// 2 gives layer "Bracket_2" and label tag "Fx-2-False".
        /// </summary>
        private int _index;
        private double _componentThickness;
        /// <summary>
        /// Distance from a moment ring's centre to the centre line of its tube, and the offset of
        /// the ring's arrowhead.
        /// </summary>
        private double _radius = 35;
        private System.Drawing.Font _labelfont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Positions stay in millimetres; only the display units below are replaced from the
        /// measurement service in the constructor.
        /// </summary>
        private SellaVia.Measurement.MeasurementUnit<Linear> _linearDrawUnit = Linear.mm;
        private SellaVia.Measurement.MeasurementUnit<Linear> _linearDisplayUnit = Linear.mm;
        private SellaVia.Measurement.MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;
        private System.Drawing.Color _labeltxtcolor = System.Drawing.Color.Black;
        private SellaVia.Measurement.MeasurementUnit<Pointload> _pointloadDisplayUnit = Pointload.kN;
        private SellaVia.Measurement.MeasurementUnit<PointMoment> _pointmomentDisplayUnit = PointMoment.kNm;
        /// <summary>
        /// Gap between the plate's +X edge and the tail of the Fx arrow, which also enters the axis
        /// lengths.
        /// </summary>
        private double _loadDistance = 10;
        private List<LinearDim> _dimensionLines = new List<LinearDim>();
        /// <summary>
        /// The bracket-distance dimension is stored so that `setLayerName` can leave it off the
        /// bracket's layer.
        /// </summary>
        private LinearDim _linearDimNotOfBracketLayer;

        public BracketFOS3D(
            double xPos,
            IPosition position,
            IBracket bracket,
            IBolt bolt,
            double channelLipHeight,
            BoltElementProperties boltProps,
            int index,
            IServiceProvider serviceProvider,
            IRail rail)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof (serviceProvider));

            // These display units only change the label and dimension texts; the geometry keeps
            // using `_linearDrawUnit`.
            IMeasurementService measurementService = serviceProvider.GetService<IMeasurementService>();
            _pointloadDisplayUnit = measurementService.MainPointloadUnit;
            _pointmomentDisplayUnit = measurementService.MainPointMomentUnit;
            _linearDisplayUnit = measurementService.MainLinearUnit;

            _channelLipHeight = channelLipHeight;
            _boltElementProps = boltProps;
            _bolt = bolt;
            _index = index;
            IOptionService optionService = m_serviceProvider.GetService<IOptionService>();
            // Must be set before the create steps, since every Z coordinate they compute starts
            // from `_componentThickness`.
            _componentThickness = Slab3D.getSlabHeight(
                position,
                optionService.Options3D, rail);

            // Used only to colour the dimension lines.
            IOptions3D _options3D = serviceProvider.GetService<IOptionService>().Options3D;

            // The order matters. `createBracket` stores `_bracket`, which every bolt from
            // `createBracketBolts` then cuts a hole into. `setLayerName` must run last, because it
            // only tags entities already in the lists.
            createBracket(xPos, position, bracket);
            createBracketBolts(xPos, position, bracket);
            createBracketAxes(xPos, position, bracket);
            createBracketLoads(xPos, position, bracket);
            createBracketDimLines(xPos, position, bracket, _options3D);

            setLayerName();
        }

        /// <summary>
        /// After construction this is the plate with all bolt holes cut. A subtraction that returns
        /// null leaves the previous plate in place.
        /// </summary>
        public Mesh Bracket=> _bracket;

        public List<Mesh> BoltList => _boltList;

        public List<Mesh> FlagList => _flagList;

        /// <summary>
        /// `ArrowMeshList` receives one mesh per force and two per moment (head and ring), and
        /// `LabelList` receives one label per component in the order Fx, Fy, Fz, Mx, My, Mz.
        /// </summary>
        public BracketLoadList3D BracketLoadList
        {
            get => _bracketLoadList;
        }

        public List<Line> AxesLines
        {
            get => _axesLines;
        }

        /// <summary>
        /// Order: the bolt spacings, then width, web spacing, top-rail distance, top-load distance,
        /// height, thickness, load-to-concrete distance and bracket distance.
        /// </summary>
        public List<LinearDim> DimensionLines
        {
            get => _dimensionLines;
        }

        /// <summary>
        /// Builds the plate and both flanges. Example with rail length 1000, xPos 500, Width 200,
        /// Height 150, Thickness 10, WebSpacing 100, DistanceBracketTopChannel 50 and
        /// `_componentThickness` 200: the plate fills X −100..100, Y −100..50 and Z 200..210, and
        /// the flanges are centred on X −50 and 50.
        /// </summary>
        protected void createBracket(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            // Subtracting half the rail length puts a bracket at xPos = length/2 on X 0. The
            // +Width/2 is there because the rotations below lay the width along −X, so the plate
            // ends up centred on that X.
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Width[_linearDrawUnit] / 2.0;
            // Thickness is added because the extrusion ends up running along −Z, so the plate
            // fills `_componentThickness` up to `_componentThickness` + Thickness.
            z = _componentThickness + geometry.Thickness[_linearDrawUnit];
            // The plate's top edge lands at Y = DistanceBracketTopChannel, and its bottom edge
            // lies Height below that.
            y = -geometry.Height[_linearDrawUnit] + geometry.DistanceBracketTopChannel[_linearDrawUnit];
            IList<Point2D> platePoints = new List<Point2D>();
            // `Math.Max` keeps each side at least 1 unit, so a zero or negative size still gives a
            // closed rectangle.
            double plateHeight = Math.Max(1, geometry.Height[_linearDrawUnit]);
            double plateWidth = Math.Max(1, geometry.Width[_linearDrawUnit]);
            platePoints.Add(new Point2D(0, 0));
            platePoints.Add(new Point2D(plateWidth, 0));
            platePoints.Add(new Point2D(plateWidth, plateHeight));
            platePoints.Add(new Point2D(0, plateHeight));
            // Repeating the first point closes the outline.
            platePoints.Add(new Point2D(0, 0));
            Mesh plate = Mesh.CreatePlanar(Plane.XY, platePoints, Mesh.natureType.Plain);
            plate.ExtrudePlanar(0, 0, geometry.Thickness[_linearDrawUnit]);
            Translation translation1 = new Translation(0.0, 0.0, 0.0);
            Translation translation2 = new Translation(x, y, z);
            Rotation rotation1 = new Rotation(Math.PI / 2.0, Vector3D.AxisY);
            Rotation rotation2 = new Rotation(-Math.PI / 2.0, Vector3D.AxisZ);
            Rotation rotation3 = new Rotation(-Math.PI / 2.0, Vector3D.AxisX);
            Rotation rotation4 = new Rotation(Math.PI / 2.0, Vector3D.AxisZ);
            // These rotations turn the XY profile, which was extruded along +Z, into the plate's
            // orientation before it is moved to (x, y, z). Changing their order changes
            // which face of the plate ends up on the slab.
            Transformation mX = translation1 * translation2 * rotation1 * rotation2 * rotation3 * rotation4;
            // The rightmost factors act first. The four rotations map the profile's width to −X,
            // its height to +Y and its extrusion to −Z, and only then does `translation2` move the
            // corner to (x, y, z); `translation1` is a zero shift.
            plate.TransformBy(mX);
            plate.MaterialName = "steelBlue";
            plate.ColorMethod = colorMethodType.byEntity;
            // This uncut plate is what each `createBolt` call later subtracts a hole from.
            _bracket = plate;
            // Left flange. After its rotation the thickness runs along −X, so adding Thickness/2
            // centres it on −WebSpacing/2 from the bracket centre: in the example, x = −45 and the
            // flange fills −55..−45.
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Thickness[_linearDrawUnit] / 2.0 - geometry.WebSpacing[_linearDrawUnit] / 2.0;
            IList<Point2D> points = new List<Point2D>();
            points.Add(new Point2D(0, 0));
            // The depth runs from the plate top up to 20 above the load height. With
            // DistanceConcreteSurfaceLoad 120 and Thickness 10 it is 130, reaching from Z 210 to
            // 340 in the example.
            double flangeDepth = Math.Max(1, geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] - geometry.Thickness[_linearDrawUnit] + 20);
            double flangeHeight = Math.Max(1, geometry.Height[_linearDrawUnit]);
            points.Add(new Point2D(flangeDepth, 0));
            points.Add(new Point2D(flangeDepth, flangeHeight));
            points.Add(new Point2D(0, flangeHeight));
            points.Add(new Point2D(0, 0));
            Mesh flange = Mesh.CreatePlanar(Plane.XY, points, Mesh.natureType.Plain);
            flange.ExtrudePlanar(0, 0, geometry.Thickness[_linearDrawUnit]);
            Translation translation3 = new Translation(0.0, 0.0, 0.0);
            translation2 = new Translation(x, y, z);
            // A −90° turn about Y maps the profile's depth to +Z and the extrusion to −X, so the
            // flange stands upright on the plate.
            rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisY);
            Transformation transformation = translation3 * translation2 * rotation1;
            flange.TransformBy(transformation);
            flange.MaterialName = "steelBlue";
            flange.ColorMethod = colorMethodType.byEntity;
            // A cutter of radius 6, as long as the plate thickness. It receives the same −90° turn
            // about Y as the flange, so it runs through the flange's thickness.
            Mesh holeCutter = Mesh.CreateCylinder(6, Math.Max(1, geometry.Thickness[_linearDrawUnit]), 50);
            Translation translation4 = new Translation(0.0, 0.0, 0.0);
            // The cutter centre is the load point: Y = DistanceBracketTopChannel −
            // DistanceBracketTopLoad and Z = `_componentThickness` + DistanceConcreteSurfaceLoad.
            // The axes and most load arrows start from the same point.
            translation2 = new Translation(x, y + geometry.Height[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit], z + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] - geometry.Thickness[_linearDrawUnit]);
            rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisY);
            Transformation mX1 = translation4 * translation2 * rotation1;
            holeCutter.TransformBy(mX1);
            Solid[] solidArray = Solid.Difference(flange.ConvertToSolid(), holeCutter.ConvertToSolid());
            // If the Boolean subtraction returns null, the flange is kept without a hole.
            // Otherwise the first result solid replaces it, and the material and colour method are
            // copied over because the converted mesh is a new entity.
            if (solidArray != null)
            {
                string materialName = flange.MaterialName;
                colorMethodType colorMethod = flange.ColorMethod;
                flange = solidArray[0].ConvertToMesh(true);
                flange.MaterialName = materialName;
                flange.ColorMethod = colorMethod;
            }
            _flagList.Add(flange);
            // Right flange: the same construction, centred on +WebSpacing/2 instead.
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Thickness[_linearDrawUnit] / 2.0 + geometry.WebSpacing[_linearDrawUnit] / 2.0;
            // Reuses the left flange's outline, so both flanges have the same size.
            flange = Mesh.CreatePlanar(Plane.XY, points, Mesh.natureType.Plain);
            flange.ExtrudePlanar(0, 0, geometry.Thickness[_linearDrawUnit]);
            Translation translation5 = new Translation(0.0, 0.0, 0.0);
            translation2 = new Translation(x, y, z);
            rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisY);
            transformation = translation5 * translation2 * rotation1;
            flange.TransformBy(transformation);
            flange.MaterialName = "steelBlue";
            flange.ColorMethod = colorMethodType.byEntity;
            holeCutter = Mesh.CreateCylinder(6, Math.Max(1, geometry.Thickness[_linearDrawUnit]), 50);
            Translation translation6 = new Translation(0.0, 0.0, 0.0);
            translation2 = new Translation(x, y + geometry.Height[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit], z + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] - geometry.Thickness[_linearDrawUnit]);
            rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisY);
            Transformation mX2 = translation6 * translation2 * rotation1;
            holeCutter.TransformBy(mX2);
            Solid[] rightFlangeSolids = Solid.Difference(flange.ConvertToSolid(), holeCutter.ConvertToSolid());
            if (rightFlangeSolids != null)
            {
                string materialName = flange.MaterialName;
                colorMethodType colorMethod = flange.ColorMethod;
                flange = rightFlangeSolids[0].ConvertToMesh(true);
                flange.MaterialName = materialName;
                flange.ColorMethod = colorMethod;
            }
            _flagList.Add(flange);
        }

        /// <summary>
        /// Places NumberOfBolts bolts evenly along X, centred on xPos, and hands each one to
        /// `createBolt`.
        /// </summary>
        protected void createBracketBolts(double xPos, IPosition position, IBracket bracket)
        {
            // Without a bolt, or with one whose name contains "Dummy", no bolt meshes are made and
            // the plate keeps no holes.
            if (_bolt == null || _bolt.Name.Contains("Dummy"))
                return;
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            // The first bolt sits half the total spread before xPos. For example, 3 bolts at
            // spacing 50 with xPos 500 sit at 450, 500 and 550. NumberOfBolts of 0 or less skips
            // the loop.
            double startPosition = xPos - (geometry.NumberOfBolts - 1) * geometry.BoltSpacing[_linearDrawUnit] / 2.0;
            for (int i = 0; i < geometry.NumberOfBolts; ++i)
                createBolt(startPosition + i * geometry.BoltSpacing[_linearDrawUnit], position, false, _bolt, geometry);
        }

        /// <summary>
        /// Adds one bolt's shaft, and its head when `_boltElementProps` is set, to `BoltList`, then
        /// subtracts a slightly wider hole at the same spot from the current `_bracket`.
        /// </summary>
        protected void createBolt(
            double xPos,
            IPosition position,
            bool railPairRail,
            IBolt bolt,
            IBracketGeometryFrontEnd bracketGeometry)
        {
            double x;
            double y = 0.0;
            double z = 0.0;
            // The radius is half the bolt diameter, converted to millimetres.
            double radius = bolt.Geometry.Diameter.ValueInUnit(_linearDrawUnit) / 2.0;
            // The shaft is 20 longer than the plate thickness.
            double height = bracketGeometry.Thickness[_linearDrawUnit] + 20.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            // The shaft starts `_channelLipHeight` below `_componentThickness`. With 200, lip 10
            // and Thickness 10 it runs from Z 190 to 220, passing through the plate at 200..210.
            z = _componentThickness - _channelLipHeight;
            // Bolts sit on Y = 0, the same line the bolt-spacing dimensions are offset from.
            y = 0.0;
            Mesh mesh = Mesh.CreateCylinder(radius, height, 50);
            Translation zet1 = new Translation(0.0, 0.0, 0.0);
            Translation translation = new Translation(x, y, z);
            mesh.TransformBy(zet1 * translation);
            mesh.MaterialName = "steelBlue";
            mesh.ColorMethod = colorMethodType.byEntity;
            if (mesh != null)
                BoltList.Add(mesh);
            if (_boltElementProps != null)
            {
                double headWidth = bolt.Geometry.Diameter.ValueInUnit(_linearDrawUnit) + 2.0;
                // The head outline is headWidth (diameter + 2) wide and BoltHeadProperties.y tall,
                // with its left and right sides shortened by tan(alpha)·headWidth at opposite
                // corners; alpha is in degrees. For diameter 12, y 30 and alpha 10°: headWidth 14,
                // tan(10°)·14 ≈ 2.47, so the corners are (−7, −12.53), (7, −15), (7, 12.53) and
                // (−7, 15). The fifth point closes the outline.
                Mesh headMesh = Mesh.CreatePlanar(Plane.XY, new List<Point2D>()
                {
                    new Point2D(-headWidth / 2.0, -_boltElementProps.BoltHeadProperties.y / 2.0 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * (Math.PI / 180.0)) * headWidth),
                    new Point2D(headWidth / 2.0, -_boltElementProps.BoltHeadProperties.y / 2.0),
                    new Point2D(headWidth / 2.0, _boltElementProps.BoltHeadProperties.y / 2.0 - Math.Tan(_boltElementProps.BoltHeadProperties.alpha * (Math.PI / 180.0)) * headWidth),
                    new Point2D(-headWidth / 2.0, _boltElementProps.BoltHeadProperties.y / 2.0),
                    new Point2D(-headWidth / 2.0, -_boltElementProps.BoltHeadProperties.y / 2.0 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * (Math.PI / 180.0)) * headWidth)
                }, Mesh.natureType.Plain);
                headMesh.ExtrudePlanar(0, 0, _boltElementProps.BoltHeadProperties.t);
                // After extruding by t, the head is placed so that its top face meets the shaft's
                // lower end at `_componentThickness` − `_channelLipHeight`.
                z = _componentThickness - _boltElementProps.BoltHeadProperties.t - _channelLipHeight;
                Translation translation1 = new Translation(x, y, z);
                headMesh.TransformBy(translation1);
                headMesh.MaterialName = "steelBlue";
                headMesh.ColorMethod = colorMethodType.byEntity;
                if (headMesh != null)
                    BoltList.Add(headMesh);
            }
            // The hole cutter is 1 larger in radius than the shaft, with the same length and
            // position, so the plate opening leaves clearance around the bolt.
            mesh = Mesh.CreateCylinder(bolt.Geometry.Diameter.ValueInUnit(_linearDrawUnit) / 2.0 + 1.0, height, 50);
            mesh.TransformBy(translation);
            // Each call cuts into whatever `_bracket` holds, so with several bolts the holes
            // accumulate. A null result leaves the plate unchanged for this bolt.
            Solid[] solidArray = Solid.Difference(_bracket.ConvertToSolid(), mesh.ConvertToSolid());
            if (solidArray == null)
                return;
            string materialName = _bracket.MaterialName;
            colorMethodType colorMethod = _bracket.ColorMethod;
            _bracket = solidArray[0].ConvertToMesh(true);
            _bracket.MaterialName = materialName;
            _bracket.ColorMethod = colorMethod;
        }

        /// <summary>
        /// All three dashed black axes start at the load point, where the flange holes are cut.
        /// </summary>
        protected void createBracketAxes(double xPos, IPosition position, IBracket bracket)
        {
            createBracketAxis_X(xPos, position, bracket);
            createBracketAxis_Y(xPos, position, bracket);
            createBracketAxis_Z(xPos, position, bracket);
        }

        protected void createBracketAxis_X(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            // The length is Width/2 + `_loadDistance` + `_cylLength` + 2·`_coneLength`: 100 + 10 +
            // 100 + 60 = 270 for a 200-wide plate. That ends 30 beyond the tip of a positive Fx
            // arrow, which spans x+110..x+240.
            Line line = new Line(new Point3D(x, y, z), new Point3D(x + geometry.Width[_linearDrawUnit] / 2.0 + _loadDistance + _cylLength + _coneLength * 2.0, y, z));
            line.Color = System.Drawing.Color.Black;
            line.ColorMethod = colorMethodType.byEntity;
            line.LineTypeMethod = colorMethodType.byEntity;
            line.LineTypeName = "Dash";
            AxesLines.Add(line);
        }

        protected void createBracketAxis_Y(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            // Runs toward −Y. It first covers Height − DistanceBracketTopLoad, the distance from
            // the load point to the plate's bottom edge, then the same arrow allowance as the X
            // axis.
            Line line = new Line(new Point3D(x, y, z), new Point3D(x, y - (geometry.Height[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit] + _loadDistance + _cylLength + _coneLength * 2.0), z));
            line.Color = System.Drawing.Color.Black;
            line.ColorMethod = colorMethodType.byEntity;
            line.LineTypeMethod = colorMethodType.byEntity;
            line.LineTypeName = "Dash";
            AxesLines.Add(line);
        }

        protected void createBracketAxis_Z(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            // Runs up by `_loadDistance` + `_cylLength` + 2·`_coneLength` = 170 with the defaults.
            // The Fz arrow starts 20 above the load point, so this axis ends 20 beyond its far
            // end.
            Line line = new Line(new Point3D(x, y, z), new Point3D(x, y, z + (_loadDistance + _cylLength + _coneLength * 2.0)));
            line.Color = System.Drawing.Color.Black;
            line.ColorMethod = colorMethodType.byEntity;
            line.LineTypeMethod = colorMethodType.byEntity;
            line.LineTypeName = "Dash";
            AxesLines.Add(line);
        }

        /// <summary>
        /// Forces are drawn first because the moment steps read the force signs, which place each
        /// ring on the shaft of the matching force arrow.
        /// </summary>
        protected void createBracketLoads(double xPos, IPosition position, IBracket bracket)
        {
            createBracketLoads_Fx(xPos, position, bracket);
            createBracketLoads_Fy(xPos, position, bracket);
            createBracketLoads_Fz(xPos, position, bracket);
            createBracketLoads_Mx(xPos, position, bracket);
            createBracketLoads_My(xPos, position, bracket);
            createBracketLoads_Mz(xPos, position, bracket);
        }

        protected void createBracketLoads_Fx(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double y = 0.0;
            double z = 0.0;
            // The arrow tail sits `_loadDistance` past the plate's +X edge, at the load point's Y
            // and Z.
            double x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Width[_linearDrawUnit] / 2.0 + _loadDistance;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            Mesh arrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow.EdgeStyle = Mesh.edgeStyleType.None;
            Translation translation1 = new Translation(0.0, 0.0, _deltaToLoadPoint);
            Translation translation2 = new Translation(x, y, z);
            Rotation rotation1 = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation translation3 = new Translation(-(_cylLength + _coneLength), 0.0, 0.0);
            Transformation transformation;
            // For a negative Fx, the arrow is shifted back by its full length, turned half a turn
            // about Z, and then placed. It therefore covers the same span, x to x+130, but
            // reversed. Otherwise it runs along +X from x.
            if (bracket.Load.Fx.ValueSI < 0.0)
                transformation = translation1 * translation2 * rotation1 * translation3;
            else
                transformation = translation1 * translation2;
            arrow.TransformBy(transformation);
            arrow.EntityData = "Fx";
            arrow.ColorMethod = colorMethodType.byEntity;
            arrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow);
            // The label anchor is the local point at the arrow's full length, moved by the same
            // transformation. For a positive Fx it lands at x + 130, and for a negative one back
            // at x, so the label follows the flip.
            Point3D point = new Point3D(_cylLength + _coneLength, 0.0, 0.0);
            point.TransformBy(transformation);
            // The text is the load in the display unit with at most two decimals plus the unit
            // symbol; for example, 12.345 becomes "12.35". Alpha 88 makes the white fill partly
            // transparent.
            PropLabel propLabel = new PropLabel(point, bracket.Load.Fx[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            // Tags the label with load name, bracket index and the literal False, giving for
            // example "Fx-2-False".
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.Fx, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        protected void createBracketLoads_Fy(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double y = 0.0;
            double z = 0.0;
            double x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            // Fy starts at the plate's bottom edge, Y = DistanceBracketTopChannel − Height, rather
            // than at the load point.
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.Height[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            Mesh arrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow.EdgeStyle = Mesh.edgeStyleType.None;
            Translation translation1 = new Translation(0.0, 0.0, _deltaToLoadPoint);
            Translation translation2 = new Translation(x, y, z);
            Rotation rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisZ);
            Rotation rotation2 = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation translation3 = new Translation(-(_cylLength + _coneLength), 0.0, 0.0);
            Transformation transformation;
            // The −90° turn about Z lays the arrow's local +X along −Y. A negative Fy adds the
            // same shift and half turn as Fx, so it covers the same span reversed.
            if (bracket.Load.Fy.ValueSI < 0.0)
                transformation = translation1 * translation2 * rotation1 * rotation2 * translation3;
            else
                transformation = translation1 * translation2 * rotation1;
            arrow.TransformBy(transformation);
            arrow.EntityData = "Fy";
            arrow.ColorMethod = colorMethodType.byEntity;
            arrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow);
            Point3D point = new Point3D(_cylLength + _coneLength, 0.0, 0.0);
            point.TransformBy(transformation);
            PropLabel propLabel = new PropLabel(point, bracket.Load.Fy[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.Fy, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        protected void createBracketLoads_Fz(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double y = 0.0;
            double z = 0.0;
            double x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            // Fz starts 20 above the load height, the level of the flange tops.
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] + 20.0;
            Mesh arrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow.EdgeStyle = Mesh.edgeStyleType.None;
            Translation translation1 = new Translation(0.0, 0.0, _deltaToLoadPoint);
            Translation translation2 = new Translation(x, y, z);
            Rotation rotation1 = new Rotation(-Math.PI / 2.0, Vector3D.AxisZ);
            Rotation rotation2 = new Rotation(-Math.PI / 2.0, Vector3D.AxisY);
            Rotation rotation3 = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation translation3 = new Translation(-(_cylLength + _coneLength), 0.0, 0.0);
            Transformation transformation;
            // Applied first, the −90° turn about Y turns local +X into +Z. The turn about Z then
            // only spins the arrow about its own axis.
            if (bracket.Load.Fz.ValueSI < 0.0)
                transformation = translation1 * translation2 * rotation1 * rotation2 * rotation3 * translation3;
            else
                transformation = translation1 * translation2 * rotation1 * rotation2;
            arrow.TransformBy(transformation);
            arrow.EntityData = "Fz";
            arrow.ColorMethod = colorMethodType.byEntity;
            arrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow);
            Point3D point = new Point3D(_cylLength + _coneLength, 0.0, 0.0);
            point.TransformBy(transformation);
            PropLabel propLabel = new PropLabel(point, bracket.Load.Fz[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.Fz, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        /// <summary>
        /// Draws Mx as a three-quarter tube ring with a cone head, looped around the Fx arrow's
        /// line, plus a label above the ring.
        /// </summary>
        protected void createBracketLoads_Mx(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Width[_linearDrawUnit] / 2.0 + _loadDistance;
            // The ring sits 25 back from the cone on the Fx shaft. A positive Fx has its cone at
            // x+100..x+130, so the ring is at x+75; a negative Fx has its cone at x..x+30, so the
            // ring is at x+55.
            x += bracket.Load.Fx.ValueSI < 0.0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            Point3D ringCentre = new Point3D(x, y, z);
            // A negative Mx keeps ring, head and label as built. Any other value turns them half a
            // turn about the Z line through the ring centre, which reverses the rotation sense
            // shown.
            Rotation rotation1 = new Rotation(bracket.Load.Mx.ValueSI < 0.0 ? 0.0 : Math.PI, Vector3D.AxisZ, ringCentre);
            // A shaft length of 0.001 leaves practically only the cone, which serves as the ring's
            // arrowhead.
            Mesh arrow1 = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow1.EdgeStyle = Mesh.edgeStyleType.None;
            arrow1.Rotate(-Math.PI / 2.0, Vector3D.AxisZ);
            // The head is moved `_radius` above the centre so that it sits on the ring's circle.
            Translation translation1 = new Translation(0.0, 0.0, _radius);
            arrow1.TransformBy(translation1);
            Translation translation2 = new Translation(x, y, z);
            arrow1.TransformBy(rotation1 * translation2);
            arrow1.EntityData = "Mx";
            arrow1.ColorMethod = colorMethodType.byEntity;
            arrow1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow1);
            Circle circle = new Circle(Plane.XY, _cylRadius);
            // The ring is a circle of radius `_cylRadius`, meshed flat and revolved three quarters
            // of a turn about an X-parallel axis through (0, −`_radius`, 0). That gives a tube as
            // thick as the arrow shafts.
            Mesh mesh = new devDept.Eyeshot.Entities.Region(new ICurve[1]
            {
        circle
            }, Plane.XY).ConvertToMesh(0.01);
            mesh.RevolvePlanar(0.0, 3 * Math.PI / 2.0, Vector3D.AxisX, new Point3D(0.0, -_radius, 0.0), 64, Mesh.natureType.RichPlain);
            mesh.EdgeStyle = Mesh.edgeStyleType.None;
            mesh.Rotate(-Math.PI, Vector3D.AxisX);
            // After the half turn about X, the revolve axis passes through (0, `_radius`, 0).
            // Translating by y − `_radius` puts it through the ring centre (x, y, z).
            Translation translation3 = new Translation(x, y - _radius, z);
            mesh.TransformBy(rotation1 * translation3);
            mesh.EntityData = "Mx";
            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh);
            // The label sits `_radius` above the ring and `_coneLength` toward −Y, then follows
            // the same sign turn. BottomCenter alignment puts the text above that point.
            Point3D labelPoint = new Point3D(x, y - _coneLength, z + _radius);
            labelPoint.TransformBy(rotation1);
            PropLabel propLabel = new PropLabel(labelPoint, bracket.Load.Mx[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.Alignment = System.Drawing.ContentAlignment.BottomCenter;
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            propLabel.Selectable = true;
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.Mx, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        protected void createBracketLoads_My(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.Height[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            // As with Mx, the ring sits 25 back from the cone, here on the Fy shaft: 75 along −Y
            // for a positive Fy and 55 for a negative one.
            y -= bracket.Load.Fy.ValueSI < 0.0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75;
            Point3D ringCentre = new Point3D(x, y, z);
            // Here a negative My turns the ring half a turn about Z through its centre; any other
            // value leaves it as built.
            Rotation rotation1 = new Rotation(bracket.Load.My.ValueSI < 0.0 ? Math.PI : 0.0, Vector3D.AxisZ, ringCentre);
            Mesh arrow1 = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow1.EdgeStyle = Mesh.edgeStyleType.None;
            Translation translation1 = new Translation(0.0, 0.0, _radius);
            arrow1.TransformBy(translation1);
            Translation translation2 = new Translation(x, y, z);
            arrow1.TransformBy(rotation1 * translation2);
            arrow1.EntityData = "My";
            arrow1.ColorMethod = colorMethodType.byEntity;
            arrow1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow1);
            Circle circle = new Circle(Plane.XY, _cylRadius);
            Mesh mesh = new devDept.Eyeshot.Entities.Region(new ICurve[1]
            {
        circle
            }, Plane.XY).ConvertToMesh(0.01);
            mesh.RevolvePlanar(0.0, 3 * Math.PI / 2.0, Vector3D.AxisX, new Point3D(0.0, -_radius, 0.0), 64, Mesh.natureType.RichPlain);
            mesh.EdgeStyle = Mesh.edgeStyleType.None;
            // These two turns make the revolve axis run along Y and move it to (−`_radius`, 0, 0),
            // so translating by x + `_radius` puts it through the ring centre.
            mesh.Rotate(-Math.PI / 2.0, Vector3D.AxisZ);
            mesh.Rotate(Math.PI, Vector3D.AxisX);
            Translation translation3 = new Translation(x + _radius, y, z);
            mesh.TransformBy(rotation1 * translation3);
            mesh.EntityData = "My";
            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh);
            Point3D labelPoint = new Point3D(x + _coneLength, y, z + _radius);
            labelPoint.TransformBy(rotation1);
            PropLabel propLabel = new PropLabel(labelPoint, bracket.Load.My[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.Alignment = System.Drawing.ContentAlignment.BottomCenter;
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            propLabel.Selectable = true;
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.My, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        protected void createBracketLoads_Mz(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            double x;
            double y = 0.0;
            double z = 0.0;
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            y = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] + 20.0;
            // The ring is placed 25 back from the cone on the Fz shaft, measured upward from the
            // arrow's start 20 above the load point: 75 for a positive Fz and 55 for a negative
            // one.
            z += bracket.Load.Fz.ValueSI < 0.0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75;
            Point3D ringCentre = new Point3D(x, y, z);
            // A negative Mz turns the ring half a turn about the Y line through its centre; any
            // other value leaves it as built.
            Rotation rotation1 = new Rotation(bracket.Load.Mz.ValueSI < 0.0 ? Math.PI : 0.0, Vector3D.AxisY, ringCentre);
            Mesh arrow1 = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.Smooth);
            arrow1.EdgeStyle = Mesh.edgeStyleType.None;
            // The head is offset by `_radius` along Y, so it sits on a ring that lies in the XY
            // plane.
            Translation translation1 = new Translation(0.0, _radius, 0.0);
            arrow1.TransformBy(translation1);
            Translation translation2 = new Translation(x, y, z);
            arrow1.TransformBy(rotation1 * translation2);
            arrow1.EntityData = "Mz";
            arrow1.ColorMethod = colorMethodType.byEntity;
            arrow1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(arrow1);
            Circle circle = new Circle(Plane.XY, _cylRadius);
            Mesh mesh = new devDept.Eyeshot.Entities.Region(new ICurve[1]
            {
        circle
            }, Plane.XY).ConvertToMesh(0.01);
            mesh.RevolvePlanar(0.0, 3 * Math.PI / 2.0, Vector3D.AxisX, new Point3D(0.0, -_radius, 0.0), 64, Mesh.natureType.RichPlain);
            mesh.EdgeStyle = Mesh.edgeStyleType.None;
            // These three turns make the revolve axis run along Z and move it to (−`_radius`, 0,
            // 0), so translating by x + `_radius` puts it through the ring centre.
            mesh.Rotate(-Math.PI / 2.0, Vector3D.AxisY);
            mesh.Rotate(-Math.PI, Vector3D.AxisX);
            mesh.Rotate(Math.PI / 2.0, Vector3D.AxisZ);
            Translation translation3 = new Translation(x + _radius, y, z);
            mesh.TransformBy(rotation1 * translation3);
            mesh.EntityData = "Mz";
            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh);
            // The label sits `_radius` toward +Y and `_coneLength` toward +X from the centre, then
            // follows the same sign turn.
            Point3D labelPoint = new Point3D(x + _coneLength, y + _radius, z);
            labelPoint.TransformBy(rotation1);
            PropLabel propLabel = new PropLabel(labelPoint, bracket.Load.Mz[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10.0, 20.0));
            propLabel.Alignment = System.Drawing.ContentAlignment.BottomCenter;
            propLabel.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            propLabel.Selectable = true;
            propLabel.NameProp = string.Format("{0}-{1}-{2}", ELoads.Mz, _index, false);
            propLabel.Selectable = true;
            BracketLoadList.LabelList.Add(propLabel);
        }

        /// <summary>
        /// Builds the dimension lines. Positions are in the draw unit, and the displayed texts are
        /// converted to the display unit. When _bolt is set, the bolt diameter sets the first
        /// offset.
        /// </summary>
        protected void createBracketDimLines(
            double xPos,
            IPosition position,
            IBracket bracket,
            IOptions3D options3D)
        {
            IBracketGeometryFrontEnd geometry = bracket.Geometry;
            // Text height, the distance from the measured points to each dimension line, and a
            // small clearance, all in draw units.
            double textHeight = 25;
            double dimLineOffset = 100;
            double gap = 5;
            LinearDim entity = null;
            // Starts just outside the bolt radius on Y; without a bolt, only the gap is used.
            double boltDimY = (_bolt != null ? _bolt.Geometry.Diameter.ValueInUnit(_linearDrawUnit) / 2.0 : 0.0) + gap;
            double boltDimLineY = boltDimY + dimLineOffset;
            // Drawn 20 above the plate's top face.
            double boltDimZ = _componentThickness + geometry.Thickness[_linearDrawUnit] + 20.0;
            // The same first-bolt X as the bolts themselves: with 3 bolts at spacing 50 centred on
            // X 0, it starts at −50.
            double boltX = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - (geometry.NumberOfBolts - 1) * geometry.BoltSpacing[_linearDrawUnit] / 2.0;
            // One dimension per pair of neighbouring bolts, so n bolts give n − 1 dimensions, and
            // one or none give no dimensions.
            for (int index = 0; index < geometry.NumberOfBolts - 1; ++index)
            {
                double nextBoltX = boltX + geometry.BoltSpacing[_linearDrawUnit];
                entity = new LinearDim(Plane.XY, new Point3D(boltX, boltDimY, boltDimZ), new Point3D(nextBoltX, boltDimY, boltDimZ), new Point3D((boltX + nextBoltX) / 2.0, boltDimLineY, boltDimZ), textHeight);
                entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_BoltSpacing, _index, false);
                // The points stay in millimetres while the text shows the display unit. A 50 mm
                // spacing with metres as the display unit reads "0.05".
                entity.TextOverride = string.Format("{0:0.##}", geometry.BoltSpacing[_linearDisplayUnit]);
                _dimensionLines.Add(entity);
                boltX = nextBoltX;
            }
            // The plate width is measured along X at the top edge, 1 above the plate's top face,
            // with the line `dimLineOffset` beyond DistanceBracketTopChannel.
            double measureStart = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.Width[_linearDrawUnit] / 2.0;
            double measureEnd = measureStart + geometry.Width[_linearDrawUnit];
            double z = _componentThickness + geometry.Thickness[_linearDrawUnit] + 1.0;
            double crossPosition = geometry.DistanceBracketTopChannel[_linearDrawUnit];
            double dimLinePosition = crossPosition + dimLineOffset;
            entity = new LinearDim(Plane.XY, new Point3D(measureStart, crossPosition, z), new Point3D(measureEnd, crossPosition, z), new Point3D((measureStart + measureEnd) / 2.0, dimLinePosition, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Width, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.Width[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            // Web spacing from flange centre to flange centre, drawn at the flange tops and moved
            // out by `gap` from the width dimension's Y.
            measureStart = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.WebSpacing[_linearDrawUnit] / 2.0;
            measureEnd = measureStart + geometry.WebSpacing[_linearDrawUnit];
            z = _componentThickness + geometry.Thickness[_linearDrawUnit] + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit] + 20.0;
            crossPosition = geometry.DistanceBracketTopChannel[_linearDrawUnit] + gap;
            dimLinePosition = crossPosition + dimLineOffset;
            entity = new LinearDim(Plane.XY, new Point3D(measureStart, crossPosition, z), new Point3D(measureEnd, crossPosition, z), new Point3D((measureStart + measureEnd) / 2.0, dimLinePosition, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Web_Spacing, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.WebSpacing[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            // Turning Plane.XY by 90° about Z makes the plane's X run along world Y, for the
            // Y-direction dimensions that follow.
            Plane xy1 = Plane.XY;
            xy1.Rotate(Math.PI / 2.0, Vector3D.AxisZ, Point3D.Origin);
            z = _componentThickness + geometry.Thickness[_linearDrawUnit] + 20.0;
            // Measures Y 0 to DistanceBracketTopChannel, placed `gap` outside the plate's −X edge.
            crossPosition = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.Width[_linearDrawUnit] / 2.0 - gap;
            dimLinePosition = crossPosition - dimLineOffset;
            measureStart = 0.0;
            measureEnd = geometry.DistanceBracketTopChannel[_linearDrawUnit];
            entity = new LinearDim(xy1, new Point3D(crossPosition, measureStart, z), new Point3D(crossPosition, measureEnd, z), new Point3D(dimLinePosition, (measureStart + measureEnd) / 2.0, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Distance_Top_Rail, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.DistanceBracketTopChannel[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            Plane xy2 = Plane.XY;
            xy2.Rotate(Math.PI / 2.0, Vector3D.AxisZ, Point3D.Origin);
            z = _componentThickness + geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            // DistanceBracketTopLoad is measured down from the plate top to the load point, along
            // the left flange's centre line at the load height.
            crossPosition = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.WebSpacing[_linearDrawUnit] / 2.0;
            dimLinePosition = crossPosition - dimLineOffset;
            measureStart = geometry.DistanceBracketTopChannel[_linearDrawUnit];
            measureEnd = geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit];
            entity = new LinearDim(xy2, new Point3D(crossPosition, measureStart, z), new Point3D(crossPosition, measureEnd, z), new Point3D(dimLinePosition, (measureStart + measureEnd) / 2.0, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Distance_Top_Load, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.DistanceBracketTopLoad[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            Plane xy3 = Plane.XY;
            xy3.Rotate(Math.PI / 2.0, Vector3D.AxisZ, Point3D.Origin);
            z = _componentThickness;
            // Placed one `dimLineOffset` further out than the top-rail distance. For example, if
            // that dimension measures at c and draws at c − 100, this one measures at c − 100 and
            // draws at c − 200.
            crossPosition = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.Width[_linearDrawUnit] / 2.0 - gap - dimLineOffset;
            dimLinePosition = crossPosition - dimLineOffset;
            measureStart = -geometry.Height[_linearDrawUnit] + geometry.DistanceBracketTopChannel[_linearDrawUnit];
            measureEnd = geometry.DistanceBracketTopChannel[_linearDrawUnit];
            entity = new LinearDim(xy3, new Point3D(crossPosition, measureStart, z), new Point3D(crossPosition, measureEnd, z), new Point3D(dimLinePosition, (measureStart + measureEnd) / 2.0, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Height, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.Height[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            // After both turns, the plane contains world X and Z and faces along Y, for the two
            // dimensions that measure in Z.
            Plane yz1 = Plane.YZ;
            yz1.Rotate(-Math.PI / 2.0, Vector3D.AxisX, Point3D.Origin);
            yz1.Rotate(Math.PI / 2.0, Vector3D.AxisZ, Point3D.Origin);
            // The thickness is measured from `_componentThickness` up by Thickness, placed `gap`
            // beyond the plate's +X edge.
            crossPosition = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 + geometry.Width[_linearDrawUnit] / 2.0 + gap;
            dimLinePosition = crossPosition + dimLineOffset;
            z = _componentThickness;
            measureEnd = z + geometry.Thickness[_linearDrawUnit];
            entity = new LinearDim(yz1, new Point3D(crossPosition, geometry.DistanceBracketTopChannel[_linearDrawUnit], z), new Point3D(crossPosition, geometry.DistanceBracketTopChannel[_linearDrawUnit], measureEnd), new Point3D(dimLinePosition, 0.0, (z + measureEnd) / 2.0), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Thickness, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.Thickness[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            Plane yz2 = Plane.YZ;
            yz2.Rotate(-Math.PI / 2.0, Vector3D.AxisX, Point3D.Origin);
            yz2.Rotate(Math.PI / 2.0, Vector3D.AxisZ, Point3D.Origin);
            crossPosition = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - geometry.WebSpacing[_linearDrawUnit] / 2.0 - gap;
            dimLinePosition = crossPosition - dimLineOffset;
            // z still holds _componentThickness from the thickness dimension, so this gives
            // the load's absolute height. The dimension runs from there down to the slab surface.
            z += geometry.DistanceConcreteSurfaceLoad[_linearDrawUnit];
            measureEnd = _componentThickness;
            entity = new LinearDim(yz2, new Point3D(crossPosition, geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit], z), new Point3D(crossPosition, geometry.DistanceBracketTopChannel[_linearDrawUnit] - geometry.DistanceBracketTopLoad[_linearDrawUnit], measureEnd), new Point3D(dimLinePosition, 0.0, (z + measureEnd) / 2.0), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Distance_Load_Concrete, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", geometry.DistanceConcreteSurfaceLoad[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            // Distance is measured back along X from the bracket centre. Distance 300 with the
            // bracket centred on X 0 runs from −300 to 0.
            measureStart = xPos - position.Rail.Length[_linearDrawUnit] / 2.0 - bracket.Distance[_linearDrawUnit];
            measureEnd = xPos - position.Rail.Length[_linearDrawUnit] / 2.0;
            z = _componentThickness + 1.0;
            // Raised by `gap` + `dimLineOffset` + 1.2·`textHeight` (135 beyond
            // DistanceBracketTopChannel), so it sits a row beyond the width and web-spacing
            // dimensions.
            crossPosition = geometry.DistanceBracketTopChannel[_linearDrawUnit] + gap + dimLineOffset + 1.2 * textHeight;
            dimLinePosition = crossPosition + dimLineOffset;
            entity = new LinearDim(Plane.XY, new Point3D(measureStart, crossPosition, z), new Point3D(measureEnd, crossPosition, z), new Point3D((measureStart + measureEnd) / 2.0, dimLinePosition, z), textHeight);
            entity.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Bracket_Distance, _index, false);
            entity.TextOverride = string.Format("{0:0.##}", bracket.Distance[_linearDisplayUnit]);
            _dimensionLines.Add(entity);
            _linearDimNotOfBracketLayer = entity;
            // Every dimension gets its colour per entity from DimensionlineColor1Option.
            _dimensionLines.ForEach(n =>
            {
                n.ColorMethod = colorMethodType.byEntity;
                n.Color = options3D.DimensionlineColor1Option.Value.ToDrawingColor();
            });
        }

        /// <summary>
        /// Sets layer "Bracket_{`_index`}" (for example "Bracket_4") on the plate, bolts, flanges,
        /// load meshes, axes and every dimension except the bracket distance. Plate, bolts and
        /// flanges become steel blue and load meshes aqua; labels in LabelList are not touched
        /// here.
        /// </summary>
        private void setLayerName()
        {
            _bracket.LayerName = string.Format("Bracket_{0}", _index);
            _bracket.Color = System.Drawing.Color.SteelBlue;
            foreach (Mesh mesh in BoltList)
            {
                mesh.LayerName = string.Format("Bracket_{0}", _index);
                mesh.Color = System.Drawing.Color.SteelBlue;
            }
            foreach (Mesh flag in FlagList)
            {
                flag.LayerName = string.Format("Bracket_{0}", _index);
                flag.Color = System.Drawing.Color.SteelBlue;
            }
            foreach (Mesh arrowMesh in BracketLoadList.ArrowMeshList)
            {
                arrowMesh.LayerName = string.Format("Bracket_{0}", _index);
                arrowMesh.Color = System.Drawing.Color.Aqua;
            }
            foreach (Entity axesLine in AxesLines)
                axesLine.LayerName = string.Format("Bracket_{0}", _index);
            foreach (Entity dimensionLine in DimensionLines)
            {
                // This is a reference comparison, so only the exact entity stored in
                // `_linearDimNotOfBracketLayer` keeps its current layer.
                if (dimensionLine != _linearDimNotOfBracketLayer)
                    dimensionLine.LayerName = string.Format("Bracket_{0}", _index);
            }
        
        }

    }
}
