// Host stand-in for Mono.Android's views and widgets and the Material bottom navigation view
// (not served here). They are visual: they keep their state and raise Click and FocusChange, nothing
// is drawn. LayoutInflater gives a layout that answers FindViewById with a view of the asked type.
using System;
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        private bool focused;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; }

        public bool Enabled { get; set; } = true;

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// The resource is ignored and nothing changes in this stub, unlike Android, where it sets
        /// the view's background from that drawable resource.
        /// </summary>
        public void SetBackgroundResource(int resid)
        {
        }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// This stub always takes focus and gives true; on Android a view that cannot take focus,
        /// as a plain View by default, gives false and keeps its state.
        /// </summary>
        public bool RequestFocus() => SetFocus(true);

        public void ClearFocus() => SetFocus(false);

        public T FindViewById<T>(int id) where T : View => (T)FindView(id, typeof(T));

        internal virtual View FindView(int id, Type type) => Id == id ? this : null;

        private bool SetFocus(bool value)
        {
            if (focused != value)
            {
                focused = value;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(value));
            }
            return true;
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly System.Collections.Generic.List<View> children = new System.Collections.Generic.List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        /// <summary>
        /// This stub makes no parent check, unlike Android, which throws when the child already has
        /// a parent.
        /// </summary>
        public void AddView(View child) => children.Add(child);

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        internal override View FindView(int id, Type type)
        {
            View found = base.FindView(id, type);
            foreach (View child in children)
                found = found ?? child.FindView(id, type);
            return found;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context context;

        private LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root)
        {
            var layout = new InflatedLayout(context) { Id = resource };
            if (root == null)
                return layout;
            root.AddView(layout);
            return root;
        }

        /// <summary>
        /// The layout file is not read on the host: a view asked for by id is made (of the asked type)
        /// the first time and kept, so later look-ups and clicks reach the same view.
        /// </summary>
        private sealed class InflatedLayout : ViewGroup
        {
            public InflatedLayout(Context context) : base(context)
            {
            }

            /// <summary>
            /// Through this layout a look-up never gives null, whatever the id, unlike Android,
            /// where an id absent from the inflated layout gives null.
            /// </summary>
            internal override View FindView(int id, Type type)
            {
                View found = base.FindView(id, type);
                if (found == null)
                {
                    found = (View)Activator.CreateInstance(type, Context);
                    found.Id = id;
                    AddView(found);
                }
                return found;
            }
        }
    }
}

namespace Android.Text.Method
{
    public interface IKeyListener
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public Android.Text.Method.IKeyListener KeyListener { get; set; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class DatePicker : Android.Views.View
    {
        public DatePicker(Context context) : base(context)
        {
        }

        /// <summary>
        /// Milliseconds since 1970-01-01.
        /// </summary>
        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public DateTime DateTime { get; set; }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : global::Android.Views.ViewGroup
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }

        public int LabelVisibilityMode { get; set; } = -1;
    }
}
