using System;

/// <summary>
/// One cell of XCPathFinding's grid, or an offset between two cells. Cells are numbered row by
/// row: index = y * MaxWidth + x.
/// </summary>
public class PathCell
{
    public static int MaxWidth;
    public static int MaxHeight;

    /// <summary>
    /// The eight neighbours' offsets, and the cost of a step to each (diagonals cost sqrt 2).
    /// </summary>
    public static PathCell[] NearCell = new PathCell[]
    {
        new PathCell(0, 1), new PathCell(1, 0), new PathCell(0, -1), new PathCell(-1, 0),
        new PathCell(1, 1), new PathCell(1, -1), new PathCell(-1, -1), new PathCell(-1, 1),
    };
    public static float[] NearCellDistance = new float[]
    {
        1f, 1f, 1f, 1f, 1.4142135f, 1.4142135f, 1.4142135f, 1.4142135f,
    };

    public int X;
    public int Y;
    public bool IsAvailable;

    public PathCell(int index, bool available)
    {
        X = (MaxWidth > 0) ? index % MaxWidth : index;
        Y = (MaxWidth > 0) ? index / MaxWidth : 0;
        IsAvailable = available;
    }

    public PathCell(int x, int y)
    {
        X = x;
        Y = y;
        IsAvailable = true;
    }

    public int Index
    {
        get { return GetIndex(X, Y); }
    }

    /// <summary>
    /// The straight-line length of this cell taken as an offset.
    /// </summary>
    public float Magnitude
    {
        get { return (float)Math.Sqrt(X * X + Y * Y); }
    }

    public static int GetIndex(int x, int y)
    {
        return y * MaxWidth + x;
    }

    public static PathCell operator +(PathCell a, PathCell b)
    {
        return new PathCell(a.X + b.X, a.Y + b.Y);
    }

    public static PathCell operator -(PathCell a, PathCell b)
    {
        return new PathCell(a.X - b.X, a.Y - b.Y);
    }
}
