/*
 * List of contractors, each with an id, a name and an industry; the constructor starts the list
 * empty, so callers can add items without a null check.
 */
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionContractorListModel
    {
        public class Contractor
        {
            public int ContractorId { get; set; }

            public string Name { get; set; }

            public string Industry { get; set; }
        }

        public SafetyInspectionContractorListModel()
        {
            Contractors = new List<Contractor>();
        }

        public List<Contractor> Contractors { get; set; }
    }
}
