namespace VALMETRO.Domain {
    using System;

    /// <summary>
    /// Represents a model binder model 
    /// </summary>
    public class PageListEntry {
        #region Fields

        /// <summary>
        /// Gets an instance of PageListEntry describing a normal sized page;
        /// </summary>
        public static readonly PageListEntry Default = new PageListEntry(1, 50);

        /// <summary>
        /// Gets an instance of PageListEntry describing a medium sized page;
        /// </summary>
        public static readonly PageListEntry Medium = new PageListEntry(1, 100);

        /// <summary>
        /// Gets an instance of PageListEntry describing a normal sized page;
        /// </summary>
        public static readonly PageListEntry Normal = new PageListEntry(1, 50);

        /// <summary>
        /// Gets an instance of PageListEntry describing a small sized page;
        /// </summary>
        public static readonly PageListEntry Small = new PageListEntry(1, 25);

        /// <summary>
        /// Gets an instance of PageListEntry describing a large sized page;
        /// </summary>
        public static readonly PageListEntry Large = new PageListEntry(1, 500);

        /// <summary>
        /// Gets an instance of PageListEntry describing a all records;
        /// </summary>
        public static readonly PageListEntry All = new PageListEntry(1, int.MaxValue);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PageListEntry class describing a page.
        /// </summary>
        /// <param name="pageNumber">PageNumber is one-based.</param>
        /// <param name="pageSize"></param>
        public PageListEntry(int pageNumber, int pageSize) {
            // Values below 1 are raised to 1, so PageNumber and PageSize are always at least 1.
            PageNumber = Math.Max(1, pageNumber);
            // For example, new PageListEntry(0, -5) becomes page 1 with size 1.
            PageSize = Math.Max(1, pageSize);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the current page of all records.
        /// </summary>
        public int PageNumber { get; }

        /// <summary>
        /// Gets the page size for the current page of all records.
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// Gets a value indicating if the current instance represents all records.
        /// </summary>
        public bool Unpaged { get { return this.PageNumber == All.PageNumber && this.PageSize == All.PageSize; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets a new PageListEntry with a different PageNumber.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public PageListEntry Page(int? page) { return new PageListEntry(page.GetValueOrDefault(1), PageSize); }

        /// <summary>
        /// Gets a new PageListEntry with a given PageNumber but with the PageSize from a given PageListEntry.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="fromPage"></param>
        /// <returns></returns>
        public static PageListEntry ToPage(int? page, PageListEntry fromPage = null) { return new PageListEntry(page.GetValueOrDefault(), (fromPage ?? Default).PageSize); }

        #endregion Methods
    }
}
