using System;
using System.Collections.Generic;
using System.Linq;

namespace VALMETRO.Domain
{
    /// <summary>
    /// Extensions on LINQ computation 
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// Returns true if an enumeration is null or doesn't contain any element you may be interested in
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        /// <remarks>
        /// Extracted from ESS where this functionalty was missing was missing
        /// http://forums.asp.net/t/1683988.aspx?How+do+i+check+that+a+IEnumerable+is+empty+
        /// </remarks>
        public static bool IsNullOrEmpty<TSource>(this IEnumerable<TSource> source)
        {
            // Any() may start enumerating the source, so a lazy sequence can run once here.
            return (source == null || !source.Any());
        }

        /// <summary>
        /// Returns true if an enumeration is null or simply doesn't contain any element
        /// </summary>
        public static bool IsNullOrEmpty<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Also true when the collection has elements but none of them match the predicate.
            return (source == null || !source.Any(predicate));
        }
    }
}
