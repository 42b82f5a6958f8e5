using FentaVan.Extensions;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using System;
using System.Collections.Generic;
using System.Drawing;
using static devDept.Geometry.Transformation;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Loads
{
	/// <summary>
	/// Par defaut les arrows des charges sont placées a leur position réelle
	/// </summary>
	public class DesignLoad3D
	{
		#region values
		private readonly IServiceProvider m_serviceProvider;
		private List<Mesh> _arrowMeshList = new List<Mesh>();
		private List<LeaderAndText> _labelList = new List<LeaderAndText>();
		private Mesh _bolt;
		private Mesh _boltHead;

		private double _cylRadius = 5.0;
		private double _cylLength = 100.0;
		private double _coneRadius = 10.0;
		private double _coneLength = 30.0;
		private double _deltaToLoadPoint = 3.0;
		private double _channelLipHeight;
		private double _componentThickness;

		private Font _labelfont = new Font("Arial", 12, FontStyle.Bold);
		private Color _labeltxtcolor = Color.Black;
		private BoltElementProperties _boltElementProps;
		MeasurementUnit<Linear> _linearDrawUnit = Linear.mm;
		MeasurementUnit<Pointload> _pointloadDisplayUnit = Pointload.kN;

		#endregion values

		/// <summary>
		///  cree les arrows 3D et les labels associés pour manipuler les valeurs Nd, Vd ou nxd
		/// </summary>
		/// <param name="load">le composant qui porte les valeurs</param>
		/// <param name="xPos">l'abscisse normalisée du composant</param>
		/// <param name="position">la position qui porte le composant</param>
		/// <param name="index">l'index courant du composant</param>
		/// <param name="railPairRail">pair rail exists</param>
		public DesignLoad3D(IDesignLoad load, double xPos, IPosition position, int index, bool railPairRail, IBolt bolt, double channelLipHeight, BoltElementProperties boltProps, 
			IServiceProvider serviceProvider, IRail rail)
		{
			m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
			
			var _measurenService = m_serviceProvider.GetService<IMeasurementService>();
			// Labels and the sign tests that choose each arrow's direction both read the load in
			// this display unit.
			this._pointloadDisplayUnit = _measurenService.MainPointloadUnit;
			this._channelLipHeight = channelLipHeight;
			this._boltElementProps = boltProps;

			// Recuperation de la hauteur du composant
			IOptionService optionService = m_serviceProvider.GetService<IOptionService>();
			// The component thickness must be set before any arrow or the bolt is built, because
			// every Z offset below starts from it.
			this._componentThickness = Slab3D.getSlabHeight(position, optionService.Options3D, rail) ;

			//  Nd  bidimensionnel
			this.createArrowNd(load.Nd, xPos, position, index, railPairRail);

			//  Vd
			this.createArrowVd(load.Vd, xPos, position, index, railPairRail);

			// Nxd
			// HBrack
			switch (position.Common.DesignCode)
			{
				// Only these design codes get the longitudinal Nxd arrow; for any other code the
				// lists hold just the Nd and Vd arrows and labels.
				case EDesignCode.DiBt:
				case EDesignCode.ETAD:
				case EDesignCode.EOTAAUS:
				case EDesignCode.EOTA:
					// Composant HBrack
					this.createArrowNxd(load.Nxd, xPos, position, index, railPairRail);
					break;
			}

			// Composant bolt
			this.createBolt(xPos, position, index, railPairRail, bolt, rail);


		}

		/// <summary>
		/// retourne la liste des arrows du slab
		/// </summary>
		/// <value>the list of arrows meshes</value>
		public List<Mesh> Arrows
		{
			get { return this._arrowMeshList; }
		}

		/// <summary>
		/// retourne la liste des labels du slab
		/// </summary>
		/// <value>the list of labels and texts</value>
		public List<LeaderAndText> Labels
		{
			get { return this._labelList; }
		}

		/// <summary>
		/// retourne le bolt mesh
		/// </summary>
		/// <value>bolt mesh</value>
		public Mesh Bolt
		{
			get { return this._bolt; }
		}

		/// <summary>
		/// retourne le bolt head mesh
		/// </summary>
		/// <value>bolt head mesh</value>
		public Mesh BoltHead
		{
			get { return this._boltHead; }
		}
		/// <summary>
		/// Creation du bolt
		/// </summary>
		/// <param name="xPos"></param>
		/// <param name="position"></param>
		/// <param name="index"></param>
		/// <param name="railPairRail"></param>
		/// <param name="bolt"></param>
		/// <param name="rail"></param>
		protected void createBolt(double xPos, IPosition position,int index, bool railPairRail,IBolt bolt, IRail rail)
		{
			// No bolt is made without a bolt or for a missing or "Dummy" rail, so Bolt and BoltHead
			// stay null and callers must allow for that.
			if (bolt == null || rail == null || rail.Name.Contains("Dummy"))
				return;

			double deltapX;

			// note les positions z ont charges est negatif (fixation canal vers le haut).
			//		xPos est au milieu du rail!!!
			double _dY = 0, _dZ = 0;
			double _length = 20.0; // arbitrary bolt length
			// xPos is measured from the rail start while the scene origin sits at the rail middle,
			// so half the rail length is subtracted; with a 1000 mm rail and xPos 200 this gives
			// -300.
			deltapX = xPos - position.Rail.Length[_linearDrawUnit] / 2;

			// position selon Z; le départ est le début de la lip du canal
			_dZ = this._componentThickness - _channelLipHeight;

			// position en Y en tenant compte de la valeur de railpair margin
			//			exemple deltap = 0; premier rail;
			//			--> 2 rails
			//			_dY =-3 pour le 1error rail, _dY =3 pour le 2 eme rail
			_dY = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[Linear.mm] / 2 : position.Geometry.RailPairMargin[Linear.mm] / 2 : 0;

			// Shaft
			var _bolt = Mesh.CreateCylinder(bolt.Geometry.Diameter[_linearDrawUnit] / 2.0, _length, 50);

			// amp et hcapot
			var translate2 = new devDept.Geometry.Translation(deltapX, _dY, _dZ);
			_bolt.TransformBy(translate2);

			_bolt.MaterialName = "steelBlue";	// silver; steelBlue
			_bolt.ColorMethod = colorMethodType.byLayer;
			this._bolt = _bolt;

			// Head
			if (this._boltElementProps != null)
			{

				// The head is 2 larger than the shaft diameter; a 10 diameter gives a 12 square.
				double sqaureSize = bolt.Geometry.Diameter[_linearDrawUnit] + 2;
				IList<Point2D> pline = new List<Point2D>();
				// Alpha is in degrees. Two opposite corners are pulled in by tan(alpha) times the
				// size, which tapers the profile; with alpha 0 it is a plain size by y rectangle.
				// The last point repeats the first to close the outline.
				pline.Add(new Point2D(-sqaureSize / 2, -this._boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(this._boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * sqaureSize));
				pline.Add(new Point2D(+sqaureSize / 2, -this._boltElementProps.BoltHeadProperties.y / 2));
				pline.Add(new Point2D(+sqaureSize / 2, this._boltElementProps.BoltHeadProperties.y / 2 - Math.Tan(this._boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * sqaureSize));
				pline.Add(new Point2D(-sqaureSize / 2, this._boltElementProps.BoltHeadProperties.y / 2));
				pline.Add(new Point2D(-sqaureSize / 2, -this._boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(this._boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * sqaureSize));
				Mesh _boltHead = Mesh.CreatePlanar(Plane.XY, pline, Mesh.natureType.Smooth);
				_boltHead.ExtrudePlanar(0, 0, this._boltElementProps.BoltHeadProperties.t);

				// face appuyée
				_dZ = this._componentThickness - this._boltElementProps.BoltHeadProperties.t - this._channelLipHeight ;


				translate2 = new devDept.Geometry.Translation(deltapX, _dY, _dZ);
				_boltHead.TransformBy(translate2);

				_boltHead.MaterialName = "steelBlue";   // silver; steelBlue
				_boltHead.ColorMethod = colorMethodType.byLayer;
				this._boltHead = _boltHead;

			}

		}

		/// <summary>
		/// cree l'arrow et le label associé du nd
		/// </summary>
		/// <param name="xPos">la position relative actualisée du slab</param>
		/// <param name="position">la position qui porte le slab</param>
		/// <param name="index">l'index courant du slab</param>
		/// <param name="railPairRail">pair rail exists</param>
		protected void createArrowNd(IMeasurementProperty<Pointload> ndValue,double xPos, IPosition position, int index, bool railPairRail)
		{
			try
			{
				// note les positions z ont charges est negatif (fixation canal vers le haut).
				//		xPos est au milieu du rail!!!
				double _dY = 0, _dZ = 0;
				double deltapX = xPos - position.Rail.Length[Linear.mm] / 2;

				// position selon Z
				_dZ = this._componentThickness + this._coneLength + this._cylLength + this._coneRadius / 2;

				// position en Y en tenant compte de la valeur de railpair margin
				//			exemple deltap = 0; premier rail;
				//			--> 2 rails
				//			_dY =-3 pour le 1error rail, _dY =3 pour le 2 eme rail
				_dY = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[Linear.mm] / 2 : position.Geometry.RailPairMargin[Linear.mm] / 2 : 0;

				// arrow mesh
				Mesh arrowMesh = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlasticSmooth);
				arrowMesh.EdgeStyle = Mesh.edgeStyleType.CreaseOnly;

				var translate = new devDept.Geometry.Translation(0, 0, _deltaToLoadPoint);

				var translate2 = new devDept.Geometry.Translation(deltapX, _dY, _dZ);

				// rotation 90° en Y

				var rotate = new devDept.Geometry.Rotation(Math.PI / 2.0, Vector3D.AxisY);
				var rotate2 = new Transformation();


				// Mise au point des rotations et Translations symetriques 
				var translate4 = new devDept.Geometry.Translation((_cylLength + _coneLength) / 2.0, 0, 0);
				var rotate4 = new devDept.Geometry.Rotation(Math.PI, Vector3D.AxisZ);
				var translate5 = new devDept.Geometry.Translation(-(_cylLength + _coneLength) / 2.0, 0, 0);
				// This flips the arrow 180° about Z around its midpoint at (cylLength +
				// coneLength) / 2 = 65, so it points the other way while covering the same span.
				rotate2 = translate4 * rotate4 * translate5;

				// The rightmost factor is applied first: the arrow is rotated onto the vertical,
				// then moved to the load point, then lifted by deltaToLoadPoint.
				Transformation theTransform = translate * translate2 * rotate;

				// Zero counts as non-negative, so a zero load is drawn in the same direction as a
				// positive one.
				if (ndValue[_pointloadDisplayUnit] >= 0)
				{
					theTransform *= rotate2;
				}

				arrowMesh.TransformBy(theTransform);
				arrowMesh.EntityData = "Nd";
				arrowMesh.ColorMethod = colorMethodType.byLayer;
				arrowMesh.MaterialName = "aqua";
				_arrowMeshList.Add(arrowMesh);
				// Label
				Point3D _point = new Point3D(_cylLength + _coneLength, 0, 0);
				((Point2D)_point).TransformBy(theTransform);

				PropLabel label = null;
				label = new PropLabel(_point,
						ndValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
				label.FillColor = Color.FromArgb(88, Color.White);
				// The name combines load type, component index and rail flag, which keeps the
				// labels of the two rails of a pair apart at the same index.
				label.NameProp = $"{ELoads.NEd}-{index}-{railPairRail}";
				label.Selectable = true;
				this._labelList.Add(label);
			}
			catch(Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// cree l'arrow et le label associé du Vd
		/// </summary>
		/// <param name="xPos">la position relative actualisée du slab</param>
		/// <param name="position">la position qui porte le slab</param>
		/// <param name="index">l'index courant du slab</param>
		/// <param name="railPairRail">pair rail exists</param>
		protected void createArrowVd(IMeasurementProperty<Pointload> vdValue,double xPos,IPosition position, int index, bool railPairRail)
		{
			try
			{
				// note les positions z ont charges est negatif (fixation canal vers le haut).
				//		xPos est au milieu du rail!!!
				double _dY = 0, _dZ = 0;
				double deltapX = xPos - position.Rail.Length[Linear.mm] / 2;

				// position selon Z
				_dZ = this._componentThickness + this._coneLength + this._cylLength + this._coneRadius / 2;

				// position en Y en tenant compte de la valeur de railpair margin
				//			exemple deltap = 0; premier rail;
				//			--> 2 rails
				//			_dY =-3 pour le 1error rail, _dY =3 pour le 2 eme rail
				_dY = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[Linear.mm] / 2 : position.Geometry.RailPairMargin[Linear.mm] / 2 : 0;

				// arrow mesh
				Mesh arrowMesh = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlasticSmooth);
				arrowMesh.EdgeStyle = Mesh.edgeStyleType.CreaseOnly;


				var translate = new devDept.Geometry.Translation(0, 0, _deltaToLoadPoint);
				var translate2 = new devDept.Geometry.Translation(deltapX, _dY, _dZ);

				// rotation sens de la fleche a 90° en Z
				var rotate = new devDept.Geometry.Rotation(-Math.PI / 2.0, Vector3D.AxisZ);
				var translate4 = new devDept.Geometry.Translation(0, 0, -(_cylLength + _coneLength));
				var translate5 = new devDept.Geometry.Translation(-(_cylLength + _coneLength + _deltaToLoadPoint), 0, 0);
				var rotate4 = new devDept.Geometry.Rotation(Math.PI, Vector3D.AxisZ);
				var translate6 = new devDept.Geometry.Translation(_cylLength + _coneLength, 0, 0);

				Transformation theTransform;
				// calculs separés
				if (vdValue[_pointloadDisplayUnit] < 0)
				{
					// As for Nd, the factors apply from right to left, so the local shifts come
					// first and the placement at the load point comes last.
					theTransform = translate * translate2 * rotate * rotate4 * translate4 * translate5 * translate6;
				}
				else
				{
					theTransform = translate * translate2 * rotate * translate4 * translate5;
				}

				arrowMesh.TransformBy(theTransform);

				arrowMesh.EntityData = "Vd";
				arrowMesh.ColorMethod = colorMethodType.byLayer;
				arrowMesh.MaterialName = "aqua";
				_arrowMeshList.Add(arrowMesh);

				// Label

				Point3D _point = new Point3D(0, 0, 0);
				((Point2D)_point).TransformBy(theTransform);

				PropLabel label = null;
				label = new PropLabel(_point,
						vdValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
				label.FillColor = Color.FromArgb(88, Color.White);
				// The same naming rule as Nd is used, so each label can be matched to its load,
				// component and rail.
				label.NameProp = $"{ELoads.VEd}-{index}-{railPairRail}";
				label.Selectable = true;
				this._labelList.Add(label);
			}
			catch(Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Cree l'arrow de l'effort normal associé au HBRACK
		/// </summary>
		/// <param name="nxdValue">la valeur de l'effort normal</param>
		/// <param name="xPos">la position relative actualisée du slab</param>
		/// <param name="position">la position qui porte le slab</param>
		/// <param name="index">l'index courant du slab</param>
		/// <param name="railPairRail">pair rail exists</param>
		protected void createArrowNxd(IMeasurementProperty<Pointload> nxdValue,double xPos, IPosition position, int index, bool railPairRail)
		{
			try
			{
				// note les positions z ont charges est negatif (fixation canal vers le haut).
				//		xPos est au milieu du rail!!!
				double _dY, _dZ;
				double deltapX = xPos - position.Rail.Length[Linear.mm] / 2;

				// position selon Z
				_dZ = this._componentThickness + _coneLength + _cylLength + _coneRadius / 2;

				// position en Y en tenant compte de la valeur de railpair margin
				//			exemple deltap = 0; premier rail;
				//			--> 2 rails
				//			_dY =-3 pour le 1error rail, _dY =3 pour le 2 eme rail
				_dY = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[Linear.mm] / 2 : position.Geometry.RailPairMargin[Linear.mm] / 2 : 0;

				// arrow mesh
				Mesh arrowMesh = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64, Mesh.natureType.PlasticSmooth);
				arrowMesh.EdgeStyle = Mesh.edgeStyleType.CreaseOnly;

				var translate = new devDept.Geometry.Translation(0, 0, _deltaToLoadPoint);
				var translate2 = new devDept.Geometry.Translation(deltapX, _dY, _dZ);

				// rotation sens de la fleche a 0° en Z && 180° en Y meme combat
				var rotate = new devDept.Geometry.Rotation(Math.PI, Vector3D.AxisY);
				// After the 180° turn about Y, this shift moves the arrow back by its full length
				// of 130 so that it spans the same region as before the turn.
				var translate4 = new devDept.Geometry.Translation(-(_cylLength + _coneLength), 0, _cylLength + _coneLength);

				// Mise au point des rotations et Translations symetriques 
				Transformation theTransform2 = new Transformation();

				var translate2a = new devDept.Geometry.Translation((_cylLength + _coneLength) / 2.0, 0, 0);
				var rotate2 = new devDept.Geometry.Rotation(Math.PI, Vector3D.AxisZ);
				var translate2b = new devDept.Geometry.Translation(-(_cylLength + _coneLength) / 2.0, 0, 0);
				// This is the same midpoint flip as for Nd; it is applied only when the value is
				// zero or positive.
				theTransform2 = translate2a * rotate2 * translate2b;

				// recup de la matrice de transformation
				Transformation theTransform = translate * translate2 * rotate * translate4;

				// Zero counts as non-negative here as well, so a zero Nxd is drawn flipped, like a
				// positive one.
				if (nxdValue[_pointloadDisplayUnit] >= 0.0)
				{
					theTransform *= theTransform2;
				}

				arrowMesh.TransformBy(theTransform);

				arrowMesh.EntityData = "Nxd";
				arrowMesh.ColorMethod = colorMethodType.byLayer;
				arrowMesh.MaterialName = "aqua";
				_arrowMeshList.Add(arrowMesh);
				// Label

				Point3D _point = new Point3D(_cylLength + _coneLength, 0, 0);
				((Point2D)_point).TransformBy(theTransform);

				PropLabel label = null;
				 label = new PropLabel(_point,
						nxdValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
				label.FillColor = Color.FromArgb(88, Color.White);
				label.NameProp = $"{ELoads.Nxd}-{index}-{railPairRail}";
				label.Selectable = true;
				this._labelList.Add(label);
			}
			catch (Exception)
			{
				throw;
			
			}
		}
	}
}
