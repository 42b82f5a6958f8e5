/*
 * A project data container whose Changed flag is derived by comparing an MD5 hex digest of the
 * current XML with the digest captured when Changed was last set to false.
 */
using SellaVia;
using SellaVia.Data;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace VALDEZO.Project
{

    internal sealed class VALDEZOData : StructureData
    {
        string hash = string.Empty;

        internal VALDEZOData() : base(Assembly.GetExecutingAssembly(), "")
        {
            DefaultFileExtension = "VALDEZO";
        }

        public override bool Changed
        {
            // hash starts empty and a digest is never empty, so Changed reads true until it is
            // first cleared. Setting Changed to true leaves the snapshot as it was, and null XML
            // is hashed as an empty string.
            get { return hash.Equals(GetHashCodeFromXML()) ? false : true; }
            set
            {
                base.Changed = value;
                if (value == false)
                    hash = GetHashCodeFromXML();
            }
        }

        private string GetHashCodeFromXML()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(GetXML() ?? string.Empty);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            return BitConverter.ToString(md5.ComputeHash(bytes));
        }
    }
}
