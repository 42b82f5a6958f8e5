/*
 * Anchor profile that adds an anchor type to the named, design-code-tagged record and treats two
 * profiles as equal when their Id values match.
 */
using System;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors
{
    public class Profile : DesignCodeProfile, IAnchorProfile, IEquatable<Profile>
    {
        public Profile()
        {

        }



        /// <summary>
        /// Getter
        /// </summary>
        public EAnchorType AnchorType { get; set; }





        public bool Equals(Profile other)
        {
            if (ReferenceEquals(other, this))
                return true;

            if (other == null)
                return false;

            // Equals and GetHashCode both use only Id, so profiles with the same Id but different
            // names or anchor types collide as set members and dictionary keys.
            return (Id == other.Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        
        public override bool Equals(object obj)
        {
            if (obj is Profile)
                return Equals((Profile)obj);

            // For null or any non-Profile object, this falls to the base reference comparison,
            // which returns false here.
            return base.Equals(obj);
        }
    }
}
