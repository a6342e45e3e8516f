/*
 * List of possible inspectors, each with an employment id, name, organization, a primary flag and
 * whether they are already added to the inspection; the constructor starts the list empty.
 */
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionInspectorListModel
    {
        /// <summary>
        /// This nested Employee is a separate type from the one nested in the employee list model.
        /// </summary>
        public class Employee
        {
            public int EmploymentId { get; set; }

            public string FullName { get; set; }

            public bool IsPrimary { get; set; }

            public string OrganizationName { get; set; }

            public bool IsAddedToInspection { get; set; }
        }

        public SafetyInspectionInspectorListModel()
        {
            Employees = new List<Employee>();
        }

        public List<Employee> Employees { get; set; }
    }
}
