/*
 * Routes app-wide events through MessagingCenter with Application.Current as sender and one shared
 * message name, so only the TEvent type separates subscriptions.
 */
using System;
using Xamarin.Forms;

namespace VALMETRO.App.Events
{
	public static class AppEventBroker
	{
		private const string SenderString = "TEvent";

		public static void Send<TEvent>(TEvent eventArg)
			where TEvent : class
			=> MessagingCenter.Send(Application.Current, SenderString, eventArg);

		/// <summary>
		/// The sender is dropped, so callbacks get only the event.
		/// </summary>
		public static void Subscribe<TEvent>(object subscriber, Action<TEvent> callback)
			where TEvent : class
			=> MessagingCenter.Subscribe<Application, TEvent>(
				subscriber,
				SenderString,
				(sender, arg) => callback(arg));

		public static void Unsubscribe<TEvent>(object subscriber)
			where TEvent : class
			=> MessagingCenter.Unsubscribe<Application, TEvent>(subscriber, SenderString);
	}
}
