namespace VALMETRO.App.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using VALMETRO.App.Resources;
    using VALMETRO.Domain;

    /// <summary>
    /// The third-party packages the app ships with, read from the licences file inside the app.
    /// </summary>
    public class LicensesViewModel : BaseViewModel
    {
        private const string LicensesResource = "VALMETRO.App.Resources.ThirdPartyLicenses.json";

        private List<ThirdPartyLicenseModel.PackageDetails> packages = new List<ThirdPartyLicenseModel.PackageDetails>();

        public List<ThirdPartyLicenseModel.PackageDetails> Packages
        {
            get => this.packages;
            private set => SetProperty(ref this.packages, value);
        }

        /// <summary>
        /// A licences file that is missing or does not read as a list of packages gives an error.
        /// </summary>
        private static LicenseParseResult Parse(Stream stream)
        {
            ThirdPartyLicenseModel model = null;
            try
            {
                using (var reader = new StreamReader(stream))
                {
                    model = JsonConvert.DeserializeObject<ThirdPartyLicenseModel>(reader.ReadToEnd());
                }
            }
            catch (Exception exception) when (exception is JsonException || exception is ArgumentNullException)
            {
            }

            return model?.Packages == null ? new LicenseParseResult { HasError = true } : new LicenseParseResult { Packages = model.Packages };
        }

        public async Task LoadAsync()
        {
            var result = Parse(typeof(LicensesViewModel).Assembly.GetManifestResourceStream(LicensesResource));
            if (result.HasError)
            {
                await this.DialogService.DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorLoadingLicense, Alerts.Ok);
            }

            this.Packages = result.Packages;
        }
    }
}
