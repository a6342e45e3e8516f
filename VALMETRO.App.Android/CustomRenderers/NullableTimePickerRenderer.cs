/*
 * Shows a NullableTimePicker on Android as an EditText that cannot be typed into and that opens a
 * 24-hour TimePickerDialog when it is clicked or gains focus. The dialog's set callback writes the
 * chosen hour and minute into both Time and NullableTime. An extra dialog button sets NullableTime
 * back to null. UpdateControlText alone turns the element's state into displayed text; it runs on
 * creation, on relevant property changes and after each dialog action. The open dialog is kept in
 * a field so Dispose can hide and release it.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using VALMETRO.App.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using R = VALMETRO.App.Android.Resource;
using AView = Android.Views.View;


[assembly :  ExportRenderer(typeof(NullableTimePicker), typeof(VALMETRO.App.Android.CustomRenderers.NullableTimePickerRenderer))]
namespace VALMETRO.App.Android.CustomRenderers
{
    public class NullableTimePickerRenderer : ViewRenderer<NullableTimePicker, EditText>
    {
        /// <summary>
        /// Dialog from the latest ShowTimePicker call, cleared after a time is set or on dispose.
        /// </summary>
        TimePickerDialog pickerDialog;

        public NullableTimePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<NullableTimePicker> e)
        {
            base.OnElementChanged(e);

            // The native control is built only on first attach; a later element swap keeps the
            // existing EditText and its handlers.
            if (e.OldElement == null && e.NewElement != null)
            {
                SetNativeControl(new EditText(Context));
                Control.Click += OnPickerClick;
                // With no key listener the field takes no typing, so its text comes only from the
                // dialog.
                Control.KeyListener = null;
                Control.FocusChange += OnPickerFocusChange;
                Control.Enabled = Element.IsEnabled;
                Control.SetBackgroundResource(R.Drawable.line_editor);
                // Horizontal padding is zeroed while the vertical padding is kept.
                Control.SetPadding(0, Control.PaddingTop, 0, Control.PaddingBottom);
                UpdateControlText();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Time, Format and NullableTime all feed the displayed text.
            if (e.PropertyName == Xamarin.Forms.TimePicker.TimeProperty.PropertyName ||
                e.PropertyName == Xamarin.Forms.TimePicker.FormatProperty.PropertyName ||
                e.PropertyName == NullableTimePicker.NullableTimeProperty.PropertyName)
            {
                UpdateControlText();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers and dialog exist only if OnElementChanged created the control.
            if (Control != null)
            {
                Control.Click -= OnPickerClick;
                Control.FocusChange -= OnPickerFocusChange;
                if (pickerDialog != null)
                {
                    pickerDialog.Hide();
                    pickerDialog.Dispose();
                    pickerDialog = null;
                }
            }

            base.Dispose(disposing);
        }

        void OnPickerFocusChange(object sender, AView.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                ShowTimePicker();
            }
        }

        void OnPickerClick(object sender, EventArgs e)
        {
            ShowTimePicker();
        }

        void ShowTimePicker()
        {
            // With no value the dialog opens at 00:00; NullableTime 14:30 opens it at hour 14,
            // minute 30.
            var time = Element.NullableTime ?? new TimeSpan(0);

            pickerDialog = CreateTimePickerDialog(time.Hours, time.Minutes);
            pickerDialog.Show();
        }

        TimePickerDialog CreateTimePickerDialog(int hourOfDay, int minute)
        {
            var dialog = new TimePickerDialog(Context, (o, e) =>
            {
                // Seconds are always zero, and NullableTime ends up equal to Time.
                Element.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);
                Element.NullableTime = Element.Time;
                UpdateControlText();
                // Focus is cleared on both the element and the EditText, so the focus handler can
                // open the dialog again when focus next arrives.
                Element.SetValueFromRenderer(VisualElement.IsFocusedProperty, false);
                Control.ClearFocus();
                pickerDialog = null;
            }, hourOfDay, minute, true);

            // add clear
            dialog.SetButton2(VALMETRO.App.Resources.Buttons.KeyboardClear, (sender, e) =>
            {
                Element.NullableTime = null;
                UpdateControlText();
            });

            return dialog;
        }


        void UpdateControlText()
        {
            var model = Element;
            if (model != null)
            {
                // The time is added to today's date and formatted; 9:05 with format "HH:mm" gives
                // "09:05". With no value the PlaceHolder is shown.
                var text = model.NullableTime.HasValue ? DateTime.Today.Add(model.NullableTime.Value).ToString(model.Format) : model.PlaceHolder;
                // Text is assigned only when it differs from the current text.
                if (!String.Equals(text, Control.Text))
                {
                    Control.Text = text;
                }
            }
        }
    }
}
