/*
 * List item for a queued compliment, choosing its icon and fixed label text by whether the action
 * is still pending.
 */
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal class GiveComplimentActionQueueListItem : BadgeActionQueueListItem<GiveComplimentAction>
	{
		public GiveComplimentActionQueueListItem(GiveComplimentAction action, INavigation navigator)
			: base(action, navigator)
		{
		}

		public override string Icon => this.Action.IsPending
			? "actionqueuescanpending.png"
			: "actionqueuescanok.png";

		/// <summary>
		/// Unlike the check-in and check-out items, the text never includes the badge holder's
		/// name.
		/// </summary>
		public override string Text => this.Action.IsPending
			? Labels.QueueGiveComplimentPending
			: Labels.QueueGiveComplimentOk;
	}
}
