/*
 * A plain, settable user record: names, employment, user name and a numeric id, with no checks.
 */
namespace VALMETRO.App.Models
{
    public class User
    {
        public string Employment { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }
    }
}
