// Stands in for the SourceGrid2 grid library: Grid, the grid that stores its cells.
using SourceGrid2.Cells;

namespace SourceGrid2
{
    public class Grid : GridVirtual
    {
        /// <summary>The cell placed at (row, column), or null (also where a span covers the place).</summary>
        public ICell this[int row, int column]
        {
            get { return Rows[row].Cells[column]; }
            set
            {
                Rows[row].Cells[column] = value;
                if (value != null)
                    value.BindToGrid(this, new Position(row, column));
                Invalidate();
            }
        }

        public bool CustomSort { get; set; }

        public override ICellVirtual GetCell(int row, int column)
        {
            return this[row, column];
        }

        public void RemoveCell(int row, int column)
        {
            this[row, column] = null;
        }
    }
}
