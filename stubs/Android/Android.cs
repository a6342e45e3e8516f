// Host stand-in for Mono.Android (not served here): contexts, activities, services, bundles, dialogs,
// logging and resource ids as the Android head and a MainActivity use them. Every context keeps its
// files in the data folder: VALMETRO_DATA_DIR when set, else a folder under the temp folder.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string JobSchedulerService = "jobscheduler";

        /// <summary>
        /// The app's private files folder, made when missing.
        /// </summary>
        public virtual Java.IO.File FilesDir
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("VALMETRO_DATA_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valmetro-data");
                System.IO.Directory.CreateDirectory(folder);
                return new Java.IO.File(folder);
            }
        }

        /// <summary>
        /// In this stub, every name except the job scheduler gives null. On Android,
        /// GetSystemService also returns the other system services, such as the connectivity or
        /// location manager.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
            => name == JobSchedulerService ? global::Android.App.Job.JobScheduler.Instance : null;
    }

    public class ContextWrapper : Context
    {
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls)
        {
            Class = cls ?? throw new ArgumentNullException(nameof(cls));
        }

        public string ClassName => Class.Name;

        internal Java.Lang.Class Class { get; }
    }

    public interface IDialogInterface
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Mcc = 0x1,
        Mnc = 0x2,
        Locale = 0x4,
        Touchscreen = 0x8,
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Navigation = 0x40,
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
        LayoutDirection = 0x2000,
        FontScale = 0x40000000,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        ReverseLandscape = 8,
        ReversePortrait = 9,
        FullSensor = 10,
        UserLandscape = 11,
        UserPortrait = 12,
        FullUser = 13,
        Locked = 14,
    }
}

namespace Android.App
{
    /// <summary>
    /// The application object; Context is the one context the host runs under.
    /// </summary>
    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : ContextWrapper
    {
        /// <summary>
        /// Does nothing in this stub, whereas Android's own OnCreate does the activity's base
        /// setup.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Host only: what Android does when it starts an activity. Creates T and calls its OnCreate.
        /// </summary>
        public static T Launch<T>(Bundle savedInstanceState = null) where T : Activity, new()
        {
            var activity = new T();
            activity.OnCreate(savedInstanceState);
            return activity;
        }
    }

    public class Service : ContextWrapper
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public global::Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public global::Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    // Dialogs are visual: the renderers that open them are followed through the code, not run.
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context)
        {
        }

        /// <summary>
        /// This stub drops the text and the handler, so no button shows and the handler never runs.
        /// On Android, the button is added and its handler runs when the button is pressed.
        /// </summary>
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
        }

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
        {
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        /// <summary>
        /// This stub ignores callBack, so it never runs; Android calls it when the user sets a
        /// date. monthOfYear counts from 0, as on Android, so 0 with day 15 gives January 15.
        /// </summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new global::Android.Widget.DatePicker(context) { DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth) };
        }

        public global::Android.Widget.DatePicker DatePicker { get; }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        /// <summary>
        /// This stub ignores every argument and makes no picker, whereas Android shows the given
        /// time and calls callBack when the user sets it.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value as string : null;

        public void PutLong(string key, long value) => values[key] = value;

        public long GetLong(string key, long defaultValue) => values.TryGetValue(key, out var value) && value is long l ? l : defaultValue;
    }

    public class Bundle : BaseBundle
    {
    }

    public class PersistableBundle : BaseBundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Resource ids are the generated constants as they are; nothing to update on the host.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Prints "D/tag: message" on the console, where logcat would show it.
        /// </summary>
        public static int Debug(string tag, string msg)
        {
            string line = "D/" + tag + ": " + msg;
            Console.WriteLine(line);
            return line.Length;
        }
    }
}
