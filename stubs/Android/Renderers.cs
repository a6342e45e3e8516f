// Host stand-in for Xamarin.Forms.Platform.Android's renderers and PlatformEffect (not served here):
// the base classes the head's renderers and effects derive from. Nothing is drawn on the host; a
// renderer given an element with SetElement builds its native control and follows property changes.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using AView = Android.Views.View;
using AButton = Android.Widget.Button;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            TElement old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// The native button here never takes the element's Text, unlike Xamarin.Forms, whose
        /// renderer copies the element's text into its control.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new AButton(Context));
            base.OnElementChanged(e);
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new FormsEditText(Context));
            base.OnElementChanged(e);
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new FormsEditText(Context));
            base.OnElementChanged(e);
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        [Obsolete("Use PageRenderer(Context).")]
        public PageRenderer() : base(global::Android.App.Application.Context)
        {
        }

        public PageRenderer(Context context) : base(context)
        {
        }
    }

    public class CellRenderer : IRegisterable
    {
        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
            => convertView ?? new ViewGroup(context);
    }

    public class ViewCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
            => base.GetCellCore(item, convertView, parent, context);
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }
}
