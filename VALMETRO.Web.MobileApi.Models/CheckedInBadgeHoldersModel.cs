/*
 * Wraps the legacy checked-in badge holder rows in one response.
 */
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckedInBadgeHoldersModel
    {
        public List<CheckedInBadgeHolderModel> BadgeHolders { get; set; }
    }
}
