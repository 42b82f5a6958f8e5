using System.Text;
using System.Windows.Forms;

namespace SellaVia.Contact
{
    /// <summary>
    /// Contact data of the maker.
    /// </summary>
    public static class DalnonoContact
    {
        /// <summary>
        /// The country contacts. The maker's contact data is not part of the sources, so the list
        /// starts empty.
        /// </summary>
        public static CountryContacts CountryContacts { get; } = new CountryContacts();

        /// <summary>
        /// Shows the addresses of all country contacts.
        /// </summary>
        public static void Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (IContactData contact in CountryContacts.Countries)
            {
                text.AppendLine(contact.CountryID);
                text.AppendLine(contact.Address);
                text.AppendLine();
            }
            MessageBox.Show(text.ToString(), "Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
