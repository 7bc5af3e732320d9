using System;
using System.Collections.Generic;
using App.Data;
using DevExpress.XtraGrid;
using Matching;

namespace Analysis
{
    /// <summary>
    /// Makes the result grid views of a project (AnalysisWorkspace) with the project's grid
    /// preferences, and disposes of the grids it made when the project is disposed.
    /// </summary>
    public class DataResources : IDisposable
    {
        private readonly AnalysisPreferences preferences;
        private readonly List<GridControl> grids = new List<GridControl>();

        public DataResources(AnalysisPreferences preferences)
        {
            this.preferences = preferences;
        }

        /// <summary>
        /// A new grid with its view. The single grid of all duplicates can be edited (as the
        /// preferences allow); the grid that keeps only the longest row of each group is a result
        /// to read, so it is read-only.
        /// </summary>
        public GridViewAdapter CreateView(DeduplicationMode mode)
        {
            GridControl grid = new GridControl();
            GridViewAdapter view = new GridViewAdapter(grid);
            grid.MainView = view;
            view.OptionsView.ShowGroupPanel = preferences.GetFlag(AnalysisPreferences.Option.ShowGroupPanel);
            view.OptionsView.ShowIndicator = preferences.GetFlag(AnalysisPreferences.Option.ShowIndicator);
            view.OptionsView.ColumnAutoWidth = preferences.GetFlag(AnalysisPreferences.Option.ColumnAutoWidth);
            view.OptionsSelection.MultiSelect = preferences.GetFlag(AnalysisPreferences.Option.MultiSelect);
            view.OptionsCustomization.AllowSort = preferences.GetFlag(AnalysisPreferences.Option.AllowSorting);
            view.OptionsCustomization.AllowFilter = preferences.GetFlag(AnalysisPreferences.Option.AllowFiltering);
            view.OptionsBehavior.Editable = mode == DeduplicationMode.SingleGrid && preferences.GetFlag(AnalysisPreferences.Option.AllowEditing);
            int headerHeight = preferences.GetNumber(AnalysisPreferences.Option.ColumnPanelRowHeight);
            if (headerHeight > 0)
            {
                view.ColumnPanelRowHeight = headerHeight;
            }
            grids.Add(grid);
            return view;
        }

        public void Dispose()
        {
            foreach (GridControl grid in grids)
            {
                grid.Dispose();
            }
            grids.Clear();
        }
    }
}
