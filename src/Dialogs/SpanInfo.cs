/*
 * Holds a duplicate finder, a project document, an offset and scale pair, and sorted and visible
 * flags, all fixed at construction and exposed as readonly fields.
 */
using App.Grid;
using Matching;

namespace Dialogs
{
    public class SpanInfo
    {
        public readonly DuplicateFinder Source;
        public readonly ProjectDocument Layout;
        public readonly float Offset;
        public readonly float Scale;
        public readonly bool IsSorted;
        public readonly bool IsVisible;
        
        public SpanInfo(DuplicateFinder source, ProjectDocument layout, float offset, float scale, bool isSorted, bool isVisible)
        {
            this.Source = source;
            this.Layout = layout;
            this.Offset = offset;
            this.Scale = scale;
            this.IsSorted = isSorted;
            this.IsVisible = isVisible;
        }
    }
}
