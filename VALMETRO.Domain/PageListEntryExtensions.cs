using System;
using System.Linq;

namespace VALMETRO.Domain
{
    /// <summary>
    /// Extension on <see cref="IQueryable{T}"/> for usage with <see cref="VALMETRO.Domain.PageListEntry" />.
    /// </summary>
    /// <remarks>
    /// PageListEntry is a model binder mapping used for paging
    /// </remarks>
    public static class PageListEntryExtensions
    {
        /// <summary>
        /// Extension on IQueryable to Select the items visible on the current page.
        /// </summary>
        /// <remarks>
        /// Developed in LFS
        /// </remarks>
        public static IQueryable<TProjectionItem> TakePage<TProjectionItem>(this IQueryable<TProjectionItem> me, PageListEntry page)
        {
            // The argument must not be null.
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // The constructor already clamps values to at least 1, so these range checks cannot
            // fail for instances made through it.
            if (page.PageNumber < 1)
            {
                throw new ArgumentOutOfRangeException("page", page.PageNumber, "PageNumber cannot be less than 1.");
            }

            if (page.PageSize < 1)
            {
                throw new ArgumentOutOfRangeException("page", page.PageSize, "PageSize cannot be less than 1.");
            }

            // A null query is returned as null and does not throw.
            if (me == null)
            {
                return me;
            }

            // Page 1 with int.MaxValue as size returns the query without Take or Skip.
            if (page.Unpaged)
            {
                return me;
            }

            // Page 3 with size 50 skips 100 items and takes 50. The int product can overflow for
            // very large page numbers.
            return (page.PageNumber == 1) ? me.Take(page.PageSize) : me.Skip((page.PageNumber - 1) * page.PageSize).Take(page.PageSize);
        }
    }
}
