/*
 * Opens the badge behind a queued badge action. A pending action only shows an alert. Otherwise
 * the badge is fetched by scan, its holder's name is kept for subclass text, and a badge page is
 * pushed.
 */
using System.Threading.Tasks;
using VALMETRO.App.Controls;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using VALMETRO.App.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal abstract class BadgeActionQueueListItem<TAction> : ActionQueueListItem<TAction>
		where TAction : BadgeAction
	{
		private readonly INavigation navigator;
		private string badgeHolderName;

		protected BadgeActionQueueListItem(TAction action, INavigation navigator)
			: base(action)
		{
			this.navigator = navigator;
		}

		public override async Task ExecuteAsync()
		{
			if (this.Action.IsPending)
			{
				await MessageBox.Alert(
					Alerts.InfoTitle,
					Alerts.QueuedActionPending,
					Alerts.Ok);
				return;
			}

			var task = new GetBadgeByScanTask();
			var request = new GetBadgeByScanRequest(this.Action.BadgeId, this.Action.ViewAsInspector);
			var badge = await task.ExecuteAsync(request);
			// A null badge leaves the name unset and navigates nowhere.
			if (badge != null)
			{
				this.badgeHolderName = badge.UserName;
				await this.navigator.PushAsync(new BadgePage(badge));
			}
		}

		/// <summary>
		/// Null until an execute has found a badge; subclasses supply their own fallback.
		/// </summary>
		protected string GetBadgeHolderName() => this.badgeHolderName;
	}
}
