/*
 * Builds a fake application service from one value table and asks Graphic2DFactory for the plan,
 * the section or both. The first test checks how the combined picture nests and stacks its parts.
 * The second checks which edge labels and load names appear for each design code and rail type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using VALDEZO.Graphic2D;
using Xunit;

namespace VALDEZO.Tests.Graphic
{
    /// <summary>
    /// The 2D part picture of a position through 059's own code (Graphic2DFactory, Graphic2DPlan,
    /// Graphic2DSection), as Graphic2DService.GetPartPicture hands it out. The service's own
    /// attaching reads ProgramProperties (WPF), so the application services are given directly:
    /// a 1000 mm rail (Bch 40, Hch 25) with two B6 anchors and a single characteristic load.
    /// </summary>
    public class Graphic2DPartPictureTests
    {
        /// <summary>
        /// Wraps a millimetre value in a MeasurementProperty, set through the unit indexer.
        /// </summary>
        private static MeasurementProperty<Linear> Mm(double value)
        {
            var property = new MeasurementProperty<Linear>("value");
            property[Linear.mm] = value;
            return property;
        }

        /// <summary>
        /// Fills the table with keys in Fake's path form; the position proxy can be created before
        /// its entries because the table is read only when a member is called.
        /// </summary>
        private static IApplicationService Application(EDesignCode designCode, ERailType railType)
        {
            var values = new Dictionary<string, object>();
            var position = Fake.Of<IPosition>(values, "Position.");
            values["Position.Common.DesignCode"] = designCode;
            // Flags are keyed EdgeC11 and so on, while the 150 mm distances use lower-case names
            // such as c11.
            foreach (string edge in new[] { "C11", "C12", "E1", "E2" })
                values["Position.Geometry.Edge" + edge] = true;
            foreach (string edge in new[] { "c11", "c12", "e1", "e2" })
                values["Position.Geometry." + edge] = Mm(150);
            values["Position.Geometry.RailPairMargin"] = Mm(0);
            values["Position.Geometry.ComponentThickness"] = Mm(200);
            values["Position.Loads.SimpleLoad.LoadDistance"] = Mm(0);

            var anchors = new List<IAnchor>();
            // Two anchors, 100 mm from each end of the 1000 mm rail; the path Anchor100. comes
            // from the double 100.0 printing as 100.
            foreach (double x in new[] { 100.0, 900.0 })
            {
                string path = "Anchor" + x + ".";
                values[path + "x"] = new Linear(x, Linear.mm);
                values[path + "Properties.Profile.AnchorType"] = EAnchorType.B6;
                foreach (var size in new[] { ("D1", 12.0), ("D2", 24.0), ("Delta", 2.0), ("HeadHeight", 6.0), ("ShaftHeight", 60.0) })
                    values[path + "Properties." + size.Item1] = new Linear(size.Item2, Linear.mm);
                anchors.Add(Fake.Of<IAnchor>(values, path));
            }
            values["Rail.RailType"] = railType;
            values["Rail.Anchors"] = anchors;
            foreach (var size in new[] { ("Length", 1000.0), ("Bch", 40.0), ("Hch", 25.0), ("D", 22.0) })
                values["Rail.Properties." + size.Item1] = new Linear(size.Item2, Linear.mm);

            // These keys answer the view controller's Model and the calculation service's
            // SelectedRail when they are reached through the application service.
            values["App.IViewController.Model"] = position;
            values["App.ICalculationService.SelectedRail"] = Fake.Of<IRail>(values, "Rail.");
            // Each load gets a Name and an Index entry; a key such as Loads.Nd fits Fake's indexer
            // rule, which uses the argument as the key part.
            foreach (string load in new[] { "Nd", "Nxd", "Vd", "Nkg", "Nkq", "Nxkg", "Nxkq", "Vkg", "Vkq" })
            {
                values["App.IVarNameService.Loads." + load + ".Name"] = load;
                values["App.IVarNameService.Loads." + load + ".Index"] = "";
            }
            return Fake.Of<IApplicationService>(values, "App.");
        }

        /// <summary>
        /// Collects the strings of free texts and of dimension labels among the picture's direct
        /// parts only, so texts inside nested part pictures are left out.
        /// </summary>
        private static IEnumerable<string> Texts(vp_PartPicture picture)
        {
            return picture.Parts.OfType<vp_Text>().Select(t => t.Text)
                .Concat(picture.Parts.OfType<vp_DimensionalObject>().Select(d => d.Text));
        }

        [Fact]
        public void BothParts_StackTheSectionAboveThePlanAndSinglePartsStandAlone()
        {
            var app = Application(EDesignCode.EOTA, ERailType.VALDEZO);
            var viewport = new vp_Viewport();

            // Both flags in one value give a container whose parts are the section first and then
            // the plan.
            vp_PartPicture both = Graphic2DFactory.GetPartPicture(app, viewport, EGraphic2DPartPicture.Plan | EGraphic2DPartPicture.Section);

            Assert.Equal(2, both.Parts.Count);
            var section = both.Parts[0] as vp_PartPicture;
            var plan = both.Parts[1] as vp_PartPicture;
            Assert.Equal("Graphic2DSection", section.GetType().Name);
            Assert.Equal("Graphic2DPlan", plan.GetType().Name);
            // Bounds.Y is the bottom and Y + Height the top, so the section's bottom sits 100
            // above the plan's top, compared to three decimals.
            Assert.Equal(plan.Bounds.Y + plan.Bounds.Height + 100f, section.Bounds.Y, 3);
            // Both B6 anchors show in the plan as a head and a shaft circle each.
            Assert.Equal(4, plan.Parts.OfType<vp_Circle>().Count());

            // A single flag returns the part picture itself rather than a container, and no flag
            // returns null.
            Assert.Equal("Graphic2DPlan", Graphic2DFactory.GetPartPicture(app, viewport, EGraphic2DPartPicture.Plan).GetType().Name);
            Assert.Equal("Graphic2DSection", Graphic2DFactory.GetPartPicture(app, viewport, EGraphic2DPartPicture.Section).GetType().Name);
            Assert.Null(Graphic2DFactory.GetPartPicture(app, viewport, 0));
        }

        [Fact]
        public void DesignCode_SetsEdgeLabelsAndWhetherHorizontalLoadsAreDrawn()
        {
            var viewport = new vp_Viewport();
            // Each call builds a fresh application, so one design code's values never carry over
            // into another's.
            IEnumerable<string> Plan(EDesignCode code, ERailType type) =>
                Texts(Graphic2DFactory.GetPartPicture(Application(code, type), viewport, EGraphic2DPartPicture.Plan));
            IEnumerable<string> Section(EDesignCode code) =>
                Texts(Graphic2DFactory.GetPartPicture(Application(code, ERailType.VALDEZO), viewport, EGraphic2DPartPicture.Section));

            // DiBt labels the edges ar/ae and draws the longitudinal loads Nxkg and Nxkq.
            Assert.Superset(new HashSet<string> { "ar1", "ar2", "ae1", "ae2", "Nxkg", "Nxkq", "Vkg", "Vkq" }, Plan(EDesignCode.DiBt, ERailType.VALDEZO).ToHashSet());
            Assert.Contains("Nxkg", Section(EDesignCode.DiBt));

            // Other codes use c1,1 ... e2; EOTA draws Nx only on the toothed HZA rail, the section never.
            var etad = Plan(EDesignCode.ETAD, ERailType.HZA).ToList();
            // ETAD on the HZA rail still leaves Nxkg out, so the toothed rail alone does not bring
            // the longitudinal loads in.
            Assert.Superset(new HashSet<string> { "c1,1", "c1,2", "e1", "e2", "Vkg" }, etad.ToHashSet());
            Assert.DoesNotContain("Nxkg", etad);
            Assert.DoesNotContain("Nxkg", Plan(EDesignCode.EOTA, ERailType.VALDEZO));
            Assert.Contains("Nxkg", Plan(EDesignCode.EOTA, ERailType.HZA));
            Assert.DoesNotContain("Nxkg", Section(EDesignCode.EOTA));
        }
    }
}
