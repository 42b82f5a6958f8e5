using System.Collections.Generic;
using System.Text.RegularExpressions;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controller
{
    /// <summary>
    /// Stands for the rail of the position until the rail selection reports a catalogue rail. Its
    /// name contains "Dummy", so the drawing parts leave out recesses and bolts; it has no anchors.
    /// </summary>
    internal class DummyRail : IRail
    {
        private readonly IPositionRail m_rail;

        public DummyRail(IPositionRail rail)
        {
            m_rail = rail;
            Profile = new DummyRailProfile(rail);
            Properties = new DummyRailProperties(rail);
            Bolts = new List<IBolt>();
            Anchors = new List<IAnchor>();
            OccupancyRate = new List<IRailOccupancyRate>();
        }

        public ERailType RailType => m_rail.RailType;

        public IRailProfile Profile { get; }

        public string Name => "Dummy";

        public IRailProperties Properties { get; set; }

        public IList<IBolt> Bolts { get; set; }

        public IList<IAnchor> Anchors { get; }

        public IRailProof Proof { get; set; }

        public IList<IRailOccupancyRate> OccupancyRate { get; }

        /// <summary>
        /// The profile named as in the position, e.g. "28/15".
        /// </summary>
        private class DummyRailProfile : IRailProfile
        {
            private readonly IPositionRail m_rail;

            public DummyRailProfile(IPositionRail rail)
            {
                m_rail = rail;
            }

            public string Name => m_rail.Profil;

            public EFigure Figure => default(EFigure);

            public ERailProfileType ProfileType => m_rail.RailProfileType;

            public ERolledType RolledType => m_rail.RolledType;
        }

        /// <summary>
        /// The position's length and material; width and height are read from the profile name
        /// "bch/hch" in mm (e.g. "38/17" gives 38 x 17), zero when the name has none.
        /// </summary>
        private class DummyRailProperties : IRailProperties
        {
            private static readonly Regex m_profileSize = new Regex(@"(\d+)/(\d+)");

            private readonly IPositionRail m_rail;

            public DummyRailProperties(IPositionRail rail)
            {
                m_rail = rail;
            }

            public Linear Bch => new Linear(ProfileSize(1), Linear.mm);

            public Linear Hch => new Linear(ProfileSize(2), Linear.mm);

            public Linear TnomB => new Linear();

            public Linear TnomL => new Linear();

            public Linear D => new Linear();

            public Linear F => new Linear();

            public Distributedload Fuk => new Distributedload();

            public Distributedload Fyk => new Distributedload();

            public Volume Wpl => new Volume();

            public Inertia Iy => new Inertia();

            public Linear Length => new Linear(m_rail.Length[Linear.mm], Linear.mm);

            public Linear CMin => new Linear();

            public ERailMaterial Material => m_rail.Material;

            public IMeasurementProperty<Linear> hef => m_rail.IsCustomRail ? m_rail.CustomRailProperties.hef : null;

            private double ProfileSize(int group)
            {
                var match = m_profileSize.Match(m_rail.Profil ?? string.Empty);
                return match.Success ? double.Parse(match.Groups[group].Value) : 0;
            }
        }
    }
}
