/*
 * Builds the two lines the settings screen shows. Refresh formats the product version and the
 * current server's name into their label templates and sets both through SetProperty; until it is
 * first called, both are null.
 */
namespace VALMETRO.App.ViewModels
{
    using VALMETRO.App.Models;
    using VALMETRO.App.Resources;

    /// <summary>
    /// The app's version and the server it talks to.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
        private string version;
        private string serverName;

        public string Version
        {
            get => this.version;
            private set => SetProperty(ref this.version, value);
        }

        public string ServerName
        {
            get => this.serverName;
            private set => SetProperty(ref this.serverName, value);
        }

        public void Refresh()
        {
            this.Version = string.Format(Labels.Version, DeviceSignature.ProductVersion);
            // With no server, Name is null, and string.Format puts an empty string in its place.
            this.ServerName = string.Format(Labels.Server, this.GetAppContext().Server?.Name);
        }
    }
}
