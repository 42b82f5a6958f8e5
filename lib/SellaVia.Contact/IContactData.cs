using System.Drawing;

namespace SellaVia.Contact
{
    /// <summary>
    /// The maker's contact in one country.
    /// </summary>
    public interface IContactData
    {
        /// <summary>Country id, e.g. "DE".</summary>
        string CountryID { get; }

        /// <summary>Numeric country code, as the design codes give it.</summary>
        int CountryCode { get; }

        /// <summary>Postal address printed on the pages.</summary>
        string Address { get; }

        /// <summary>The country's flag.</summary>
        Bitmap Flag { get; }
    }
}
