using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// One group of a grouped list: its items, under the header Key.
    /// </summary>
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public Grouping(TKey key, IEnumerable<TItem> items)
            : base(items)
        {
            this.Key = key;
        }

        public TKey Key { get; }
    }
}
