using System;

using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    abstract class AProfile : IProfile
    {
        public string Name { get; private set; }

        protected AProfile(string name) { Name = name; }

        public override bool Equals(object obj)
        {
            // A non-AProfile object becomes null here and therefore compares unequal.
            return this.Equals(obj as AProfile);
        }
        public override int GetHashCode()
        {
            // Equality is by Name, so the hash is taken from Name as well and equal profiles
            // fall into the same hash bucket.
            return Name == null ? 0 : Name.GetHashCode();
        }
        public bool Equals(AProfile obj)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(obj, null)) { return false; }
            
            return Name == obj.Name;
        }

    }
}
