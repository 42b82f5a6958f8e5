using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SellaVia.Data
{
    /// <summary>
    /// A group of positions and further components (a bundle or a parts list).
    /// </summary>
    [Serializable]
    public class StructureComponent : StructureElement
    {
        private List<StructureElement> m_list = new List<StructureElement>();
        private string m_comment = string.Empty;

        /// <summary>
        /// The position a new position is made from; the view controller keeps it up to date.
        /// </summary>
        public static StructurePosition SpecificationForNewPosition { get; set; }

        public List<StructureElement> List
        {
            get { return m_list; }
        }

        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Parents are not serialized, so a copy links its children again.
            foreach (StructureElement element in m_list)
                element.Parent = this;
        }
    }
}
