/*
 * A named list of certificates, nested in the badge holder's certificate groups.
 */
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CertificateGroupModel
    {
        public List<CertificateModel> Certificates { get; set; }
        public string Name { get; set; }


    }
}
