// Stand-in for the Telerik UI for Xamarin autocomplete (not served here): the event data of a picked suggestion.
using System;

namespace Telerik.XamarinForms.Input.AutoComplete
{
    public class SuggestionItemSelectedEventArgs : EventArgs
    {
        public SuggestionItemSelectedEventArgs(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; }
    }
}
