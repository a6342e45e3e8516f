// The host's part of the start, as Android does it: it gives the host stand-in its data folder,
// starts MainActivity and prints the page that shows.
using System;
using System.IO;
using Activity = Android.App.Activity;
using VALMETRO.App.Android;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;

var dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "valmetro-data");
Environment.SetEnvironmentVariable("VALMETRO_DATA_DIR", Path.GetFullPath(dataFolder));

Activity.Launch<MainActivity>();

var page = Application.Current.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current.MainPage;
Console.WriteLine($"Page: {page.GetType().Name}");
