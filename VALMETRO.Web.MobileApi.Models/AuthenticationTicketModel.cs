/*
 * Holds an employment id together with the moment its authentication expires.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class AuthenticationTicketModel
    {
        public int EmploymentId { get; set; }
        public DateTime Expiration { get; set; }
    }
}
