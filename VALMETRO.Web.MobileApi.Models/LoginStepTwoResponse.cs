/*
 * Result of the second login step: the device token for later requests, the user id and
 * permissions. It also holds life saving rules keyed by id and offence types as a list, which
 * replaces the obsolete dictionary.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class LoginStepTwoResponse
    {
        public Guid DeviceToken { get; set; }
        public Dictionary<int, string> LifeSavingRules { get; set; }

        [Obsolete("Not in use")]
        public Dictionary<int, string> OffenceTypes { get; set; }

        public List<OffenceTypeModel> OffenceTypesList { get; set; }
        public List<string> Permissions { get; set; }
        public int UserId { get; set; }
    }
}
