/*
 * Flattens a badge holder's certificates into titled groups for display. Create walks the holder's
 * data in a fixed order, and Add converts each list and keeps only the groups that end up with
 * entries.
 */
namespace VALMETRO.App.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using VALMETRO.App.Models;
    using VALMETRO.App.Resources;
    using VALMETRO.Web.MobileApi.Models;

    /// <summary>
    /// A badge holder's certificates: the groups the server names, then the GPI certificates, the
    /// research and the VCA certificate, each a group of its own. Empty groups are left out.
    /// </summary>
    public class CertificatesViewModel : BaseViewModel
    {
        public List<CertificateGroup> Groups { get; } = new List<CertificateGroup>();

        public static CertificatesViewModel Create(BadgeStatusViewModel badgeStatus)
        {
            // A missing holder is replaced by a new empty one so the reads below need no null
            // check on the holder itself.
            var holder = badgeStatus.Badge.BadgeHolder ?? new BadgeHolderModel();
            var viewModel = new CertificatesViewModel();
            // Rail alert groups come before employer groups, and each group keeps the name the
            // server gives it.
            var named = (holder.RailAlertCertificates ?? new List<CertificateGroupModel>()).Concat(holder.EmployerCertificates ?? new List<CertificateGroupModel>());
            foreach (var group in named)
            {
                viewModel.Add(group.Name, group.Certificates);
            }

            viewModel.Add(Labels.GpiCertificates, holder.GpiCertificates);
            viewModel.Add(Labels.Research, holder.Research);
            // The single VCA certificate is wrapped in a one-item array so Add handles it like any
            // other list.
            viewModel.Add(Labels.VcaCertificate, holder.VcaCertificate == null ? null : new[] { holder.VcaCertificate });
            return viewModel;
        }

        private void Add(string title, IEnumerable<CertificateModel> certificates)
        {
            var group = new CertificateGroup(title);
            // Only research entries carry a type code; other certificates get null there.
            group.AddRange((certificates ?? Enumerable.Empty<CertificateModel>()).Select(c => new CertificateGroup.Certificate
            {
                Name = c.Name,
                Remark = c.Remark,
                TypeCode = (c as ResearchModel)?.TypeCode,
                ValidityIcon = c.ValidityIcon,
                ValidityState = c.ValidityState,
                ValidTo = c.ValidTo,
                ExtendedValidTo = c.ExtendedValidTo,
            }));

            if (group.Count > 0)
            {
                this.Groups.Add(group);
            }
        }
    }
}
