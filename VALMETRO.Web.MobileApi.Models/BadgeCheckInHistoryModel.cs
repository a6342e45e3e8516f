/*
 * Groups one badge's check-in history entries under that badge's id.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class BadgeCheckInHistoryModel
    {
        public Guid BadgeId { get; set; }
        public ICollection<BadgeCheckInHistoryItemModel> Items { get; set; }
    }
}
