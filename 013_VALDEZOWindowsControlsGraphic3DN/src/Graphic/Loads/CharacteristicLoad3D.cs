/*
 * Builds the 3D display pieces for one characteristic load case at one fastening point: an arrow
 * mesh and a selectable value label for each load component, plus an optional bolt shaft and head.
 * The constructor does all the work in a fixed order. It first stores the display unit, lip
 * height, bolt properties and slab thickness in fields that every builder reads, then builds the
 * arrows, then the bolt. Each arrow builder places its arrow from the same anchor point and
 * appends one mesh and one label to the shared lists. Callers read the results afterwards through
 * the four properties.
 */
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
using System.Linq;
using System.Windows.Forms;
using Font = System.Drawing.Font;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Loads
{
    /// <summary>
    /// Every instance is fully built by its constructor; there is no other public way to add arrows
    /// or rebuild geometry.
    /// </summary>
    public class CharacteristicLoad3D
    {
        private readonly IServiceProvider m_serviceProvider;
        /// <summary>
        /// Filled only by the arrow builders, in construction order: Nkg, Vkg, Nkq, Vkq, then Nxkg
        /// and Nxkq when the design code allows. That gives 4 or 6 meshes, and the label list gets
        /// one label per mesh in the same order.
        /// </summary>
        private List<Mesh> _arrowMeshList = new List<Mesh>();
        private List<LeaderAndText> _labelList = new List<LeaderAndText>();

        /// <summary>
        /// Arrow dimensions in drawing units. The full arrow length is _cylLength + _coneLength =
        /// 130, and that length is reused below to stack a second arrow exactly one arrow-length
        /// beyond the first.
        /// </summary>
        private double _cylRadius = 5;
        private double _cylLength = 100;
        private double _coneRadius = 10;
        private double _coneLength = 30;
        /// <summary>
        /// Every arrow is lifted by this amount in z through the tl translation. The horizontal V
        /// arrows also use it to keep their tip 3 units short of the anchor.
        /// </summary>
        private double _deltaToLoadPoint = 3;
        /// <summary>
        /// Subtracted from the slab thickness to get the z of the bolt's base.
        /// </summary>
        private double _channelLipHeight;
        private Mesh _bolt;
        private Mesh _boltHead;
        private BoltElementProperties _boltElementProps;
        /// <summary>
        /// Shared by all labels; the text colour is black on the translucent white fill set per
        /// label.
        /// </summary>
        private Font _labelfont = new Font("Arial", 12, System.Drawing.FontStyle.Bold);
        private System.Drawing.Color _labeltxtcolor = System.Drawing.Color.Black;
        private double _componentThickness;
        private SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear> _linearDrawUnit = SellaVia.Measurement.Linear.mm;
        /// <summary>
        /// Only a default; the constructor replaces it with the measurement service's main
        /// point-load unit before any arrow reads it.
        /// </summary>
        private SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Pointload> _pointloadDisplayUnit = SellaVia.Measurement.Pointload.kN;

        /// <summary>
        /// xPos is measured from the rail start, so every builder subtracts half the rail length to
        /// centre on the rail. railPairRail picks the negative-y side when a rail pair is used.
        /// index only goes into the label names.
        /// </summary>
        public CharacteristicLoad3D(ICharacteristicLoad load, double xPos, IPosition position, int index, bool railPairRail, IBolt bolt, double channelLipHeight, BoltElementProperties boltProps, IServiceProvider serviceProvider, IRail rail)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
            var measurementService = m_serviceProvider.GetService<IMeasurementService>();
            // Must be set before the arrow builders run, because both the sign test that flips
            // each arrow and the label text read values in this unit.
            _pointloadDisplayUnit = measurementService.MainPointloadUnit;
            _channelLipHeight = channelLipHeight;
            _boltElementProps = boltProps;
            IOptionService optSrv = m_serviceProvider.GetService<IOptionService>();
            // Every arrow z and the bolt z start from this thickness, so it has to be known before
            // any create call below.
            _componentThickness = Slab3D.getSlabHeight(position, optSrv.Options3D, rail);

            // These four arrows are always built, whatever the design code.
            createArrowNkg(load.Nkg, xPos, position, index, railPairRail);
            createArrowVkg(load.Vkg, xPos, position, index, railPairRail);
            createArrowNkq(load.Nkq, xPos, position, index, railPairRail);
            createArrowVkq(load.Vkq, xPos, position, index, railPairRail);

            // Only these four design codes add the two Nxk arrows, so the lists hold 6 entries
            // instead of 4.
            if (position.Common.DesignCode.Equals(EDesignCode.DiBt) || 
                position.Common.DesignCode.Equals(EDesignCode.ETAD) ||
                position.Common.DesignCode.Equals(EDesignCode.EOTA) ||
                position.Common.DesignCode.Equals(EDesignCode.EOTAAUS))
            {
                createArrowNxkg(load.Nxkg, xPos, position, index, railPairRail);
                createArrowNxkq(load.Nxkq, xPos, position, index, railPairRail);
            }
            // Runs last. It reads _boltElementProps and _componentThickness, which were set above.
            createBolt(xPos, position, index, railPairRail, bolt, rail);
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by a caller show up in this object
        /// too.
        /// </summary>
        public List<Mesh> Arrows
        {
            get
            {
                return _arrowMeshList;
            }
        }
        public List<LeaderAndText> Labels
        {
            get
            {
                return _labelList;
            }
        }
        public Mesh Bolt
        {
            get
            {
                return _bolt;
            }
        }
        public Mesh BoltHead
        {
            get
            {
                return _boltHead;
            }
        }

        /// <summary>
        /// Builds the bolt shaft and, if bolt element properties were given, its head, both placed
        /// at the fastening point. Does nothing when there is no bolt, no rail or the rail name
        /// contains "Dummy", so Bolt and BoltHead then stay null.
        /// </summary>
        protected void createBolt(double xPos,IPosition position, int index, bool railPairRail, IBolt bolt, IRail rail)
        {
            // A rail whose name contains "Dummy" gets no bolt. This check dereferences rail.Name
            // only after the null test.
            if (bolt == null || rail == null || rail.Name.Contains("Dummy"))
                return;
            double x = 0;
            double y = 0;
            double z = 0;
            double height = 20;
            // Gehe davon aus die Leitplatte hat die Platzierung mittig.
            x = xPos- position.Rail.Length[_linearDrawUnit] / 2 ;

            // The base of the shaft sits at the slab thickness minus the lip height. For example,
            // thickness 200 and lip 10 put it at z = 190.
            z = _componentThickness - _channelLipHeight;
            // Bolzen
            Mesh bolz = Mesh.CreateCylinder(bolt.Geometry.Diameter[_linearDrawUnit]/2, height, 50);
            // Same y rule as the arrows: ±RailPairMargin/2 with a rail pair, otherwise 0, so the
            // bolt lines up under its load arrows.
            if (position.Geometry.RailPairUsed)
            {
                y = railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2;
            }
            else
            {
                y = 0;
            }
            Translation tl = new Translation(0, 0, _deltaToLoadPoint);
            // Only this translation is applied to the shaft. It is a 50-sided cylinder 20 high
            // with a radius of half the bolt diameter.
            Translation translateToInitial = new Translation(x, y, z);
            bolz.TransformBy(translateToInitial);
            bolz.MaterialName = "steelBlue";
            bolz.ColorMethod = colorMethodType.byEntity;
            _bolt = bolz;
            // Without element properties only the shaft is built, and BoltHead stays null.
            if (_boltElementProps != null)
            {
                // Bolzenkopf
                double wp = bolt.Geometry.Diameter[_linearDrawUnit] + 2;
                // Outline of the head in the XY plane: width wp = diameter + 2 in x and height y
                // in y. The bottom-left and top-right corners are pulled inward by tan(alpha)·wp.
                // For example, diameter 10 gives wp = 12, and with alpha = 0 it is a plain 12 × y
                // rectangle.
                IList<Point2D> vp = new List<Point2D>();
                vp.Add(new Point2D(-wp / 2, -_boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * wp));
                vp.Add(new Point2D(wp / 2, -_boltElementProps.BoltHeadProperties.y / 2));
                vp.Add(new Point2D(wp / 2, _boltElementProps.BoltHeadProperties.y / 2 - Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * wp));
                vp.Add(new Point2D(-wp / 2, _boltElementProps.BoltHeadProperties.y / 2));
                // Repeats the first point so the outline closes back on its start.
                vp.Add(new Point2D(-wp / 2, -_boltElementProps.BoltHeadProperties.y / 2 + Math.Tan(_boltElementProps.BoltHeadProperties.alpha * Math.PI / 180) * wp));
                Mesh bh = Mesh.CreatePlanar(Plane.XY, vp,Mesh.natureType.Plain);
                // Extrudes by the head thickness t along +z.
                bh.ExtrudePlanar(0, 0, _boltElementProps.BoltHeadProperties.t);
                // Dropping the head by t makes its top face meet the base of the shaft. For
                // example, thickness 200, lip 10 and t 8 give a head from z = 182 to 190.
                z = _componentThickness - _boltElementProps.BoltHeadProperties.t - _channelLipHeight;
                translateToInitial = new Translation(x, y, z);
                bh.TransformBy(translateToInitial);
                bh.MaterialName = "steelBlue";
                bh.ColorMethod = colorMethodType.byEntity;
                _boltHead = bh;
            }
        }

        /// <summary>
        /// Draws the vertical Nkg arrow above the anchor point, pointing down for negative values
        /// and up for zero or positive ones, and labels its arrowhead with the value.
        /// </summary>
        protected void createArrowNkg(IMeasurementProperty<Pointload> nkgValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                // x is the anchor centred on the rail. The same x, y formula is repeated in every
                // arrow builder so all arrows share the anchor.
                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                double y = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0;           
                // With the defaults, z = thickness + 130 + 5, one arrow length plus half the cone
                // radius above the slab. After the vertical turn and the 3-unit lift, the downward
                // arrow's far end sits near thickness + 8.
                double z = _componentThickness + _coneLength + _cylLength + _coneRadius/2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                // A quarter turn about Y turns the arrow's local +x length into −z, so the
                // unflipped arrow runs down from z toward the slab.
                Rotation rotToVertical = new Rotation(Math.PI / 2, Vector3D.AxisY);

                var sw = new Transformation();
                var translateToMiddle = new Translation((_cylLength + _coneLength) / 2, 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation(-((_cylLength + _coneLength) / 2), 0, 0);
                // This transform is applied first. It shifts local x by −65, turns 180° about Z
                // and shifts back, mapping local x to 130 − x. The arrow keeps its span but points
                // the other way.
                sw = translateToMiddle * rr * translateBackToPoint;

                // Transforms apply right to left: the optional flip first, then the vertical turn,
                // then the move to the anchor, then the 3-unit lift.
                var transform = tl * translateToInitial * rotToVertical;
                // Zero counts as non-negative, so a zero load is drawn flipped, the same as a
                // positive one.
                if (nkgValue[_pointloadDisplayUnit] >= 0)
                    transform *= sw;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Nkg";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "aqua";
                _arrowMeshList.Add(arrowNkx);

                // Local x = 130 is the arrowhead unflipped. After the flip it maps to 0, which is
                // the new head, so the label always sits at the arrowhead.
                Point3D pt = new Point3D(_cylLength + _coneLength, 0, 0);
                pt.TransformBy(transform);
                // "0.##" keeps at most two decimals with no trailing zeros. For example, 3 prints
                // "3 kN" and 12.5 prints "12.5 kN", with the unit symbol from
                // _pointloadDisplayUnit.
                PropLabel PLabel = new PropLabel(pt, nkgValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                // Alpha 88 of 255 gives a mostly transparent white box behind the text.
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. NEkg - 2 - true
                PLabel.NameProp = $"{ELoads.NEkg}-{index}-{railPairRail}";
                // The bool part of NameProp is formatted by interpolation, which prints "True" or
                // "False".
                PLabel.Selectable = true;
                _labelList.Add(PLabel);
              
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so any failure while building aborts the
                // constructor with its original stack trace.
                throw;
            }
        }

        protected void createArrowNkq(IMeasurementProperty<Pointload> nkqValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                // Same layout as Nkg, but the base z is one more arrow length higher (thickness +
                // 265 with the defaults), so this arrow stacks directly above the Nkg arrow.
                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                double y = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0;
                // Arrow soll unterhalb des Bauteiles liegen. nicht geschnitten.
                double z = _componentThickness + (_coneLength + _cylLength) * 2 + _coneRadius / 2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                Rotation rotToVertical = new Rotation(Math.PI / 2, Vector3D.AxisY);

                var sw = new Transformation();
                var translateToMiddle = new Translation((_cylLength + _coneLength) / 2, 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation(-((_cylLength + _coneLength) / 2), 0, 0);
                sw = translateToMiddle * rr * translateBackToPoint;

                var transform = tl * translateToInitial * rotToVertical;
                if (nkqValue[_pointloadDisplayUnit] >= 0)
                    transform *= sw;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Nkq";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "green";
                _arrowMeshList.Add(arrowNkx);

                Point3D pt = new Point3D(_cylLength + _coneLength, 0, 0);
                pt.TransformBy(transform);
                PropLabel PLabel = new PropLabel(pt, nkqValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. NEkq - 2 - true
                PLabel.NameProp = $"{ELoads.NEkq}-{index}-{railPairRail}";
                PLabel.Selectable = true;
                _labelList.Add(PLabel);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Draws the horizontal Vkg arrow along y at the anchor height and labels its tail with the
        /// value.
        /// </summary>
        protected void createArrowVkg(IMeasurementProperty<Pointload> vkgValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                double y = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0;
                // The base z is the same as Nkg, but translateDl lowers it again by 130, so with
                // the defaults the arrow lies at thickness + 5 + 3.
                double z = _componentThickness + _coneLength + _cylLength + _coneRadius / 2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                // A −90° turn about Z maps local (x, y) to (y, −x), so the arrow's length ends up
                // along world y.
                Rotation rotToVertical = new Rotation(-Math.PI / 2, Vector3D.AxisZ);

                var translateDl = new Translation(0, 0, -(_cylLength + _coneLength));
                var translateToMiddle = new Translation(-(_cylLength + _coneLength + _deltaToLoadPoint), 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation((_cylLength + _coneLength), 0, 0);

                Transformation transform;
                // For zero or positive values, local x 0..130 is shifted to −133..−3 and then
                // mapped to y 133..3, pointing at the anchor with its tip 3 short of it. For
                // negative values, translateBackToPoint and rr first turn this into y −3..127,
                // pointing away from the anchor.
                if (vkgValue[_pointloadDisplayUnit] < 0)
                    transform = tl * translateToInitial * rotToVertical * rr * translateDl * translateToMiddle * translateBackToPoint;
                else
                    transform = tl * translateToInitial * rotToVertical * translateDl * translateToMiddle;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Vkg";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "aqua";
                _arrowMeshList.Add(arrowNkx);

                // Local x = 0 is the tail. It lands at y = 133 for non-negative values and y = −3
                // for negative ones, so the label marks the tail.
                Point3D pt = new Point3D(0, 0, 0);
                pt.TransformBy(transform);
                PropLabel PLabel = new PropLabel(pt, vkgValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. VEkg - 2 - true
                PLabel.NameProp = $"{ELoads.VEkg}-{index}-{railPairRail}";
                PLabel.Selectable = true;
                _labelList.Add(PLabel);

            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void createArrowVkq(IMeasurementProperty<Pointload> vkqValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                // Adding one arrow length (130) to y puts this arrow one length further out along
                // y than Vkg, so the two do not overlap.
                double y = (position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0) + _coneLength + _cylLength;
                double z = _componentThickness+ _coneLength + _cylLength + _coneRadius / 2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                Rotation rotToVertical = new Rotation(-Math.PI / 2, Vector3D.AxisZ);

                var translateDl = new Translation(0, 0, -(_cylLength + _coneLength));
                var translateToMiddle = new Translation(-(_cylLength + _coneLength + _deltaToLoadPoint), 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation((_cylLength + _coneLength), 0, 0);

                Transformation transform;
                if (vkqValue[_pointloadDisplayUnit] < 0)
                    transform = tl * translateToInitial * rotToVertical * rr * translateDl * translateToMiddle * translateBackToPoint;
                else
                    transform = tl * translateToInitial * rotToVertical * translateDl * translateToMiddle ;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Vkq";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "green";
                _arrowMeshList.Add(arrowNkx);

                Point3D pt = new Point3D(0, 0, 0);
                pt.TransformBy(transform);
                PropLabel PLabel = new PropLabel(pt, vkqValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. VEkq - 2 - true
                PLabel.NameProp = $"{ELoads.VEkq}-{index}-{railPairRail}";
                PLabel.Selectable = true;
                _labelList.Add(PLabel);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Draws the horizontal Nxkg arrow along x at the anchor height and labels its arrowhead
        /// with the value.
        /// </summary>
        protected void createArrowNxkg(IMeasurementProperty<Pointload> nxkgValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                double y = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0;
                double z = _componentThickness + _coneLength + _cylLength + _coneRadius / 2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                // Half a turn about Y maps (x, y, z) to (−x, y, −z), reversing both the length
                // direction and the z offset.
                Rotation rotToVertical = new Rotation(Math.PI, Vector3D.AxisY);

                // Shifting by −130 in x and +130 in z means that, after the half turn, the arrow
                // spans x 0..130 from the anchor and drops to thickness + 5 + 3 with the defaults.
                var translateDl = new Translation(-(_cylLength + _coneLength), 0, _cylLength + _coneLength);
                var sw = new Transformation();
                var translateToMiddle = new Translation((_cylLength + _coneLength) / 2, 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation(-((_cylLength + _coneLength) / 2), 0, 0);
                sw= translateToMiddle * rr * translateBackToPoint;

                var transform = tl * translateToInitial * rotToVertical * translateDl;
                // Negative values keep the head at the anchor and point toward −x. Zero or
                // positive values are flipped first, which moves the head to x + 130 and points it
                // away.
                if (nxkgValue[_pointloadDisplayUnit] >= 0)
                    transform *= sw;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Nxkg";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "aqua";
                _arrowMeshList.Add(arrowNkx);

                // The same head point as in the vertical arrows: it maps to the arrowhead in both
                // branches.
                Point3D pt = new Point3D(_cylLength + _coneLength, 0, 0);
                pt.TransformBy(transform);
                PropLabel PLabel = new PropLabel(pt, nxkgValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. Nxkg - 2 - true
                PLabel.NameProp = $"{ELoads.Nxkg}-{index}-{railPairRail}";
                PLabel.Selectable = true;
                _labelList.Add(PLabel);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors Nxkg, but its x span is pushed one arrow length further along +x.
        /// </summary>
        protected void createArrowNxkq(IMeasurementProperty<Pointload> nxkqValue, double xPos, IPosition position, int index, bool railPairRail)
        {
            try
            {

                double x = xPos - position.Rail.Length[SellaVia.Measurement.Linear.mm] / 2;
                double y = position.Geometry.RailPairUsed ? railPairRail ? -position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : position.Geometry.RailPairMargin[SellaVia.Measurement.Linear.mm] / 2 : 0;
                double z = _componentThickness + _coneLength + _cylLength + _coneRadius / 2;

                Mesh arrowNkx = Mesh.CreateArrow(_cylRadius, _cylLength, _coneRadius, _coneLength, 64);
                arrowNkx.EdgeStyle = Mesh.edgeStyleType.None;

                Translation tl = new Translation(0, 0, _deltaToLoadPoint);
                Translation translateToInitial = new Translation(x, y, z);
                Rotation rotToVertical = new Rotation(Math.PI, Vector3D.AxisY);

                // The doubled x shift (−260) places this arrow at x 130..260 from the anchor after
                // the half turn, beyond the Nxkg arrow.
                var translateDl = new Translation(-(_cylLength + _coneLength)*2, 0, _cylLength + _coneLength);
                var sw = new Transformation();
                var translateToMiddle = new Translation((_cylLength + _coneLength) / 2, 00, 0);
                var rr = new Rotation(Math.PI, Vector3D.AxisZ);
                var translateBackToPoint = new Translation(-((_cylLength + _coneLength) / 2), 0, 0);
                sw = translateToMiddle * rr * translateBackToPoint;

                var transform = tl * translateToInitial * rotToVertical * translateDl;
                if (nxkqValue[_pointloadDisplayUnit] >= 0)
                    transform *= sw;

                arrowNkx.TransformBy(transform);
                arrowNkx.EntityData = "Nxkg";
                arrowNkx.ColorMethod = colorMethodType.byEntity;
                arrowNkx.MaterialName = "green";
                _arrowMeshList.Add(arrowNkx);

                Point3D pt = new Point3D(_cylLength + _coneLength, 0, 0);
                // Like the other labels, it goes to the arrowhead, formatted in the display unit.
                pt.TransformBy(transform);
                PropLabel PLabel = new PropLabel(pt, nxkqValue[_pointloadDisplayUnit].ToString("0.##") + " " + _pointloadDisplayUnit.Symbol, _labelfont, _labeltxtcolor, new Vector2D(10, 20));
                PLabel.FillColor = Color.FromArgb(88, Color.White);
                // Zusatzinfo
                // index ist der platzierte Lastfall
                // true ist die linke Leitplatte, false die Rechte
                //   z.B. Nxkq - 2 - true
                PLabel.NameProp = $"{ELoads.Nxkq}-{index}-{railPairRail}";
                PLabel.Selectable = true;
                _labelList.Add(PLabel);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
