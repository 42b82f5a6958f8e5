/*
 * Holds seven independent settable bool flags, with no logic or checks between them.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class BoltMetaMaterial : IBoltMetaMaterial
    {
        public BoltMetaMaterial()
        {
        }

        public bool FV46 { get; set; }

        public bool GV46 { get; set; }

        public bool FV88 { get; set; }

        public bool GV88 { get; set; }

        public bool A450 { get; set; }

        public bool A470 { get; set; }

        public bool HCR { get; set; }
    }
}
