/*
 * Builds the list shown for the action queue. Each queued action is mapped to the list item type
 * for its concrete action class, and every item shares one navigator. Actions with no matching
 * item are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Sessions;
using Xamarin.Forms;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal class ActionQueueAdapter
	{
		public IList<IActionQueueListItem> Adapt(IAppContext context, INavigation navigator)
			=>
			context.ActionQueue.GetAllActions()
				.Select(item => Map(item, navigator))
				.Where(listItem => listItem != null)
				.ToList();

		/// <summary>
		/// Checks run in order and the first match wins; null or any other action type yields null,
		/// which Adapt filters out.
		/// </summary>
		private static IActionQueueListItem Map(Models.Actions.Action action, INavigation navigator)
		{
			if (action == null)
			{
				return null;
			}

			if (action is CheckInAction checkInAction)
			{
				return new CheckInActionQueueListItem(checkInAction, navigator);
			}

			if (action is CheckOutAction checkOutAction)
			{
				return new CheckOutActionQueueListItem(checkOutAction, navigator);
			}

			if (action is GiveComplimentAction giveComplimentAction)
			{
				return new GiveComplimentActionQueueListItem(giveComplimentAction, navigator);
			}

			if (action is ReportOffenceAction reportOffenceAction)
			{
				return new ReportOffenceActionQueueListItem(reportOffenceAction, navigator);
			}

			return null;
		}
	}
}
