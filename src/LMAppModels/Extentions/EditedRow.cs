/*
 * The grids' row commands act on the view model's SelectedItem, but by the time an edit ends (Enter, or a click in
 * another row) the grid has selected the next row. These run such a command on the row the edit was made in.
 */
using System.Windows.Controls;

namespace LMAppModels.Extentions
{
    public static class EditedRow
    {
        /// <summary>
        /// Selects the row (the grid's SelectedItem binding hands it to the view model), runs the command and puts
        /// the selection back.
        /// </summary>
        public static void Run(DataGrid grid, object row, Action command)
        {
            object selected = grid.SelectedItem;
            grid.SelectedItem = row;
            command();
            grid.SelectedItem = selected;
        }
    }
}
