/*
 * Builds the Eyeshot block references that draw a rail and its mounting flanges for a position.
 * Update places one rail, or two rails offset by half the pair margin to each side, then one
 * anchor block (and optionally a connection block) per rail anchor for each rail.
 * GetBaseTransformation derives each placement from slab height, rail height and rail length.
 * UpdateWithMatrix is an alternative layout using a 100-unit template, 200-unit anchor spacing and
 * a fixed depth of 15. Both rebuild References from scratch and put every reference on the "Rail"
 * layer.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using FentaVan.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic
{
    public class Rail3D
    {

        private readonly IServiceProvider m_serviceProvider;

        /// <summary>
        /// Replaced by a new list on every Update or UpdateWithMatrix call; rails come first, then
        /// flanges in anchor order.
        /// </summary>
        private List<BlockReference> _references;
        private BlockReference _railReference;
        /// <summary>
        /// Only assigned by Update when rail pairs are used; a later single-rail Update leaves the
        /// old value in place.
        /// </summary>
        private BlockReference _railReference2;
        private BlockReference _anchorReference;

        public Rail3D(IPosition position, IRail rail, IServiceProvider serviceProvider)
        {
            // Stored before Update runs, because Update and GetBaseTransformation resolve services
            // through it.
            m_serviceProvider = serviceProvider.ThrowIfNull("serviceProvider");
            // RailElementProperties is still null at this point, so this call returns without
            // building anything; set the property and call Update again to get references.
            Update(position, rail);
        }

        /// <summary>
        /// In the rail-pair case this is the rail shifted by minus half the pair margin.
        /// </summary>
        public BlockReference RailReference
        {
            get
            {
                return _railReference;
            }
        }

        public BlockReference AnchorReference
        {
            get
            {
                return _anchorReference;
            }
        }

        /// <summary>
        /// Returns the current list instance; because each update assigns a new list, a list
        /// fetched earlier is not refreshed.
        /// </summary>
        public List<BlockReference> References
        {
            get
            {
                return _references;
            }
        }

        /// <summary>
        /// Supplies the block names, TemplateLength and DeltaAnchor used by both update methods;
        /// while it is null, Update does nothing.
        /// </summary>
        public RailElementProperties RailElementProperties { get; set; }

        /// <summary>
        /// Update the internal reference members 
        /// based on a position and a rail
        /// This method need to be called every time 
        /// the rail spacing has been changed
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rail"></param>
        public void Update(IPosition position, IRail rail)
        {
            if (RailElementProperties == null) return;

            IMeasurementService measurementService = m_serviceProvider.GetService<IMeasurementService>();

            #region Rail
            // rail
            var hch = rail.Properties.Hch[Linear.mm];

            if (position.Geometry.RailPairUsed == false)
            {
                // create a reference from our template
                _railReference = new BlockReference(new Point3D(0.0, 0.0, 0.0), this.RailElementProperties.RailBlock);
                _railReference.TransformBy(GetBaseTransformation(position, rail, null, 0.0));

                _references = new List<BlockReference>();
                _references.Add(_railReference);

            }
            else
            {
                _railReference = new BlockReference(new Point3D(0.0, 0.0, 0.0), this.RailElementProperties.RailBlock);
                _railReference2 = new BlockReference(new Point3D(0.0, 0.0, 0.0), this.RailElementProperties.RailBlock);
                // With a pair margin of 300 mm, the first rail is offset by -150 and the second by
                // +150 along the first translation axis.
                _railReference.TransformBy(GetBaseTransformation(position, rail, null, -position.Geometry.RailPairMargin[Linear.mm] / 2));
                _railReference2.TransformBy(GetBaseTransformation(position, rail, null, (position.Geometry.RailPairMargin[Linear.mm] / 2)));

                _references = new List<BlockReference>();
                _references.Add(_railReference);
                _references.Add(_railReference2);
            }


            #endregion //Rail


            #region Mounting Flange

            //mounting flange
            int numberAnchors = rail.Anchors.Count();

            if (position.Geometry.RailPairUsed == false)
            {

                for (int i = 0; i < numberAnchors; i++)
                {

                    var anchorFlange = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorBlock);
                    anchorFlange.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], 0.0));
                    _references.Add(anchorFlange);
                    // A connection block name of "-" means no connection block is added for the
                    // anchor.
                    if (RailElementProperties.AnchorConnectionBlock != "-")
                    {
                        var anchorFlangeConnection = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorConnectionBlock);
                        anchorFlangeConnection.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], 0.0));
                        _references.Add(anchorFlangeConnection);
                    }
                }

            }

            else
            {

                //Mounting plate first rail

                for (int i = 0; i < numberAnchors; i++)
                {

                    var anchorFlange = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorBlock);
                    // The first flange loop uses +half margin, so it matches the second rail, not
                    // the first.
                    anchorFlange.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], (position.Geometry.RailPairMargin[Linear.mm] / 2)));
                    _references.Add(anchorFlange);
                    if (RailElementProperties.AnchorConnectionBlock != "-")
                    {
                        var anchorFlangeConnection = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorConnectionBlock);
                        anchorFlangeConnection.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], (position.Geometry.RailPairMargin[Linear.mm] / 2)));
                        _references.Add(anchorFlangeConnection);
                    }
                }

                //Mounting plate second rail

                for (int i = 0; i < numberAnchors; i++)
                {

                    var anchorFlange = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorBlock);
                    anchorFlange.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], -(position.Geometry.RailPairMargin[Linear.mm] / 2)));
                    _references.Add(anchorFlange);
                    if (RailElementProperties.AnchorConnectionBlock != "-")
                    {
                        var anchorFlangeConnection = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorConnectionBlock);
                        anchorFlangeConnection.TransformBy(GetBaseTransformation(position, rail, rail.Anchors[i], -(position.Geometry.RailPairMargin[Linear.mm] / 2)));
                        _references.Add(anchorFlangeConnection);
                    }
                }
            }



            // Applied after all rails and flanges are added, so every entry lands on the "Rail"
            // layer.
            this.References.ForEach(
              n =>
              {
                  n.LayerName = "Rail";
              });


            #endregion

        }

        /// <summary>
        /// A null anchor selects the rail placement, which is stretched to the rail length; an
        /// anchor selects a flange placement, which is unscaled and positioned by the anchor's x.
        /// </summary>
        private Transformation GetBaseTransformation(
            IPosition position,
            IRail rail,
            IAnchor anchor,
            double railPairMargin)
        {
            // move the reference to the position 
            // and rotate it to match the rail style
            var optionService = m_serviceProvider.GetService<IOptionService>();
            // Both heights are in mm; the block is raised by slabHeight minus hch.
            var slabHeight = Slab3D.getSlabHeight(position, optionService.Options3D, rail);
            var hch = rail.Properties.Hch[Linear.mm];

            Transformation translation = new Transformation();
            // Both rotations are quarter turns about the origin, applied after the translation.
            Rotation fixBlockYAxis = new Rotation(Math.PI / 2, Vector3D.AxisY, Point3D.Origin);
            Rotation fixBlockZAxis = new Rotation(Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);

            if (anchor == null)
            {


                // The template is stretched along Z to the rail length; for example, a 3000 mm
                // rail with a 1000-unit template gives a scale of 3.
                Scaling anchorScale = new Scaling(1, 1, position.Rail.Length[Linear.mm] / RailElementProperties.TemplateLength);
                Translation anchorPosition = new Translation(railPairMargin, slabHeight - hch, position.Rail.Length[Linear.mm] / 2);


                // Read right to left: scale first, then translate, then rotate about Z, then about
                // Y.
                translation = fixBlockYAxis * fixBlockZAxis * anchorPosition * anchorScale;


            }
            else
            {
                // For a 3000 mm rail, DeltaAnchor 50 and anchor.x 200, z is -1500 + 50 + 200 =
                // -1250.
                Translation anchorPosition = new Translation(railPairMargin,
                                                 slabHeight - hch,
                                                 -(position.Rail.Length[Linear.mm] / 2) + RailElementProperties.DeltaAnchor + anchor.x[Linear.mm]);

                translation = fixBlockYAxis * fixBlockZAxis * anchorPosition;


            }
            return translation;
        }



        /// <summary>
        /// Update the internal references
        /// based on a position
        /// this works only for 100 units each
        /// create our rail
        /// </summary>
        /// <param name="position"></param>
        public void UpdateWithMatrix(IPosition position)
        {

            // Builds a single rail regardless of RailPairUsed, and does not use TemplateLength or
            // the rail's anchors.
            _railReference = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.RailBlock);


            // The rail is placed at ComponentThickness minus this depth along Z.
            double depth = 15.0;

            #region set position
            Transformation translation;
            Transformation xAxisRotation;

            Rotation fixBlockYAxis = new Rotation(-Math.PI / 2, Vector3D.AxisY, Point3D.Origin);
            Rotation fixBlockXAxis = new Rotation(Math.PI / 2, Vector3D.AxisX, Point3D.Origin);

            // Kept separately so the flanges get the same rotation and shift without the X
            // stretch.
            xAxisRotation = fixBlockXAxis * fixBlockYAxis;
            translation = fixBlockXAxis * fixBlockYAxis;
            #endregion

            #region Set Scaling and repositioning

            // The template is treated as 100 units long; a 1000 mm rail gives a scale of 10.
            Scaling scaleX = new Scaling(position.Rail.Length[Linear.mm] / 100, 1, 1);
            translation = scaleX * translation;

            // Moves the rail so that it is centred on X.
            Translation xTranslation = new Translation(
                -position.Rail.Length[Linear.mm] / 2.0,
                0.0,
                position.Geometry.ComponentThickness[Linear.mm] - depth);

            translation = xTranslation * translation;
            // Flanges take this unscaled transform, so they keep their template size.
            xAxisRotation = (xTranslation) * (xAxisRotation);
            #endregion

            #region Rail
            // Only the rail is coloured by entity; the flanges keep the colours from their block.
            _railReference.Transformation = translation;
            _railReference.ColorMethod = colorMethodType.byEntity;
            _railReference.Color = Color.SteelBlue;

            _references = new List<BlockReference>();
            _references.Add(_railReference);
            #endregion

            #region Mounting Flange
            // A 1000 mm rail gives (950 / 200) = 4.75, which truncates to 4, plus 1 = 5 flanges;
            // any rail shorter than 250 mm gets one.
            int numberAnchors = (int)((position.Rail.Length[Linear.mm] - 50) / 200) + 1;

            for (int i = 0; i < numberAnchors; i++)
            {
                var anchorFlange = new BlockReference(new Point3D(0, 0, 0), this.RailElementProperties.AnchorBlock);
                anchorFlange.Transformation = xAxisRotation;
                // Each further flange is shifted 200 units along X from the first.
                anchorFlange.Translate(200 * i, 0, 0);

                this._references.Add(anchorFlange);
            }

            _references.ForEach(delegate(BlockReference n) { n.LayerName = "Rail"; });

            #endregion

        }
    }


}
