/*
 * Builds one form-encoded string when the object is constructed, and the string does not change
 * afterwards. Each field becomes a name=value pair, the pairs are joined by '&' in a fixed order,
 * and every value is escaped.
 */
using System;
using System.Text;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// POST data (application/x-www-form-urlencoded) of a registration request from the user data.
    /// </summary>
    public class BuildWebRequest
    {
        public BuildWebRequest(UserData userData)
        {
            var data = new StringBuilder();
            Add(data, "guid", userData.GUID);
            Add(data, "requestcode", userData.RequestCode);
            Add(data, "email", userData.Email);
            Add(data, "company", userData.Company);
            Add(data, "firstname", userData.Firstname);
            Add(data, "lastname", userData.Lastname);
            Add(data, "street", userData.Street);
            Add(data, "postcode", userData.Postcode);
            Add(data, "town", userData.Town);
            Add(data, "country", userData.Country);
            Add(data, "language", userData.Language);
            // Marketing is the only field that is turned into text with ToString before it is
            // escaped.
            Add(data, "marketing", userData.Marketing.ToString());
            Add(data, "os", userData.Os);
            Add(data, "agent", userData.Agent);
            RequestData = data.ToString();
        }

        public string RequestData { get; }

        private static void Add(StringBuilder data, string name, string value)
        {
            // The separator is written only before the second and later pairs, so the string never
            // starts with '&'; for example, the first two pairs give guid=1&requestcode=2.
            if (data.Length > 0)
                data.Append('&');
            // A null value becomes empty and gives name= instead of failing. EscapeDataString
            // percent-encodes '&', '=' and spaces, so a value cannot split the pairs; for example,
            // 'A&B' becomes A%26B.
            data.Append(name).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
        }
    }
}
