using System;

namespace VALMETRO.App
{
    /// <summary>
    /// A server the app can talk to: its API link and its portal link.
    /// </summary>
    public class ServerEnvironment
    {
        public string Name { get; set; }

        public string ApiUrl { get; set; }

        public string PortalUrl { get; set; }

        /// <summary>
        /// The links of a custom environment are typed in on the login page.
        /// </summary>
        public bool IsCustom { get; set; }

        public Uri CreateApiUri(string relative) => Combine(this.ApiUrl, relative);

        public Uri CreatePortalUri(string relative) => Combine(this.PortalUrl, relative);

        public override string ToString() => this.Name;

        private static Uri Combine(string baseUrl, string relative) =>
            new Uri(new Uri(baseUrl.TrimEnd('/') + "/"), (relative ?? string.Empty).TrimStart('/'));
    }
}
