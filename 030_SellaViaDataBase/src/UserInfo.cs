/*
 * Holds a user name and password as plain mutable strings. DataBaseProperties puts Password into
 * its database-password fragment.
 */
namespace SellaVia.DataBase
{
    public class UserInfo
    {
        public UserInfo(string name, string password)
        {
            this.name = name;
            this.password = password;
        }

        private string name;
        private string password;
        public string Name { set => name = value; get => name; }
        public string Password { set => password = value; get => password; }
    }    
}
