/*
 * Shows a NullableDatePicker as a read-only Android text box that opens a date dialog on click or
 * on gaining focus. OnElementChanged builds the native box once, OnElementPropertyChanged and the
 * dialog buttons keep its text in step through UpdateControlText, and Dispose detaches the
 * handlers and closes any open dialog. The dialog's Done button writes the picked date to
 * NullableDate and its Clear button sets it to null, which makes the box show the placeholder.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using VALMETRO.App.Controls;
using Xamarin.Forms.Platform.Android;
using VALMETRO.App.Resources;
using R = VALMETRO.App.Android.Resource;
using ADialogInterface = Android.Content.IDialogInterface;
using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(NullableDatePicker), typeof(VALMETRO.App.Android.CustomRenderers.NullableDatePickerRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    public class NullableDatePickerRenderer : ViewRenderer<NullableDatePicker, EditText>
    {
        /// <summary>
        /// Start of the Unix epoch, since Android's DatePicker takes MinDate and MaxDate as
        /// milliseconds from it.
        /// </summary>
        private readonly static DateTime PickerBaseDate = new DateTime(year: 1970, month: 1, day: 1);
        /// <summary>
        /// The dialog being shown, read by the Done button to get the picked date and cleared on
        /// date set and on dispose.
        /// </summary>
        private global::Android.App.DatePickerDialog pickerDialog;

        public NullableDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NullableDatePicker> e)
        {
            base.OnElementChanged(e);
            if ((e.OldElement == null) && (e.NewElement != null))
            {
                SetNativeControl(new EditText(this.Context));
                this.Control.Click += OnPickerClick;
                // With no key listener the keyboard can't edit the text, so the date only changes
                // through the dialog.
                this.Control.KeyListener = null;
                this.Control.FocusChange += OnPickerFocusChange;
                this.Control.Enabled = Element.IsEnabled;
                this.Control.SetBackgroundResource(R.Drawable.line_editor);
                // Zeroes left and right padding but keeps the native top and bottom padding.
                this.Control.SetPadding(0, this.Control.PaddingTop, 0, this.Control.PaddingBottom);
                UpdateControlText();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if ((e.PropertyName == Xamarin.Forms.DatePicker.DateProperty.PropertyName) ||
                (e.PropertyName == Xamarin.Forms.DatePicker.FormatProperty.PropertyName) ||
                (e.PropertyName == NullableDatePicker.NullableDateProperty.PropertyName))
            {
                UpdateControlText();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.Control != null)
            {
                this.Control.Click -= OnPickerClick;
                this.Control.FocusChange -= OnPickerFocusChange;

                if (pickerDialog != null)
                {
                    pickerDialog.Hide();
                    pickerDialog.Dispose();
                    pickerDialog = null;
                }
            }

            base.Dispose(disposing);
        }

        private void OnPickerFocusChange(object sender, AView.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                ShowDatePicker();
            }
        }

        private void OnPickerClick(object sender, EventArgs e)
        {
            ShowDatePicker();
        }

        private void ShowDatePicker()
        {
            // With no date set, the dialog opens on today.
            var currentDate = Element.NullableDate ?? DateTime.Today;

            // Android months are zero-based, so March (3) goes in as 2.
            pickerDialog = CreateDatePickerDialog(currentDate.Year, currentDate.Month - 1, currentDate.Day);
            pickerDialog.Show();
        }

        private global::Android.App.DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            // The date-set callback writes Date, not NullableDate, then clears focus on both the
            // element and the box so a later focus gain can open the dialog again.
            var dialog = new global::Android.App.DatePickerDialog(this.Context, (o, e) =>
                {
                    var view = Element;
                    view.Date = e.Date;
                    ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedProperty, false);
                    this.Control.ClearFocus();
                    this.pickerDialog = null;
                }, year, month, day)
                {
                    DatePicker =
                    {
                        MinDate = GetMinDate(),
                        MaxDate = GetMaxDate()
                    }
                };
            dialog.SetButton(Buttons.KeyboardDone, (sender, args) =>
                {
                    Element.NullableDate = this.pickerDialog.DatePicker.DateTime;
                    UpdateControlText();
                });
            dialog.SetButton2(Buttons.KeyboardClear, (sender, args) =>
            {
                Element.NullableDate = null;
                UpdateControlText();
            });
            return dialog;
        }

        private void UpdateControlText()
        {
            var element = Element;
            if (element != null)
            {
                // A null date shows PlaceHolder, a set one is formatted with the element's Format
                // string, and the text is only assigned when it differs.
                var format = element.NullableDate.HasValue ? element.NullableDate.Value.ToString(element.Format) : element.PlaceHolder;
                if (!string.Equals(format, this.Control.Text))
                {
                    this.Control.Text = format;
                }
            }
        }
        private long GetMinDate()
        {
            // Milliseconds from PickerBaseDate, e.g. a MinimumDate one day after it gives
            // 86,400,000.
            return (long)(Element.MinimumDate - PickerBaseDate).TotalMilliseconds;
        }

        private long GetMaxDate()
        {
            return (long)(Element.MaximumDate - PickerBaseDate).TotalMilliseconds;
        }
    }
}
