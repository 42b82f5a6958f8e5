/*
 * Adds a rail profile name to the inherited bolt filter values and raises a change notification
 * for it in the same way.
 */
using System.ComponentModel;

namespace VALDEZO.Project.Bolt.Filter.Model
{
    /// <summary>
    /// Represents the <see cref="RailFilterModel"/>
    /// </summary>
    /// <seealso cref="VALDEZO.Project.Bolt.Filter.Model.AbstractFilterModel" />
    internal class RailFilterModel : AbstractFilterModel
    {
        #region Field

        /// <summary>
        /// Starts as null until a value is assigned.
        /// </summary>
        private string m_railProfile = default;
        private static readonly PropertyChangedEventArgs m_railProfileArgs = new PropertyChangedEventArgs(nameof(RailProfile));

        #endregion

        #region Properties

        /// <summary>
        /// 軌道規格。
        /// </summary>
        /// <value>
        /// 軌道規格。
        /// </value>
        public string RailProfile
        {
            get => m_railProfile;
            set
            {
                // object.Equals compares the strings by value and accepts null on either side, so
                // assigning null again raises nothing.
                if (!object.Equals(m_railProfile, value))
                {
                    m_railProfile = value;
                    firePropertyChangedEvent(m_railProfileArgs);
                }
            }
        }

        #endregion
    }
}
