/*
 * Holds one page of items plus the total count and the paging values derived from it.
 */
namespace Shared.Wrapper
{
    /// <summary>One page of a list; pages are numbered from 1.</summary>
    public class PaginatedList<T>
    {
        public List<T> Items { get; set; } = new();
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public int TotalCount { get; set; }
        /// <summary>
        /// Rounds up, so 25 items at size 10 give 3 pages; a PageSize of 0 or less gives 0 pages,
        /// so HasNextPage is false for pages numbered from 1.
        /// </summary>
        public int TotalPages => PageSize > 0 ? (int)Math.Ceiling(TotalCount / (double)PageSize) : 0;
        public bool HasPreviousPage => PageNumber > 1;
        public bool HasNextPage => PageNumber < TotalPages;
    }
}
