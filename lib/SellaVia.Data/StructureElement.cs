using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SellaVia.Data
{
    /// <summary>
    /// A node of the project tree.
    /// </summary>
    [Serializable]
    public abstract class StructureElement : DataElement, ICloneable
    {
        [NonSerialized]
        private StructureComponent m_parent;

        /// <summary>
        /// The component that holds this element; null for the root component and for a copy.
        /// </summary>
        public StructureComponent Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Deep copy through serialization; the copy has no parent.
        /// </summary>
        public StructureElement Clone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
#pragma warning disable SYSLIB0011
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return (StructureElement)formatter.Deserialize(stream);
#pragma warning restore SYSLIB0011
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
