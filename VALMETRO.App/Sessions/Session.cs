using System;
using System.Collections.Generic;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.Sessions
{
    /// <summary>
    /// The logged-in user's device token and permissions, kept across restarts.
    /// </summary>
    public class Session
    {
        public Guid DeviceToken { get; set; }

        public int UserId { get; set; }

        public List<string> Permissions { get; set; } = new List<string>();

        public Dictionary<int, string> LifeSavingRules { get; set; } = new Dictionary<int, string>();

        public List<OffenceTypeModel> OffenceTypesList { get; set; } = new List<OffenceTypeModel>();

        /// <summary>
        /// The location the user last checked in at.
        /// </summary>
        public string Location { get; set; }

        public ServerEnvironment Server { get; set; }

        public bool IsLoggedIn => this.DeviceToken != Guid.Empty;

        public bool HasPermission(string permission) => this.Permissions?.Contains(permission) == true;
    }
}
