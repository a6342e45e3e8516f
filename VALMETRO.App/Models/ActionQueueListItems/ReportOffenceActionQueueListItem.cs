/*
 * List item for a queued offence report, with its icon and fixed label text chosen by the pending
 * state.
 */
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal class ReportOffenceActionQueueListItem : BadgeActionQueueListItem<ReportOffenceAction>
	{
		public ReportOffenceActionQueueListItem(ReportOffenceAction action, INavigation navigator)
			: base(action, navigator)
		{
		}

		public override string Icon => this.Action.IsPending
			? "actionqueueoffencepending.png"
			: "actionqueueoffenceok.png";

		/// <summary>
		/// Pending shows the Send label and done shows the Sent label; no holder name is used.
		/// </summary>
		public override string Text => this.Action.IsPending
			? Labels.QueueReportOffenceSend
			: Labels.QueueReportOffenceSent;
	}
}
