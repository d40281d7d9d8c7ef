using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrilaLin.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Copies the items into a new collection; null stays null, which callers check for.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return items == null ? null : new ObservableCollection<T>(items);
        }
    }
}
