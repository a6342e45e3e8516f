/*
 * List item for a queued check-out, whose icon and text switch on whether the action is still
 * pending.
 */
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using VALMETRO.Domain;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal class CheckOutActionQueueListItem : BadgeActionQueueListItem<CheckOutAction>
	{
		public CheckOutActionQueueListItem(CheckOutAction action, INavigation navigator)
			: base(action, navigator)
		{
		}

		public override string Icon => this.Action.IsPending
			? "actionqueuecheckinpending.png"
			: "actionqueuecheckoutok.png";

		public override string Text
		{
			// {Badge holder} {CheckOut OK | CheckOut Pending}
			get
			{
				// Falls back to "Pashouder" until ExecuteAsync has stored the holder name; for
				// example, a completed item that was never opened shows "Pashouder" plus
				// Labels.CheckOutOk.
				var name = this.GetBadgeHolderName() ?? "Pashouder";
				return this.Action.IsPending
					? $"{name} {Labels.CheckOutPending}"
					: $"{name} {Labels.CheckOutOk}";
			}
		}
	}
}
