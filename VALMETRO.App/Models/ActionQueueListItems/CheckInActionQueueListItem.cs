/*
 * List item for a queued check-in, whose icon and text switch on whether the action is still
 * pending.
 */
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using VALMETRO.Domain;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal class CheckInActionQueueListItem : BadgeActionQueueListItem<CheckInAction>
	{
		public CheckInActionQueueListItem(CheckInAction action, INavigation navigator)
			: base(action, navigator)
		{
		}

		public override string Icon => this.Action.IsPending
			? "actionqueuecheckinpending.png"
			: "actionqueuecheckinok.png";

		public override string Text
		{
			// {Badge holder} {CheckIn OK | CheckIn Pending}
			get
			{
				// Before any badge is fetched the name is null, so a pending item reads
				// "Pashouder" followed by Labels.CheckInPending.
				var name = this.GetBadgeHolderName() ?? "Pashouder";
				return this.Action.IsPending
					? $"{name} {Labels.CheckInPending}"
					: $"{name} {Labels.CheckInOk}";
			}
		}
	}
}
