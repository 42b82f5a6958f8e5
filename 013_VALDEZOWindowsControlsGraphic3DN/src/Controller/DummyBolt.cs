using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controller
{
    /// <summary>
    /// Stands for the bolt of the position until the bolt selection reports a catalogue bolt. Only
    /// the diameter is known; its name contains "Dummy", so the drawing parts leave the bolt out.
    /// </summary>
    internal class DummyBolt : IBolt
    {
        public DummyBolt(IMeasurementProperty<Linear> diameter)
        {
            Geometry = new DummyBoltGeometry(new Linear(diameter[Linear.mm], Linear.mm));
            Profile = new DummyBoltProfile();
        }

        public IBoltProfile Profile { get; }

        public IBoltGeometry Geometry { get; }

        public IBoltValues Values => null;

        [System.Obsolete("Values besitzt die Information über das Schraubenmaterial.")]
        public IBoltMetaData MetaData => null;

        public string Name => "Dummy";

        public T ValuesAs<T>() where T : class, IBoltValues => Values as T;

        public IRail Rail { get; set; }

        private class DummyBoltProfile : IBoltProfile
        {
            public string Name => "Dummy";
        }

        private class DummyBoltGeometry : IBoltGeometry
        {
            public DummyBoltGeometry(Linear diameter)
            {
                Diameter = diameter;
                Length = new Linear();
            }

            public Linear Diameter { get; }

            public Linear Length { get; }
        }
    }
}
