using System;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// The user's registration data, kept as XML in UserReg.dat and sent with a registration request.
    /// </summary>
    [Serializable]
    public class UserData
    {
        /// <summary>User ID, an upper-case GUID.</summary>
        public string GUID { get; set; }
        public string Company { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Street { get; set; }
        public string Postcode { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Language { get; set; }
        /// <summary>1 when the user wants information by e-mail, 0 when not.</summary>
        public int Marketing { get; set; }
        public string RequestCode { get; set; }
        public bool UseWebservice { get; set; }
        public string Agent { get; set; }
        public string Os { get; set; }
        public string DateCreated { get; set; }
        public string DateLastModified { get; set; }
        /// <summary>Request key activated with a classic general key; null when there is none.</summary>
        public string PlusKey { get; set; }
    }
}
