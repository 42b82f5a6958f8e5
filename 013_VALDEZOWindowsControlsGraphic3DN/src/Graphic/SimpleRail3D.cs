/*
 * Builds Eyeshot meshes for a rail and its anchors set into a slab. Update empties the shared mesh
 * list, extrudes the rail section along the rail length and places it at the depth returned by
 * getSlabHeight. CreateAnchors then adds up to two meshes per anchor, chosen by geometry type, at
 * that same depth. Every mesh is shifted by half the rail length so the rail is centred on X, and
 * anchor x positions count from the rail's start.
 */
using FentaVan.Extensions;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic
{
    public class SimpleRail3D
    {
        private readonly IServiceProvider m_serviceProvider;

        public SimpleRail3D(IPosition position, IRail rail, IServiceProvider serviceProvider)
        {
            // Must be assigned before Update runs, because the constructor calls Update and Update
            // resolves IOptionService from this provider.
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
            Update(position, rail);
        }

        private List<Mesh> _railMeshList = new List<Mesh>();
        /// <summary>
        /// Returns the list itself rather than a copy, so a caller holding it sees it emptied and
        /// refilled on each Update.
        /// </summary>
        public List<Mesh> RailMesh => _railMeshList;

        public double ChannelLipHeight { get; private set; }

        public void Update(IPosition position, IRail rail)
        {
            var serviceOption = m_serviceProvider.GetService<IOptionService>();

            // Clearing first keeps repeated Update calls from piling up meshes from earlier rails.
            _railMeshList.Clear();

            var linearPath = Factories.RailSectionLinearPathFactory.CreateLinearPath(rail);
            // With no section path the list stays empty, no anchors are drawn and ChannelLipHeight
            // keeps its value from any earlier call.
            if (linearPath == null)
                return;

            ChannelLipHeight = Factories.RailSectionLinearPathFactory.GetChannelLipHeight(rail);

            //Profil Extüdeloyoruz
            Region railRegion = new Region(new ICurve[] { linearPath }, Plane.XY, false);
            // The XY section is extruded along Z by the rail length in millimetres.
            Mesh railmesh = (Mesh)railRegion.ExtrudeAsMesh(rail.Properties.Length[Linear.mm], 1, Mesh.natureType.Smooth);
            railmesh.MaterialName = "steelBlue";
            railmesh.ColorMethod = colorMethodType.byLayer;

            // Computed once and passed to CreateAnchors, so the rail and every anchor share one
            // reference depth.
            var slabDeltaZ = getSlabHeight(position, serviceOption.Options3D, rail);

            Translation t = new Translation(-rail.Properties.Length[Linear.mm] / 2, 0, slabDeltaZ - rail.Properties.Hch[Linear.mm]);
            Rotation r1 = new Rotation(Math.PI / 2.0, Vector3D.AxisY);
            Rotation r2 = new Rotation(Math.PI / 2.0, Vector3D.AxisX);
            // Applied right to left: r1, then r2, then t. The two rotations lay the Z extrusion
            // along X, and t then centres it, so a 1000 mm rail runs from -500 to 500, lowered to
            // slabDeltaZ minus Hch.
            Transformation c1 = t * r2 * r1;

            railmesh.TransformBy(c1);
            _railMeshList.Add(railmesh);


            CreateAnchors(position, rail, slabDeltaZ);

        }


        #region Private Methods

        private void CreateAnchors(IPosition position, IRail rail, double slabHeight)
        {
            foreach (var anchor in rail.Anchors)
            {
                if (anchor?.Properties?.Geometry != null)
                {
                    if (anchor.Properties.Geometry is IAnchorGeometryB6)
                    {
                        CreateAnchorB6(rail, slabHeight, anchor.x[Linear.mm], anchor.Properties.Geometry as IAnchorGeometryB6);
                    }
                    else if (anchor.Properties.Geometry is IAnchorGeometryI)
                    {
                        CreateAnchorI(rail, slabHeight, anchor.x[Linear.mm], anchor.Properties.Geometry as IAnchorGeometryI);
                    }
                    else if (anchor.Properties.Geometry is IAnchorGeometryR)
                    {
                        CreateAnchorR(position, rail, slabHeight, anchor.x[Linear.mm], anchor.Properties.Geometry as IAnchorGeometryR);
                    }
                }
            }

        }

        private void CreateAnchorB6(IRail rail, double slabHeight, double x, IAnchorGeometryB6 geo)
        {
            // The shaft fills the embedment below the channel; for example, hef 100 and Hch 25
            // give a 75 mm shaft.
            var shaftLength = (rail.Properties.hef[Linear.mm] - rail.Properties.Hch[Linear.mm]);

            //shaft
            Mesh cy = Mesh.CreateCylinder(geo.ShaftDiameter[Linear.mm] / 2.0, shaftLength, 20, Mesh.natureType.RichSmooth);
            //Translate it
            Transformation tr = new Translation(-rail.Properties.Length[Linear.mm] / 2 + x, 0, slabHeight - rail.Properties.Hch[Linear.mm] - shaftLength);
            // The cylinder grows upward from its base, so this offset ends the shaft exactly at
            // slabHeight minus Hch.
            cy.TransformBy(tr);
            cy.MaterialName = "steelBlue";
            cy.ColorMethod = colorMethodType.byLayer;
            _railMeshList.Add(cy);

            //Head
            Mesh cylinder = Mesh.CreateCylinder(geo.HeadWidth[Linear.mm] / 2.0, geo.HeadHeight[Linear.mm], 20, Mesh.natureType.RichSmooth);
            //Translate it
            tr = new Translation(-rail.Properties.Length[Linear.mm] / 2 + x, 0, slabHeight - rail.Properties.Hch[Linear.mm] - shaftLength - geo.HeadHeight[Linear.mm]);
            // The head is lowered by its own height as well, so it sits directly under the shaft's
            // lower end.
            cylinder.TransformBy(tr);
            cylinder.MaterialName = "steelBlue";
            cylinder.ColorMethod = colorMethodType.byLayer;
            _railMeshList.Add(cylinder);

        }

        private void CreateAnchorI(IRail rail, double slabHeight, double x, IAnchorGeometryI geo)
        {
            Mesh anchor = Factories.AnchorFactory.CreateIAnchor(rail);

            // A missing I-anchor mesh is skipped and adds nothing to the list.
            if (anchor == null)
                return;

            var high = Factories.AnchorFactory.GetIAnchor_Height(rail);
            var length = Factories.AnchorFactory.GetIAnchor_Length(rail);

            // The anchor's height is subtracted so that, after the rotation about X, it hangs
            // below the channel at the anchor's x position.
            Translation t = new Translation(-rail.Properties.Length[Linear.mm] / 2 + x, length / 2, slabHeight - rail.Properties.Hch[Linear.mm] - high);
            Rotation r1 = new Rotation(Math.PI / 2.0, Vector3D.AxisX);

            Transformation c1 = t * r1;

            anchor.TransformBy(c1);

            _railMeshList.Add(anchor);
        }

        private void CreateAnchorR(IPosition position, IRail rail, double slabHeight, double x, IAnchorGeometryR geo)
        {
            double anchorHeight = geo.AnchorHeight[Linear.mm];
            // Uses the same lightweight-concrete rule as getSlabHeight so the stud length matches the depth
            // chosen there.
            if (position.Material.ConcreteWeight == EConcreteWeight.Light)
                anchorHeight = geo.AnchorHeightLwc[Linear.mm];

            //shaft
            Mesh cy = Mesh.CreateCylinder(geo.ShaftDiameter[Linear.mm] / 2.0, anchorHeight, 20, Mesh.natureType.RichSmooth);
            //Translate it
            Transformation tr = new Translation(-rail.Properties.Length[Linear.mm] / 2 + x, 0, slabHeight - rail.Properties.Hch[Linear.mm] - anchorHeight);
            cy.TransformBy(tr);
            cy.MaterialName = "steelBlue";
            cy.ColorMethod = colorMethodType.byLayer;
            _railMeshList.Add(cy);

        }

        /// <summary>
        /// Starts from the standard edge option in millimetres and raises it to the first anchor's
        /// R height. For lightweight concrete it may also rise to the Lwc height. The result is
        /// then capped by component thickness. For example, an option of 50, heights 80 and 90 on
        /// light concrete, and a thickness of 85 give 50 → 80 → 90 → 85.
        /// </summary>
        public static double getSlabHeight(IPosition position, IOptions3D options3D, IRail rail)
        {
            double p1 = Linear.mm.FromBaseunit(options3D.StandardEdgeZOption.Value);

            // Only the first anchor is checked; with a null rail, no anchors or a non-R first
            // anchor, the option value alone is used.
            if (rail != null && rail.Anchors.Count > 0 && rail.Anchors[0]?.Properties?.Geometry != null && rail.Anchors[0].Properties.Geometry is IAnchorGeometryR)
            {
                p1 = Math.Max(p1, (rail.Anchors[0].Properties.Geometry as IAnchorGeometryR).AnchorHeight[Linear.mm]);
                // For lightweight concrete the Lwc height may raise the depth further; the
                // larger of the two heights wins.
                if (position.Material.ConcreteWeight == EConcreteWeight.Light)
                    p1 = Math.Max(p1, (rail.Anchors[0].Properties.Geometry as IAnchorGeometryR).AnchorHeightLwc[Linear.mm]);
            }

            // check if slab is too thin?
            return Math.Min(p1, position.Geometry.ComponentThickness[Linear.mm]);
        }


        #endregion Private Methods
    }

}
