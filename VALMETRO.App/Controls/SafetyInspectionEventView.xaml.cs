/*
 * Shows one safety inspection event, with its XAML bound to the view itself. The event model and
 * the tap command come in through the constructor. Title and Message are built from the model only
 * on first read, through its GetEventTitle and GetEventMessage extension methods. Each setter
 * raises a change notification only when the value actually differs.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.App.Extensions;

namespace VALMETRO.App.Controls
{
	public partial class SafetyInspectionEventView : ContentView
	{
		private readonly SafetyInspectionEventModel eventInfo;
		private bool isLinked;
		private string message;
		private ICommand tapCommand;
		private string title;

		public SafetyInspectionEventView(SafetyInspectionEventModel eventInfo, ICommand tapCommand)
		{
			this.eventInfo = eventInfo;
			// Only these three event types open a page when tapped and show the link icon.
			this.isLinked =
				eventInfo.EventType == Domain.SafetyInspectionEventType.BadgeScanned || 
				eventInfo.EventType == Domain.SafetyInspectionEventType.LifeSavingRuleRejected ||
				eventInfo.EventType == Domain.SafetyInspectionEventType.ObservationReported;
			this.TapCommand = tapCommand;
			// The context is assigned after the XAML is loaded, so its bindings resolve against
			// this view's own properties.
			InitializeComponent();
			BindingContext = this;
		}

        public SafetyInspectionEventModel EventInfo
		{
			get
			{
				return eventInfo;
			}
		}

		public bool IsLinked
		{
			get
			{
				return isLinked;
			}
			set
			{
				if (value != isLinked)
				{
					isLinked = value;
					OnPropertyChanged(nameof(IsLinked));
				}
			}
		}

		public string Message
		{
			get
			{
				// If GetEventMessage yields null or empty, it is called again on every read. The
				// first successful read also raises a change notification from inside the getter.
				if (string.IsNullOrEmpty(message))
				{
					this.Message = eventInfo.GetEventMessage();
				}
				return message;
			}
			set
			{
				if (value != message)
				{
					message = value;
					OnPropertyChanged(nameof(Message));
				}
			}
		}

		public ICommand TapCommand
        {
			get
			{
				return tapCommand;
			}
			set
			{
				if (value != tapCommand)
				{
					tapCommand = value;
					OnPropertyChanged(nameof(TapCommand));
				}
			}
        }

		public string Title
		{
			get
			{
				// This works the same way as Message: the title is fetched and notified on the
				// first read, and fetched again on later reads while it stays empty.
				if (string.IsNullOrEmpty(title))
				{
					this.Title = eventInfo.GetEventTitle();
				}
				return title;
			}
			set
			{
				if (value != title)
				{
					title = value;
					OnPropertyChanged(nameof(Title));
				}
			}
		}
	}
}
