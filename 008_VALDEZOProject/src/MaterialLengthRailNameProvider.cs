/*
 * Extends the default rail name with material, length and anchor count. Each of those setters,
 * like BaseName, recomposes Name when its value changes. The result passes through the inherited
 * Name setter, so a change notification follows only when the composed text differs.
 */
using System;

using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.Project;

namespace VALDEZO.Project
{
    internal class MaterialLengthRailNameProvider : DefaultRailNameProvider
    {
        public MaterialLengthRailNameProvider() { }

        [Obsolete]
        public MaterialLengthRailNameProvider(string baseRailName, IRailProperties railProperties) : base(baseRailName) { m_properties = railProperties.ThrowIfNull("railProperties"); }

        #region Properties
        public int AnchorCount
        {
            get { return m_anchorCount; }
            set
            {
                if (value != m_anchorCount)
                {
                    m_anchorCount = value; setName();
                }
            }
        }

        public int Length
        {
            get { return m_length; }
            set
            {
                if (value != m_length)
                {
                    m_length = value; setName();
                }
            }
        }

        public string Material
        {
            get { return m_material; }
            set
            {
                if (value != m_material)
                {
                    m_material = value; setName();
                }
            }
        }
        #endregion

        protected override void setName()
        {
            // For example, BaseName "HTA", Material "steel", Length 300 and AnchorCount 2 give
            // "HTA - STEEL - 300 / 2". A null Material would make ToUpper throw a
            // NullReferenceException.
            Name = string.Format("{0} - {1} - {2} / {3}", BaseName, Material.ToUpper(), Length, AnchorCount);
        }

        #region fields
        private int m_anchorCount;
        private int m_length;
        private IRailProperties m_properties;
        /// <summary>
        /// Starts as string.Empty, so setName can run before Material is assigned.
        /// </summary>
        private string m_material = string.Empty;
        #endregion
    }

}
