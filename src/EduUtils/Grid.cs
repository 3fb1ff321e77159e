// EduUtils.GameUtil, the grid of the flow puzzle: GridRep reads its direct children as cells, row
// by row; a GridPoint is a cell's place, x the row and y the column.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
    public enum FlowColor
    {
        RED,
        GREEN,
        BLUE,
        YELLOW,
        ORANGE,
        PURPLE,
        PINK,
        CYAN
    }

    [System.Serializable]
    public struct GridPoint : System.IEquatable<GridPoint>
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static bool operator ==(GridPoint a, GridPoint b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(GridPoint a, GridPoint b) => !(a == b);
        public bool Equals(GridPoint other) => this == other;
        public override bool Equals(object obj) => obj is GridPoint other && this == other;
        public override int GetHashCode() => x * 397 ^ y;
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    /// <summary>
    /// A grid whose cells are the direct children of its object, row by row, width to a row.
    /// grid[x][y] is the cell in row x, column y; foreach goes over the cells in order.
    /// </summary>
    public class GridRep : MonoBehaviour, IEnumerable<GameObject>
    {
        /// <summary>Cells to a row; 0 takes the grid as square.</summary>
        public int width;

        public int Width => width > 0 ? width : Mathf.Max(1, Mathf.RoundToInt(Mathf.Sqrt(transform.childCount)));

        public int Height => (transform.childCount + Width - 1) / Width;

        /// <summary>Row x's cells (the last row may be short).</summary>
        public GameObject[] this[int x]
        {
            get
            {
                if (x < 0 || x >= Height)
                {
                    throw new System.ArgumentOutOfRangeException(nameof(x), "No row " + x + " in " + name);
                }
                int start = x * Width;
                int count = Mathf.Min(Width, transform.childCount - start);
                var row = new GameObject[count];
                for (int y = 0; y < count; y++)
                {
                    row[y] = transform.GetChild(start + y).gameObject;
                }
                return row;
            }
        }

        public GridPoint getPositionOfDirectChild(GameObject cell)
        {
            if (cell == null || cell.transform.parent != transform)
            {
                throw new System.ArgumentException("Not a cell of " + name, nameof(cell));
            }
            int index = cell.transform.GetSiblingIndex();
            return new GridPoint(index / Width, index % Width);
        }

        /// <summary>One step apart in exactly one of row and column.</summary>
        public bool isNeighbor(GridPoint a, GridPoint b)
        {
            return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) == 1;
        }

        public IEnumerator<GameObject> GetEnumerator()
        {
            foreach (Transform cell in transform)
            {
                yield return cell.gameObject;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
