/*
 * Exception carrying the fixed message "Filter not assigned", nothing else.
 */
namespace Analysis
{
    using System;

    public class FilterNotAssignedException : Exception
    {
        public FilterNotAssignedException() : base("Filter not assigned")
        {
        }
    }
}
