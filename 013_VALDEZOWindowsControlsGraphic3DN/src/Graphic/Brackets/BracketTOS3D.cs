/*
 * Builds the 3D scene parts for one bracket at a rail position: a steel bracket mesh whose profile
 * depends on the fixture type, bolt shafts and heads with clearance holes cut into the bracket,
 * dashed axis lines, arrows with value labels for three forces and three moments, and labelled
 * dimension lines. All the work runs in the constructor. It reads the display units and the slab
 * height first, then calls the builders in a fixed order. The shape must exist before the bolts,
 * because each bolt cuts a hole into _bracket. setLayerName runs last, because it walks every list
 * the earlier steps fill. Geometry is computed in _linearDrawUnit (mm), and label and dimension
 * text use the display units.
 */
#region using
using FentaVan.Extensions;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using SellaVia.Math.Conversion;
using MathHelper = SellaVia.Math.Conversion.MathHelper;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using System;
using System.Collections.Generic;
using System.Drawing;
using Point2D = devDept.Geometry.Point2D;
using TextAlignment = System.Windows.TextAlignment;
using Vector2D = devDept.Geometry.Vector2D;
#endregion using

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Brackets
{
	public class BracketTOS3D
	{
		#region Fields
		/// <summary>
		/// Kept from the constructor, where it supplies the measurement and option services; no
		/// other method reads it.
		/// </summary>
		private readonly IServiceProvider m_serviceProvider;

		//Measurement
		private double _channelLipHeight;
		/// <summary>
		/// Every geometry length is read in this unit. It stays at mm, which matches the millimetre
		/// arrow constants and the fixed 1, 5, 20, 25 and 100 mm offsets used below.
		/// </summary>
		private MeasurementUnit<Linear> _linearDrawUnit = Linear.mm;
		/// <summary>
		/// Replaced in the constructor by the measurement service's main linear unit; only
		/// dimension text (TextOverride) is formatted with it.
		/// </summary>
		private MeasurementUnit<Linear> _linearDisplayUnit = Linear.mm;
		private MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

		//Model data
		private Mesh _bracket = new Mesh();
		/// <summary>
		/// Filled by createBolt in creation order: for each bolt, the shaft, then the head when
		/// head properties exist.
		/// </summary>
		private List<Mesh> _boltList = new List<Mesh>();
		/// <summary>
		/// May be null; createBolt then draws shafts only, with no heads.
		/// </summary>
		private BoltElementProperties _boltElementProps;
		/// <summary>
		/// When null, or when its name contains "Dummy", createBracketBolts returns at once, so no
		/// bolt meshes are made and no holes are cut. The dimension builder still reads its
		/// diameter whenever it is non-null.
		/// </summary>
		private IBolt _bolt;
		/// <summary>
		/// Z shift applied first (trans0) in each force arrow transform, so it moves the Fx, Fy and
		/// Fz arrows and their labels together.
		/// </summary>
		private double _deltaToLoadPoint;
		/// <summary>
		/// Appears in every layer name ("Bracket_{index}") and in the tag strings of labels and
		/// dimensions, so each bracket's entities can be told apart.
		/// </summary>
		private int _index;
		/// <summary>
		/// Receives the arrow meshes and labels from the six load builders, in the order Fx, Fy,
		/// Fz, Mx, My, Mz.
		/// </summary>
		private BracketLoadList3D _bracketLoadList = new BracketLoadList3D();
		/// <summary>
		/// Holds the dashed axis lines in the order X, Y, Z.
		/// </summary>
		private List<Line> _axesLines = new List<Line>();
		/// <summary>
		/// Slab height from Slab3D; every z coordinate in this class is measured from it.
		/// </summary>
		private double _componentThickness;

		//Cylinder arrow properties
		private double _cylRadius = 5; //mm
		/// <summary>
		/// Shaft plus cone is 130 mm. The load builders use this total to flip negative force
		/// arrows and to reach past them with axis lines.
		/// </summary>
		private double _cylLength = 100; //mm
		private double _coneRadius = 10; //mm
		private double _coneLength = 30; //mm
		/// <summary>
		/// Distance from a moment's centre point to its cone and to the axis of its closing arc.
		/// </summary>
		private double _radius = 35; //mm
		private System.Drawing.Font _labelfont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
		private System.Drawing.Color _labeltxtcolor = System.Drawing.Color.Black;

		/// <summary>
		/// Both display units are overwritten in the constructor from the measurement service; the
		/// initial values only hold until then.
		/// </summary>
		private MeasurementUnit<Pointload> _pointloadDisplayUnit = Pointload.kN;
		private MeasurementUnit<PointMoment> _pointmomentDisplayUnit = PointMoment.kNm;

		//DimensionLines
		private double _loadDistance = 10;
		/// <summary>
		/// Every dimension built by createBracketDimLines, in build order.
		/// </summary>
		private List<LinearDim> _dimensionLines = new List<LinearDim>();
		/// <summary>
		/// The rail distance dimension. setLayerName skips it, so it stays off the bracket's layer.
		/// </summary>
		private LinearDim _linearDimNotOfBracketLayer;

		#endregion Fields

		#region constructor
		/// <summary>
		/// xPos is measured from the rail start; the builders subtract half the rail length to
		/// place items relative to the rail centre. index names the layer and tags.
		/// </summary>
		public BracketTOS3D(double xPos, IPosition position, IBracket bracket, IBolt bolt, double channelLipHeight, 
			BoltElementProperties boltProps, int index, IServiceProvider serviceProvider,IRail rail)
		{
			m_serviceProvider = serviceProvider.ThrowIfNull( "serviceProvider" );
			IMeasurementService measurementService = m_serviceProvider.GetService<IMeasurementService>();

			_pointloadDisplayUnit = measurementService.MainPointloadUnit;
			_pointmomentDisplayUnit = measurementService.MainPointMomentUnit;
			_linearDisplayUnit = measurementService.MainLinearUnit;
			_channelLipHeight = channelLipHeight;
			_boltElementProps = boltProps;
			_bolt = bolt;
            _index = index;
            // Both lines read the same Options3D. options3D is passed on for the dimension colour,
            // and slabOptions goes to the slab height calculation.
            IOptions3D options3D = serviceProvider.GetService<IOptionService>().Options3D;
			var slabOptions = m_serviceProvider.GetService<IOptionService>().Options3D;
			// Must be set before any builder runs, because all z values start from it.
			_componentThickness = Slab3D.getSlabHeight(position, slabOptions,rail);

			// When the type matches none of the three, _bracket stays the empty Mesh from its
			// initializer, and the later steps still run against it.
			if (bracket.Type.Equals(EFixture.TOS_Bottom))
			{
				createBracketBottom(xPos, position, bracket);
			}
			else if (bracket.Type.Equals(EFixture.TOS_Top))
			{
				createBracketTop(xPos, position, bracket);
			}
			else if (bracket.Type.Equals(EFixture.TOS))
			{
				createBracketFlat(xPos, position, bracket);
			}
			// Must follow the shape step, because createBolt replaces _bracket with the bracket
			// minus each bolt hole.
			createBracketBolts(xPos, position, bracket);
            createBracketAxes(xPos, position, bracket);
            createBracketLoads(xPos, position, bracket);
            createBracketDimLines(xPos, position, bracket,options3D);
			// Runs last, so that it reaches every mesh, line and dimension created above.
			setLayerName();
        }
		#endregion constructor

		#region Properties
		/// <summary>
		/// Returns the current field. After holes are cut this is a different Mesh object from the
		/// one first built.
		/// </summary>
		public Mesh Bracket => _bracket;
        public List<Mesh> BoltList => _boltList;
		public BracketLoadList3D BracketLoadList => _bracketLoadList;
		public List<Line> AxesLines => _axesLines;
		public List<LinearDim> DimensionLines => _dimensionLines;
		#endregion Properties

		#region proteced methods
		/// <summary>
		/// Builds an L-shaped angle that hangs below the slab top. The profile lies in XY, is
		/// extruded by Width, then rotated and moved into place.
		/// </summary>
		protected void createBracketBottom(double xPos, IPosition position, IBracket bracket)
		{
			IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
			double x = 0;
			double y = 0;
			double z = 0;

			//1. Translation on z/y/x axis
			x = xPos - position.Rail.Length[_linearDrawUnit] / 2 + bracketGeometry.Width[_linearDrawUnit] / 2;
			// x adds half the width, where the top and flat variants subtract it; the rotation
			// chains differ too. z for slab 200, Height 60 and Thickness 5 gives 200 − 60 + 5 =
			// 145.
			z = _componentThickness - bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit];
			y = 0;//translation only x/z axis

			//2. create profile
			IList<Point2D> bracketProfilePoints = new List<Point2D>();
			// Holds Length, not Width: the profile's horizontal leg runs along Length, and Width
			// becomes the extrusion depth.
			var bracketWidth = bracketGeometry.Length[_linearDrawUnit];
			// The points trace the L: down the vertical leg to −Height, across by Length, up by
			// Thickness, back to x = Thickness, and up to the start. With Length 100, Height 60
			// and Thickness 5, the inner corner is at (5, −55).
			bracketProfilePoints.Add(new Point2D(0, 0));
			bracketProfilePoints.Add(new Point2D(0, -bracketGeometry.Height[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketWidth, -bracketGeometry.Height[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketWidth, -bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketGeometry.Thickness[_linearDrawUnit], -bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketGeometry.Thickness[_linearDrawUnit], 0));
			bracketProfilePoints.Add(new Point2D(0, 0));//closed profile

			//===> 2D extrusion
			Mesh tempBracketMesh = Mesh.CreatePlanar(Plane.XY, bracketProfilePoints, Mesh.natureType.Plain);
			tempBracketMesh.ExtrudePlanar(0, 0, bracketGeometry.Width[_linearDrawUnit]);


			//3. Transformation & Rotation
			Translation transPre = new Translation(0, 0, 0);
			// Combined with "y − bracketWidth" below, the y offset reduces to −FrontProtrusion −
			// c11. For Length 100, FrontProtrusion 20 and c11 50: transShift = 30, so y = −100 +
			// 30 = −70.
			var transShift = bracketGeometry.Length[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit];
			Translation trans = new Translation(x, y - bracketWidth + transShift, z);
			Rotation rot1 = new Rotation(MathHelper.HalfPI, Vector3D.AxisY);
			Rotation rot3 = new Rotation(-MathHelper.HalfPI, Vector3D.AxisZ);
			Rotation rot = new Rotation(Math.PI, Vector3D.AxisY);

			// A product of matrices with the translation leftmost, so the rotations turn the
			// extruded profile about the origin before the translation moves it into place.
			Transformation allTransform = transPre * trans * rot1 * rot3 * rot;

			// the center of rotation is the content box center by default
			tempBracketMesh.TransformBy(allTransform);
			// The material and colour method are copied onto the hole-cut mesh in createBolt;
			// setLayerName later sets the colour itself.
			tempBracketMesh.MaterialName = "steelBlue";
			tempBracketMesh.ColorMethod = colorMethodType.byEntity;
			// Sets a flag on the caller's position geometry, a side effect seen outside this
			// class. The flat variant does not set it.
			position.Geometry.EdgeC11 = true;

			this._bracket = tempBracketMesh;
		}
		/// <summary>
		/// Same L profile as the bottom variant, but placed above the slab top and with an extra
		/// half-turn about X in its rotation chain.
		/// </summary>
		protected void createBracketTop(double xPos, IPosition position, IBracket bracket)
		{
			IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
			double x = 0;
			double y = 0;
			double z = 0;

			//1. Translation on z/y/x axis
			x = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2;
			// The profile's origin sits Height above the slab top, e.g. 200 + 60 = 260.
			z = _componentThickness + bracketGeometry.Height[_linearDrawUnit];
			y = 0;//translation only x/z axis

			//2. create profile
			IList<Point2D> bracketProfilePoints = new List<Point2D>();
			var bracketWidth = bracketGeometry.Length[_linearDrawUnit];
			// Clamps the leg thickness to at least 1 mm, so a zero or tiny Thickness still gives a
			// closed profile with area. For example, 0.4 mm is drawn as 1 mm.
			var t = Math.Max(1, bracketGeometry.Thickness[_linearDrawUnit]);
			bracketProfilePoints.Add(new Point2D(0, 0));
			bracketProfilePoints.Add(new Point2D(0, -bracketGeometry.Height[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketWidth, -bracketGeometry.Height[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(bracketWidth, -bracketGeometry.Height[_linearDrawUnit] + t));
			bracketProfilePoints.Add(new Point2D(t, -bracketGeometry.Height[_linearDrawUnit] + t));
			bracketProfilePoints.Add(new Point2D(t, 0));

			//Closed profile. Cf. User manual
			bracketProfilePoints.Add(new Point2D(0, 0));

			//===> 2D extrution
			Mesh tempBracketMesh = Mesh.CreatePlanar(Plane.XY, bracketProfilePoints, Mesh.natureType.Plain);
			tempBracketMesh.ExtrudePlanar(0, 0, bracketGeometry.Width[_linearDrawUnit]);

			//3. Transformation & Rotation
			Translation transPre = new Translation(0, 0, 0);
			var transShift = bracketGeometry.Length[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit];
			Translation trans = new Translation(x, y - bracketWidth + transShift, z);
			Rotation rot1 = new Rotation(MathHelper.HalfPI, Vector3D.AxisY);
			Rotation rot3 = new Rotation(-MathHelper.HalfPI, Vector3D.AxisZ);
			Rotation rot4 = new Rotation(-Math.PI, Vector3D.AxisY);
			Rotation rot5 = new Rotation(Math.PI, Vector3D.AxisX);

			Transformation allTransform = transPre* trans * rot1 * rot3 * rot4 * rot5;

			// the center of rotation is the content box center by default
			tempBracketMesh.TransformBy(allTransform);
			tempBracketMesh.MaterialName = "steelBlue";
			tempBracketMesh.ColorMethod = colorMethodType.byEntity;
			position.Geometry.EdgeC11 = true;

			this._bracket = tempBracketMesh;
		}
		/// <summary>
		/// A flat plate: a Length × Thickness rectangle extruded by Width and laid on the slab top.
		/// It uses the same y shift as the other variants.
		/// </summary>
		protected void createBracketFlat(double xPos, IPosition position, IBracket bracket)
		{
			IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
			double x = 0;
			double y = 0;
			double z = 0;

			//1. Translation on z/y/x axis
			x = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2;
			// The plate's base sits on the slab top, with no height offset.
			z = _componentThickness;
			y = 0;//translation only x/z axis

			//2. create profile
			IList<Point2D> bracketProfilePoints = new List<Point2D>();
			var bracketWidth = bracketGeometry.Length[_linearDrawUnit];
			bracketProfilePoints.Add(new Point2D(0, 0));
            bracketProfilePoints.Add(new Point2D(bracketWidth, 0));
			bracketProfilePoints.Add(new Point2D(bracketWidth, bracketGeometry.Thickness[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(0, bracketGeometry.Thickness[_linearDrawUnit]));
			bracketProfilePoints.Add(new Point2D(0, 0));//closed profile

			//===> 2D extrusion
			Mesh tempBracketMesh = Mesh.CreatePlanar(Plane.XY, bracketProfilePoints, Mesh.natureType.Plain);
			tempBracketMesh.ExtrudePlanar(0, 0, bracketGeometry.Width[_linearDrawUnit]);


			//3. Transformation & Rotation
			Translation transPre = new Translation(0, 0, 0);
			var transShift = bracketGeometry.Length[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit];
			Translation trans = new Translation(x, y - bracketWidth + transShift, z);
			Rotation rot1 = new Rotation(MathHelper.HalfPI, Vector3D.AxisY);
			Rotation rot3 = new Rotation(-MathHelper.HalfPI, Vector3D.AxisZ);
			Rotation rot = new Rotation(-Math.PI, Vector3D.AxisY);
			Rotation rot5 = new Rotation(Math.PI, Vector3D.AxisX);

			Transformation allTransform = transPre *trans * rot1 * rot3 * rot * rot5;

			// the center of rotation is the content box center by default
			tempBracketMesh.TransformBy(allTransform);
			tempBracketMesh.MaterialName = "steelBlue";
			tempBracketMesh.ColorMethod = colorMethodType.byEntity;


			this._bracket = tempBracketMesh;
		}
		/// <summary>
		/// Centres the bolt row on xPos. For 3 bolts at 40 mm spacing and xPos 500, the start is
		/// 500 − 2·40/2 = 460, so the bolts sit at 460, 500 and 540. With zero bolts nothing is
		/// drawn; with one, the bolt sits at xPos.
		/// </summary>
		protected void createBracketBolts(double xPos, IPosition position, IBracket bracket)
		{
			// Leaves the bracket without holes and BoltList empty.
			if (_bolt == null || _bolt.Name.Contains("Dummy")) return;
			IBracketGeometryUpstand bracketGeometry = bracket.Geometry;



			var startPostion = xPos - ((bracketGeometry.NumberOfBolts - 1) * bracketGeometry.BoltSpacing[_linearDrawUnit] / 2);
			for (int i = 0; i < bracketGeometry.NumberOfBolts; i++)
			{
				createBolt(startPostion + i * bracketGeometry.BoltSpacing[_linearDrawUnit], position, false, _bolt, bracketGeometry);
			}
		}
		/// <summary>
		/// Adds a shaft mesh, an optional head mesh, and a hole in _bracket for one bolt. Holes
		/// accumulate, because each call cuts from the result of the previous one.
		/// </summary>
		protected void createBolt(double xPos, IPosition position, bool railPairRail, IBolt bolt, IBracketGeometryUpstand bracketGeometry)
		{
			double x = 0;
			double y = 0;
			double z = 0;
			var boltLengthPartBracket = bracketGeometry.Thickness[_linearDrawUnit] + 20; //20 mm window for edge preview. otherwize top of bolt to be shown

			//1. Translation on z/y/x axis
			x = xPos - position.Rail.Length[_linearDrawUnit] / 2;
			// The shaft runs upward from here for Thickness + 20 mm.
			z = _componentThickness - _channelLipHeight; //lowest point of channel
			// Off a rail pair the bolt sits on y = 0. With a rail pair it sits half the margin to
			// one side; createBracketBolts always passes false, which gives +margin/2.
			y = position.Geometry.RailPairUsed ? (railPairRail ? -position.Geometry.RailPairMargin[Linear.mm] / 2 : position.Geometry.RailPairMargin[Linear.mm] / 2) : 0;
			//create bolt shaft for boring
			Mesh boltGeometry = Mesh.CreateCylinder(bolt.Geometry.Diameter[_linearDrawUnit] / 2, boltLengthPartBracket, 50);
			Translation transBolt = new Translation(x, y, z);

			boltGeometry.TransformBy(transBolt);
			boltGeometry.MaterialName = "steelBlue";
			boltGeometry.ColorMethod = colorMethodType.byEntity;
			// Shaft is added before the head, so BoltList alternates shaft, head for each bolt
			// when heads are drawn.
			if (boltGeometry != null) BoltList.Add(boltGeometry);


			//create bolt head
			if (_boltElementProps != null)
			{
				// The head is 2 mm wider than the shaft, e.g. 14 mm for a 12 mm bolt.
				var hwidth = bolt.Geometry.Diameter[_linearDrawUnit] + 2;
				IList<Point2D> polylinePoints = new List<Point2D>();
				// Two opposite corners are pulled inward by tan(alpha)·hwidth, with alpha
				// converted from degrees. For y = 20, alpha = 10° and hwidth = 14, the pull is
				// about 2.47, so the first corner is at (−7, −7.53).
				polylinePoints.Add(new Point2D(-hwidth / 2, -_boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * hwidth));
				polylinePoints.Add(new Point2D(hwidth / 2, -_boltElementProps.BoltHeadProperties.y / 2));
				polylinePoints.Add(new Point2D(hwidth / 2, _boltElementProps.BoltHeadProperties.y / 2 - Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * hwidth));
				polylinePoints.Add(new Point2D(-hwidth / 2, _boltElementProps.BoltHeadProperties.y / 2));
				polylinePoints.Add(new Point2D(-hwidth / 2, -_boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * hwidth));

				// Bolt head
				Mesh tempheadBoltMesh = Mesh.CreatePlanar(Plane.XY, polylinePoints, Mesh.natureType.Plain);
				tempheadBoltMesh.ExtrudePlanar(0, 0, _boltElementProps.BoltHeadProperties.t);
				// The head's top face meets the lip level: slab − head thickness − lip height.
				z = _componentThickness - _boltElementProps.BoltHeadProperties.t - _channelLipHeight;
				transBolt = new Translation(x, y, z);
				tempheadBoltMesh.TransformBy(transBolt);
				tempheadBoltMesh.MaterialName = "steelBlue";
				tempheadBoltMesh.ColorMethod = colorMethodType.byEntity;
				if (tempheadBoltMesh != null) BoltList.Add(tempheadBoltMesh);
			}



			//subtrakt bolt space in bracket plane
			boltGeometry = Mesh.CreateCylinder((bolt.Geometry.Diameter[_linearDrawUnit] / 2) + 1, boltLengthPartBracket, 50);
			boltGeometry.TransformBy(transBolt);
			// Both meshes are converted to solids for the boolean step, and only the first
			// resulting solid is kept. The material and colour method are read before the swap and
			// put back on the new mesh. When the result is null, _bracket is left as it was.
			Solid[] sol = Solid.Difference(this._bracket.ConvertToSolid(), boltGeometry.ConvertToSolid());
			if (sol != null)
			{
				string l = _bracket.MaterialName;
				colorMethodType c = _bracket.ColorMethod;
				this._bracket = sol[0].ConvertToMesh(true);
				this._bracket.MaterialName = l;
				this._bracket.ColorMethod = c;
			}
		}
        /// <summary>
        /// Builds the three dashed axes through the load point, in X, Y, Z order.
        /// </summary>
        protected void createBracketAxes(double xPos, IPosition position, IBracket bracket)
        {
           //AxisX
           createBracketAxis_X(xPos,position,bracket);
           //AxisY
            createBracketAxis_Y(xPos, position, bracket);
            //AxisZ
            createBracketAxis_Z(xPos, position, bracket);
        }
        protected void createBracketAxis_X(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;

            //1. Translation on z/y/x axis
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 ;
            // Shared by the axes and most loads: y = −FrontProtrusion − c11 + Thickness/2, the
            // middle of the plate's thickness behind the front face.
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            // The X axis sits at the height of the Fx load, zFx above the slab top.
            z = _componentThickness + bracketGeometry.zFx[_linearDrawUnit];


			// Reaches from the bracket centre past the Fx arrow: Width/2 + 10 + 100 + 2·30. For
			// Width 80 this gives 210 mm.
			var lineX = new devDept.Eyeshot.Entities.Line(
				new Point3D(x, y, z),
				new Point3D(x + bracketGeometry.Width[_linearDrawUnit] / 2 + _loadDistance + _cylLength + _coneLength * 2, y, z));
			lineX.Color = System.Drawing.Color.Black;
			lineX.ColorMethod = colorMethodType.byEntity;
			lineX.LineTypeMethod = colorMethodType.byEntity;
			lineX.LineTypeName = "Dash";
			AxesLines.Add(lineX);

		}
        protected void createBracketAxis_Y(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;

            //1. Translation on z/y/x axis
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            z = _componentThickness + bracketGeometry.zFy[_linearDrawUnit];


			// Runs toward −Y past the Fy arrow, by Thickness/2 + 10 + 100 + 60.
			var lineY = new devDept.Eyeshot.Entities.Line(
				new Point3D(x, y, z),
				new Point3D(x, y - (bracketGeometry.Thickness[_linearDrawUnit] / 2 + _loadDistance + _cylLength + _coneLength * 2), z));
			lineY.Color = System.Drawing.Color.Black;
			lineY.ColorMethod = colorMethodType.byEntity;
			lineY.LineTypeMethod = colorMethodType.byEntity;
			lineY.LineTypeName = "Dash";
			AxesLines.Add(lineY);
		}
		protected void createBracketAxis_Z(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;
            double zmax = 0;

            //1. Translation on z/y/x axis
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2;
            // The switch sets the same base height as the Fz arrow for each bracket type; any
            // other type leaves z at 0.
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            switch (bracket.Type)
            {
	            case EFixture.TOS_Top:
			        z = _componentThickness + bracketGeometry.Height[_linearDrawUnit];
			        break;
		        case EFixture.TOS_Bottom:
			        z = _componentThickness - bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit];
			        break;
		        case EFixture.TOS:
			        z = _componentThickness + bracketGeometry.Thickness[_linearDrawUnit];
			        break;
            }

            // Extends 170 mm upward, or downward for the bottom type. The swap below keeps z as
            // the lower end.
            zmax = z + (_loadDistance + _cylLength + _coneLength * 2) *(bracket.Type == EFixture.TOS_Bottom ? -1 : 1);
			if (zmax < z)
			{
				double t = zmax;
				zmax = z;
				z = t;
			}

			// Widens the line to cover both load heights. Example, bottom type with slab 200,
			// Height 60, Thickness 5: z = 145, zmax = −25, swapped to −25..145; with zFx = 30,
			// zmax grows to 230.
			z = Math.Min(z, Math.Min(_componentThickness + bracketGeometry.zFx[_linearDrawUnit], _componentThickness + bracketGeometry.zFy[_linearDrawUnit]));
			zmax = Math.Max(zmax, Math.Max(_componentThickness + bracketGeometry.zFx[_linearDrawUnit], _componentThickness + bracketGeometry.zFy[_linearDrawUnit]));

			var lineZ = new devDept.Eyeshot.Entities.Line(
				new Point3D(x, y, z),
				new Point3D(x, y, zmax));
            lineZ.Color = System.Drawing.Color.Black;
            lineZ.ColorMethod = colorMethodType.byEntity;
            lineZ.LineTypeMethod = colorMethodType.byEntity;
            lineZ.LineTypeName = "Dash";
            AxesLines.Add(lineZ);
        }
        /// <summary>
        /// Assigns every entity of this bracket to layer "Bracket_{index}" except the rail distance
        /// dimension. It also overrides colours: steel blue for the bracket and bolts, aqua for the
        /// arrows. Labels are not touched.
        /// </summary>
        private void setLayerName()
        {
            Bracket.LayerName = $"Bracket_{_index}";
            Bracket.Color = Color.SteelBlue;
            foreach (Mesh m in BoltList)
            {
                m.LayerName = $"Bracket_{_index}";
                m.Color = Color.SteelBlue;
            }
            foreach (Mesh m in BracketLoadList.ArrowMeshList)
            {
                m.LayerName = $"Bracket_{_index}";
                m.Color = Color.Aqua;
            }
            foreach (Line l in AxesLines)
            {
                l.LayerName = $"Bracket_{_index}";
            }
            foreach(LinearDim l in DimensionLines)
            {
                if (l != _linearDimNotOfBracketLayer) l.LayerName = $"Bracket_{_index}";
            }
        }
        /// <summary>
        /// Builds the loads in this order. The moment builders read the Fx, Fy and Fz signs to sit
        /// on the matching force arrow, but they do not use those meshes.
        /// </summary>
        protected void createBracketLoads(double xPos, IPosition position, IBracket bracket)
        {
			createBracketLoads_Fx( xPos,  position,  bracket);
            createBracketLoads_Fy(xPos, position, bracket);
            createBracketLoads_Fz(xPos, position, bracket);
            createBracketLoads_Mx(xPos, position, bracket);
            createBracketLoads_My(xPos, position, bracket);
            createBracketLoads_Mz(xPos, position, bracket);

        }
        protected void createBracketLoads_Fx(double xPos, IPosition position , IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;

            // The Fx arrow starts 10 mm past the bracket's side face (half the width from the
            // centre).
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 + bracketGeometry.Width[_linearDrawUnit] / 2 + _loadDistance;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            z = _componentThickness + bracketGeometry.zFx[_linearDrawUnit];



            //1 create Mesh
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            // The code treats the arrow as lying along local +X from the origin, with its tip at
            // cylLength + coneLength. The rotations and label position below rely on this.
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;

            //2 Transformation
            Translation trans0 = new Translation(0, 0, _deltaToLoadPoint);
            Translation trans1 = new Translation(x, y, z);
            Rotation rot = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation trans2 = new Translation(-(_cylLength + _coneLength), 0, 0);

            Transformation allTransform;
            // For a negative value, the arrow is shifted back 130 mm and turned half a circle, so
            // it covers the same 130 mm span but points back toward the bracket. A value of zero
            // counts as positive.
            if (bracket.Load.Fx.ValueSI < 0)
            {
                allTransform = trans0 * trans1 * rot * trans2;
            }
            else
            {
                allTransform = trans0 * trans1;
            }


            MeshArrow.TransformBy(allTransform);
            MeshArrow.EntityData = "Fx";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(_cylLength + _coneLength, 0, 0);
            // The local tip point goes through the same transform, so the label lands on the
            // arrowhead for either sign.
            textPos.TransformBy(allTransform);
            // Text is the value in the display unit with at most two decimals plus the unit
            // symbol, e.g. 1.2345 kN gives "1.23 kN".
            PropLabel loadLabelx = new PropLabel(textPos, bracket.Load.Fx[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabelx.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
			// Tag "Fx-{index}-False", using the same pattern as the other labels and the dimension
			// EntityData strings.
			loadLabelx.NameProp = $"{ELoads.Fx}-{_index}-{false}";
			loadLabelx.Selectable = true;
			BracketLoadList.LabelList.Add(loadLabelx);




        }
        protected void createBracketLoads_Fy(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;

            // The Fy arrow starts 10 mm in front of the bracket's front face.
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 ;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] - _loadDistance;
            z = _componentThickness + bracketGeometry.zFy[_linearDrawUnit];



            //1 create Mesh
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;

            //2 Transformation
            Translation trans0 = new Translation(0, 0, _deltaToLoadPoint);
            Translation trans1 = new Translation(x, y, z);
            // A −90° turn about Z maps local +X to −Y, so a positive Fy points away from the
            // bracket toward −Y. A negative one is flipped as for Fx.
            Rotation rot = new Rotation(-MathHelper.HalfPI, Vector3D.AxisZ);
            Rotation rot1 = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation trans2 = new Translation(-(_cylLength + _coneLength), 0, 0);

            Transformation allTransform;
            if (bracket.Load.Fy.ValueSI < 0)
            {
                allTransform = trans0 * trans1 * rot * rot1 * trans2;
            }
            else
            {
                allTransform = trans0 * trans1 * rot;
            }

            MeshArrow.TransformBy(allTransform);
            MeshArrow.EntityData = "Fy";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(_cylLength + _coneLength, 0, 0);
            textPos.TransformBy(allTransform);
            PropLabel loadLabely = new PropLabel(textPos, bracket.Load.Fy[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabely.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
			loadLabely.NameProp = $"{ELoads.Fy}-{_index}-{false}";
			loadLabely.Selectable = true;
			BracketLoadList.LabelList.Add(loadLabely);

        }
        protected void createBracketLoads_Fz(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;


            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 ;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;

            // Sets the base height for each type. Top: 10 mm above the upper leg. Flat: 10 mm
            // above the plate. Bottom: the whole 130 mm arrow lies below the lower leg, e.g. 145 −
            // 130 − 10 = 5. Any other type leaves z at 0.
            switch(bracket.Type)
            {
                case EFixture.TOS_Top :
                    z = _componentThickness + bracketGeometry.Height[_linearDrawUnit] +_loadDistance;
                    break;

                case EFixture.TOS_Bottom:
					z = _componentThickness - bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] - _cylLength - _coneLength -_loadDistance;
					break;
                case EFixture.TOS:
					z = _componentThickness + bracketGeometry.Thickness[_linearDrawUnit] + _loadDistance;
					break;
            }



            //1 create Mesh
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;

            //2 Transformation
            Translation trans0 = new Translation(0, 0, _deltaToLoadPoint);
            Translation trans1 = new Translation(x, y, z);
            Rotation rot = new Rotation(-MathHelper.HalfPI, Vector3D.AxisZ);
            // rot1 is applied first and maps local +X to +Z; rot about Z then leaves the arrow
            // vertical. A positive Fz points up.
            Rotation rot1 = new Rotation(-MathHelper.HalfPI, Vector3D.AxisY);
            Rotation rot2 = new Rotation(Math.PI, Vector3D.AxisZ);
            Translation trans2 = new Translation(-(_cylLength + _coneLength), 0, 0);

            Transformation allTransform;
            // The negative case adds a half-turn and a 130 mm shift, so the arrow covers the same
            // span pointing down.
            if (bracket.Load.Fz.ValueSI < 0)
            {
                allTransform = trans0 * trans1 * rot * rot1 * rot2 * trans2;
            }
            else
            {
                allTransform = trans0 * trans1 * rot * rot1;
            }
            MeshArrow.TransformBy(allTransform);
            MeshArrow.EntityData = "Fz";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(_cylLength + _coneLength, 0, 0);
            textPos.TransformBy(allTransform);
            PropLabel loadLabelz = new PropLabel(textPos, bracket.Load.Fz[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabelz.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
			loadLabelz.NameProp = $"{ELoads.Fz}-{_index}-{false}";
			loadLabelz.Selectable = true;
			BracketLoadList.LabelList.Add(loadLabelz);
        }
        protected void createBracketLoads_Mx(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;


            // Mx sits on the Fx arrow's shaft, not at the bracket.
            x = xPos - position.Rail.Length[_linearDrawUnit] / 2  + bracketGeometry.Width[_linearDrawUnit] / 2 +_loadDistance;
			// Offset 75 when Fx ≥ 0, or 25 + 30 = 55 when Fx < 0. Either way the point is 25 mm
			// from the cone end, since the cone lies at 100–130 or 0–30.
			x = x+ (bracket.Load.Fx.ValueSI < 0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75);
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            z = _componentThickness + bracketGeometry.zFx[_linearDrawUnit];



            //1 create Mesh
            Point3D p1 = new Point3D(x, y, z);
            // A half-turn about the vertical through p1 when Mx ≥ 0, and no turn when negative. My
            // and Mz use the opposite sign choice.
            Rotation rpoint = new Rotation(bracket.Load.Mx.ValueSI < 0 ? 0.0 : Math.PI, Vector3D.AxisZ, p1);

            //half circular arrow
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;
            // Points the cone along −Y, then lifts it by the radius to the top of the arc.
            MeshArrow.Rotate(-MathHelper.HalfPI, Vector3D.AxisZ);
            Translation transl = new Translation(0, 0, _radius);
            MeshArrow.TransformBy(transl);
            transl = new Translation(x, y, z);
            MeshArrow.TransformBy(rpoint * transl);
            MeshArrow.EntityData = "Mx";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //arrow closing line
            Circle circle1 = new Circle(Plane.XY, _cylRadius);

            //create a converted Mesh
            Mesh mesh1 = (new devDept.Eyeshot.Entities.Region(new List<ICurve> { circle1 }, Plane.XY, false)).ConvertToMesh(.01, Mesh.natureType.Plain);
            // Sweeps a 5 mm circular section through 270° about an axis 35 mm away. The flip and
            // the translation by (x, y − radius, z) below bring that axis onto p1, so the arc
            // circles the load point.
            mesh1.RevolvePlanar(0, 3 * MathHelper.HalfPI, Vector3D.AxisX, new Point3D(0, -_radius, 0), 64, Mesh.natureType.PlainCurved);
            mesh1.EdgeStyle = Mesh.edgeStyleType.Sloped;
            mesh1.Rotate(-Math.PI, Vector3D.AxisX);
            // Because of the earlier flip, subtracting the radius here lands the sweep axis at y,
            // not at y − 2·radius.
            transl = new Translation(x, y - _radius, z);
            mesh1.TransformBy(rpoint * transl);
            mesh1.EntityData = "Mx";
            mesh1.ColorMethod = colorMethodType.byEntity;
            mesh1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh1);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(x, y - _coneLength, z + _radius);
            // The label sits near the cone at the top of the arc, then is turned with it by
            // rpoint.
            textPos.TransformBy(rpoint);
            PropLabel loadLabelmx = new PropLabel(textPos, bracket.Load.Mx[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabelmx.Alignment = ContentAlignment.BottomCenter;
            loadLabelmx.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            loadLabelmx.Selectable = true;
			loadLabelmx.NameProp = $"{ELoads.Mx}-{_index}-{false}";
			loadLabelmx.Selectable = true;
			BracketLoadList.LabelList.Add(loadLabelmx);
        }
        protected void createBracketLoads_My(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;

            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 ;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] - _loadDistance;
			// My sits on the Fy shaft: 10 mm in front of the face, then 75 or 55 mm further along,
			// by the same rule as Mx.
			y = y- (bracket.Load.Fy.ValueSI < 0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75);
			z = _componentThickness + bracketGeometry.zFy[_linearDrawUnit];



            //1 create Mesh
            Point3D p1 = new Point3D(x, y, z);
            // A half-turn about the vertical through p1 when My is negative, and none otherwise.
            Rotation rpoint = new Rotation(bracket.Load.My.ValueSI < 0 ? Math.PI : 0.0 , Vector3D.AxisZ, p1);

            //half circular arrow
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            // The cone is not pre-rotated, so it points along +X at radius height above p1.
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;
            Translation transl = new Translation(0, 0, _radius);
            MeshArrow.TransformBy(transl);
            transl = new Translation(x, y, z);
            MeshArrow.TransformBy(rpoint * transl);
            MeshArrow.EntityData = "My";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //arrow closing line
            Circle circle1 = new Circle(Plane.XY, _cylRadius);

            //create a converted Mesh
            Mesh mesh1 = (new devDept.Eyeshot.Entities.Region(new List<ICurve> { circle1 }, Plane.XY, false)).ConvertToMesh(.01, Mesh.natureType.Plain);
            mesh1.RevolvePlanar(0, 3 * MathHelper.HalfPI, Vector3D.AxisX, new Point3D(0, -_radius, 0), 64, Mesh.natureType.PlainCurved);
            mesh1.EdgeStyle = Mesh.edgeStyleType.Sloped;
            mesh1.Rotate(-MathHelper.HalfPI, Vector3D.AxisZ);
            mesh1.Rotate(Math.PI, Vector3D.AxisX);
            // After the two rotations, offsetting by +radius in x brings the sweep axis back
            // through p1, as the −radius offset does for Mx.
            transl = new Translation(x + _radius, y, z);
            mesh1.TransformBy(rpoint * transl);
            mesh1.EntityData = "My";
            mesh1.ColorMethod = colorMethodType.byEntity;
            mesh1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh1);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(x + _coneLength, y, z + _radius);
            // The label goes near the cone, above and beside p1, and turns with the symbol.
            textPos.TransformBy(rpoint);
            PropLabel loadLabelmy = new PropLabel(textPos, bracket.Load.My[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabelmy.Alignment = ContentAlignment.BottomCenter;
            loadLabelmy.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            loadLabelmy.Selectable = true;
			loadLabelmy.NameProp = $"{ELoads.My}-{_index}-{false}";
			loadLabelmy.Selectable = true;
			 BracketLoadList.LabelList.Add(loadLabelmy);
        }
        protected void createBracketLoads_Mz(double xPos, IPosition position, IBracket bracket)
        {
            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;
            double x = 0;
            double y = 0;
            double z = 0;


            x = xPos - position.Rail.Length[_linearDrawUnit] / 2 ;
            y = -bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] / 2;
            // Mz sits on the Fz shaft: the type's Fz base height plus 75 or 55 mm depending on the
            // Fz sign.
            switch (bracket.Type)
            {
                case EFixture.TOS_Top:
                    z = _componentThickness + bracketGeometry.Height[_linearDrawUnit] + _loadDistance;
                    z = z+ (bracket.Load.Fz.ValueSI < 0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75);
                    break;
                case EFixture.TOS_Bottom:
                    z = _componentThickness - bracketGeometry.Height[_linearDrawUnit] + bracketGeometry.Thickness[_linearDrawUnit] - _cylLength - _coneLength - _loadDistance;
					z = z + (bracket.Load.Fz.ValueSI < 0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75);
					break;
                case EFixture.TOS:
                    z = _componentThickness + bracketGeometry.Thickness[_linearDrawUnit] + _loadDistance;
                    z = z + (bracket.Load.Fz.ValueSI < 0 ? _cylLength * 0.25 + _coneLength : _cylLength * 0.75);
                    break;
            }
          


            //1 create Mesh
            Point3D p1 = new Point3D(x, y, z);
            // Unlike Mx and My, this half-turn for a negative Mz is about the Y axis through p1.
            Rotation rpoint = new Rotation(bracket.Load.Mz.ValueSI < 0 ? Math.PI : 0.0 , Vector3D.AxisY, p1);

            //half circular arrow
            Mesh MeshArrow = Mesh.CreateArrow(_cylRadius, 0.001, _coneRadius, _coneLength, 64, Mesh.natureType.PlainCurvedBothSides);
            MeshArrow.EdgeStyle = Mesh.edgeStyleType.Sloped;
            // Here the cone is moved along +Y, not up, so the arc lies in a horizontal plane
            // around the vertical Fz arrow.
            Translation transl = new Translation(0, _radius, 0);
            MeshArrow.TransformBy(transl);
            transl = new Translation(x, y, z);
            MeshArrow.TransformBy(rpoint * transl);
            MeshArrow.EntityData = "Mz";
            MeshArrow.ColorMethod = colorMethodType.byEntity;
            MeshArrow.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(MeshArrow);

            //arrow closing line
            Circle circle1 = new Circle(Plane.XY, _cylRadius);

            //create a converted Mesh
            Mesh mesh1 = (new devDept.Eyeshot.Entities.Region(new List<ICurve> { circle1 }, Plane.XY, false)).ConvertToMesh(.01, Mesh.natureType.Plain);
            mesh1.RevolvePlanar(0, 3 * MathHelper.HalfPI, Vector3D.AxisX, new Point3D(0, -_radius, 0), 64, Mesh.natureType.PlainCurved);
            mesh1.EdgeStyle = Mesh.edgeStyleType.Sloped;
            mesh1.Rotate(-MathHelper.HalfPI, Vector3D.AxisY);
            mesh1.Rotate(-Math.PI, Vector3D.AxisX);
            mesh1.Rotate(MathHelper.HalfPI, Vector3D.AxisZ);
            // After the three rotations, a +radius x offset centres the sweep on p1.
            transl = new Translation(x + _radius, y, z);
            mesh1.TransformBy(rpoint * transl);
            mesh1.EntityData = "Mz";
            mesh1.ColorMethod = colorMethodType.byEntity;
            mesh1.MaterialName = "aqua";
            BracketLoadList.ArrowMeshList.Add(mesh1);

            //label end of arrow
            //fill polylist for lable spline
            Point3D textPos = new Point3D(x + _coneLength, y + _radius, z);
            // The label sits by the cone at p1 + radius in Y and turns with the symbol.
            textPos.TransformBy(rpoint);
            PropLabel loadLabelmz = new PropLabel(textPos, bracket.Load.Mz[_pointmomentDisplayUnit].ToString("0.##") + " " + _pointmomentDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
            loadLabelmz.Alignment = ContentAlignment.BottomCenter;
            loadLabelmz.FillColor = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White);
            loadLabelmz.Selectable = true;
			loadLabelmz.NameProp = $"{ELoads.Mz}-{_index}-{false}";
			loadLabelmz.Selectable = true;
			 BracketLoadList.LabelList.Add(loadLabelmz);

        }

        /// <summary>
        /// Builds the labelled dimensions: bolt spacing, width, length, front protrusion,
        /// thickness, height (top and bottom styles only), rail distance, zFx and zFy. Positions
        /// are in mm, and the text uses the display unit. The bolt diameter is read here when a
        /// bolt is given.
        /// </summary>
        protected void createBracketDimLines(double xPos, IPosition position, IBracket bracket,IOptions3D options3D)
        {

            IBracketGeometryUpstand bracketGeometry = bracket.Geometry;

			// offset is passed to every LinearDim. capdim is the distance from the measured points
			// to the text position, and capdistance is a small gap before the first line.
			double offset = 25;
			double capdim = 100;
			double capdistance = 5;
			LinearDim currentDimension = null;

			// For a 12 mm bolt, y = 6 + 5 = 11; without a bolt, y = 5.
			double y = (this._bolt != null ? this._bolt.Geometry.Diameter[_linearDrawUnit] / 2 : 0) + capdistance; //placed on distance in front of protrusion + beam width /2
            double ydimensionpos = y + capdim;
            double z = _componentThickness + bracketGeometry.Thickness[_linearDrawUnit] + 5;//placed on beam upper level 
			// Same first-bolt position as createBracketBolts, but relative to the rail centre. The
			// loop draws NumberOfBolts − 1 spacing dimensions, none for 0 or 1 bolt, and it does
			// not check whether bolts were drawn.
			var xlinear =  xPos - position.Rail.Length[_linearDrawUnit] / 2 - ((bracketGeometry.NumberOfBolts - 1) * bracketGeometry.BoltSpacing[_linearDrawUnit] / 2);

			for (int i = 0; i < bracketGeometry.NumberOfBolts-1; i++)
			{
				double p1 = xlinear;
				double p2 = xlinear+ bracketGeometry.BoltSpacing[_linearDrawUnit];

				currentDimension = new LinearDim(Plane.XY, new Point3D(p1, y, z),new Point3D(p2, y, z),new Point3D((p1 + p2)/2,ydimensionpos,z), offset);
				currentDimension.EntityData = $"{EDimensionLines.Bracket_BoltSpacing}-{_index}-{false}";
                // The measured points come from draw-unit lengths and the text from the display
                // unit. A 40 mm spacing shown in cm reads "4".
                currentDimension.TextOverride = $"{bracketGeometry.BoltSpacing[_linearDisplayUnit]:0.##}";
				_dimensionLines.Add(currentDimension);
				xlinear = p2;
			}



			double x1 = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2;
            double x2 = x1 + bracketGeometry.Width[_linearDrawUnit];
            z = _componentThickness + bracketGeometry.Thickness[_linearDrawUnit] + 1;
            // x holds the Y coordinate of the bracket's back edge, Length − FrontProtrusion − c11.
            // The later dimensions reuse it.
            double x = bracketGeometry.Length[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit];

            y = x + capdistance;
            ydimensionpos = y + capdim;

            currentDimension = new LinearDim(Plane.XY, new Point3D(x1, y, z), new Point3D(x2, y, z), new Point3D((x1 + x2)/2, ydimensionpos, z), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_Width}-{_index}-{false}";
            currentDimension.TextOverride = $"{bracketGeometry.Width[_linearDisplayUnit]:0.##}";
            _dimensionLines.Add(currentDimension);

            Plane geometryBracketLength = Plane.XY;
            // A plane turned 90° about Z, so the dimension runs along Y. In this section y holds
            // an X coordinate, while z1 and y1 hold Y coordinates.
            geometryBracketLength.Rotate(MathHelper.HalfPI, Vector3D.AxisZ,Point3D.Origin);
            y = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2 - capdistance - capdim;
            ydimensionpos = y - capdim;
            double z1 = -bracketGeometry.Length[_linearDrawUnit] + x;
            double y1 = -bracketGeometry.Length[_linearDrawUnit] + bracketGeometry.Length[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - position.Geometry.c11[_linearDrawUnit];
            currentDimension = new LinearDim(geometryBracketLength, new Point3D(y, z1, z), new Point3D(y, y1, z), new Point3D(ydimensionpos, (z1 + y1)/2, z), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_Length}-{_index}-{false}";
            currentDimension.TextOverride = $"{bracketGeometry.Length[_linearDisplayUnit]:0.##}";
            _dimensionLines.Add(currentDimension);

            // Spans the protrusion in Y from −c11 − FrontProtrusion to −c11. For c11 50 and
            // FrontProtrusion 20 that is −70 to −50, or 20 mm.
            z1 = -position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit];
            y1 = -position.Geometry.c11[_linearDrawUnit];

            // Moves this dimension 100 mm further out than the length dimension, so the two do not
            // overlap.
            y = y + capdim;
            ydimensionpos = ydimensionpos + capdim;

            currentDimension = new LinearDim(geometryBracketLength, new Point3D(y, z1, z), new Point3D(y, y1, z), new Point3D(ydimensionpos, (z1 + y1) / 2, z), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_FrontProtrusion}-{_index}-{false}";
            currentDimension.TextOverride = $"{bracketGeometry.FrontProtrusion[_linearDisplayUnit]:0.##}";
            _dimensionLines.Add(currentDimension);

            y = xPos - position.Rail.Length[_linearDrawUnit] / 2 + bracketGeometry.Width[_linearDrawUnit] / 2 + capdistance;
            ydimensionpos = y + capdim;

            Plane geometryBracketWidthAndThicness = Plane.YZ;
            geometryBracketWidthAndThicness.Rotate(-MathHelper.HalfPI, Vector3D.AxisX, Point3D.Origin);
            geometryBracketWidthAndThicness.Rotate(MathHelper.HalfPI, Vector3D.AxisZ, Point3D.Origin);
			// mit diesem rotate wird die transformations ebene auf die y/z ebene gedreht. Dafür mussen die x/y und yz linien vertauscht werden.

			 z = _componentThickness;
            // Spans the plate thickness upward from the slab top, e.g. 200 to 205 for 5 mm. It is
            // placed 5 mm beyond the bracket's right side at the back edge.
            y1 = z + bracketGeometry.Thickness[_linearDrawUnit];

            currentDimension = new LinearDim(geometryBracketWidthAndThicness, new Point3D(y, x, z), new Point3D(y, x, y1), new Point3D(ydimensionpos, 0,(z + y1)/2), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_Thickness}-{_index}-{false}";
            currentDimension.TextOverride = $"{bracketGeometry.Thickness[_linearDisplayUnit]:0.##}";
            _dimensionLines.Add(currentDimension);

            // Height is dimensioned only for the two upstand types; the flat plate has none.
            if (bracket.Type == EFixture.TOS_Top|| bracket.Type == EFixture.TOS_Bottom)
            {
                Plane geometryBracketHeight = Plane.YZ;
                geometryBracketHeight.Rotate(-MathHelper.HalfPI, Vector3D.AxisX, Point3D.Origin);

                y = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2;
                ydimensionpos = - position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - capdim;

                // Top starts at the slab top and goes up by Height; bottom starts at slab +
                // Thickness and goes down. For slab 200, Thickness 5 and Height 60, the bottom
                // type gives 205 down to 145.
                z = _componentThickness + ((bracket.Type == EFixture.TOS_Top) ?  0 : bracketGeometry.Thickness[_linearDrawUnit]);
                y1 = z + bracketGeometry.Height[_linearDrawUnit] * ((bracket.Type == EFixture.TOS_Top) ?1:-1);

                currentDimension = new LinearDim(geometryBracketHeight, new Point3D(y, -position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit], z), new Point3D(y, -position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit], y1),new Point3D(y, ydimensionpos, (z + y1)/2), offset);
                currentDimension.EntityData = $"{EDimensionLines.Bracket_Height}-{_index}-{false}";
                currentDimension.TextOverride = $"{bracketGeometry.Height[_linearDisplayUnit]:0.##}";
                _dimensionLines.Add(currentDimension);
            }

            //supporting stright 
            x1 = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracket.Distance[_linearDrawUnit];
            // Spans bracket.Distance along X and ends at the bracket centre; the text shows
            // bracket.Distance.
            x2 = xPos - position.Rail.Length[_linearDrawUnit] / 2;
            z = _componentThickness + 1;
            // Placed beyond the width dimension: the back edge + 5 + 100 + 1.2·25 = back edge +
            // 135.
            y = x + capdistance + capdim +1.2 * offset;
            ydimensionpos = y + capdim;

            currentDimension = new LinearDim(Plane.XY, new Point3D(x1, y, z), new Point3D(x2, y, z), new Point3D((x1 + x2)/2,ydimensionpos,z), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_Distance}-{_index}-{false}";
            currentDimension.TextOverride = $"{bracket.Distance[_linearDisplayUnit]:0.##}";
            _dimensionLines.Add(currentDimension);
            // Remembered so that setLayerName can leave it off the bracket's layer.
            _linearDimNotOfBracketLayer = currentDimension;


            Plane geometryBracketzF = Plane.YZ;
            geometryBracketzF.Rotate(-MathHelper.HalfPI, Vector3D.AxisX, Point3D.Origin);

            y = xPos - position.Rail.Length[_linearDrawUnit] / 2 + bracketGeometry.Width[_linearDrawUnit] / 2;
            ydimensionpos = - position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit] - capdim;

            z = _componentThickness;
            // zFx is measured up from the slab top at the right side of the front face; a negative
            // zFx gives a span below the slab top.
            y1 = z + bracketGeometry.zFx[_linearDrawUnit];

	        currentDimension = new LinearDim(geometryBracketzF, new Point3D(y, -position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit], z), new Point3D(y, -position.Geometry.c11[_linearDrawUnit] - bracketGeometry.FrontProtrusion[_linearDrawUnit], y1), new Point3D(y, ydimensionpos, (z + y1)/2), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_zFx}-{_index}-{false}";
            // The text uses the absolute value, so zFx = −15 mm spans 200 to 185 and reads "15".
            // zFy does the same.
            currentDimension.TextOverride = $"{Math.Abs(bracketGeometry.zFx[_linearDisplayUnit]):0.##}";
            _dimensionLines.Add(currentDimension);

            Plane geometryBracketzFy = Plane.YZ;
            geometryBracketzFy.Rotate(-MathHelper.HalfPI, Vector3D.AxisX, Point3D.Origin);
            // A further turn about Z puts this dimension on the bracket's left side, 5 mm out.
            geometryBracketzFy.Rotate(-MathHelper.ThreeHalvesOfPI, Vector3D.AxisZ, Point3D.Origin);

            y = xPos - position.Rail.Length[_linearDrawUnit] / 2 - bracketGeometry.Width[_linearDrawUnit] / 2 - capdistance;
            ydimensionpos = y - capdim;

            z = _componentThickness;
            // The span runs from the slab top to the Fy load height, at the front face (−Length +
            // x = −FrontProtrusion − c11).
            y1 = z + bracketGeometry.zFy[_linearDrawUnit];

            currentDimension = new LinearDim(geometryBracketzFy, new Point3D(y,-bracketGeometry.Length[_linearDrawUnit] + x , z), new Point3D(y, -bracketGeometry.Length[_linearDrawUnit] + x, y1), new Point3D(ydimensionpos, 0, (z + y1)/2), offset);
            currentDimension.EntityData = $"{EDimensionLines.Bracket_zFy}-{_index}-{false}";
            currentDimension.TextOverride = $"{Math.Abs(bracketGeometry.zFy[_linearDisplayUnit]):0.##}";
             _dimensionLines.Add(currentDimension);


            //DimensionLine Properties
            _dimensionLines.ForEach(n =>
			{
				// Runs once, after every dimension has been added, so each one gets the option
				// colour, the rail distance dimension included.
				n.ColorMethod = colorMethodType.byEntity;//options property defined dimension color
				n.Color = options3D.DimensionlineColor1Option.Value.ToDrawingColor();//color selection in options 
            });
        }
        #endregion protected methods
    }
}
