/*
 * Orders rectangles for export. Arrange groups them into bands of similar centre coordinate, then
 * sorts by band and by position according to an ArrangeDir. The private level field carries the
 * band number between these steps, with 0 meaning not yet grouped, and the nested comparers read
 * it. Tools adds integer parsing that returns the type's MinValue on failure.
 */
using System;

namespace TelriBex
{
  public struct RectangleObject
  {
    public long ID;
    public double X; // Left
    public double Y; // Bottom
    public double W;
    public double H;
    private int level;


    public enum ArrangeDir {None=0, Left=1, Right=2, All=3, Down=4, Up=5, UpRight=6, UpLeft=7};

    /// <summary>
    /// Works on a copy of the struct array, so the caller's array is left unchanged, and null or
    /// empty input is returned as given. None, Left, Right and All band by CenterY; the other
    /// directions band by CenterX.
    /// </summary>
    public static RectangleObject[] Arrange(RectangleObject[] objects, ArrangeDir dir)
    {
      int n = (objects == null ? 0 : objects.Length);
      if (n == 0) return objects;
      bool primDirUp = true;

      if (dir == (ArrangeDir.Down) ||
                 dir == (ArrangeDir.Up) ||
                 dir == (ArrangeDir.UpRight) ||
                 dir == (ArrangeDir.UpLeft))
      {
        primDirUp = false;
      }

      RectangleObject[] result = (RectangleObject[])objects.Clone();
      int currentLevel = 1;
      if (primDirUp)
      {
        Array.Sort(result, new YUpSorter());
      }
      else
      {
        Array.Sort(result, new XSorter());
      }

      // Each pass starts a band at the first ungrouped rectangle in sorted order. ArrangeTube
      // always gives at least that rectangle a level, so every rectangle ends with a level of 1 or
      // more.
      for (int i = 0; i < n; i++)
      {
        if (result[i].level != 0) continue;
        // Stack elems. These are the ones whose rects are stacked above each other (or next to each other, if horizontal).
        const double tubeTolerance = 50.0;
        ArrangeTube(result, i, tubeTolerance, primDirUp, ref currentLevel);
      }

      // For each stack, sort stack elements according to extraction dir, then line-up, y-stack-up.
      Array.Sort(result, new DirectionSorter(dir));

      return result;
    }

    double CenterX
    {
      get { return this.X + this.W / 2.0; }
    }

    double CenterY
    {
      get { return this.Y + this.H / 2.0; }
    }

    public RectangleObject(long id, double x, double y, double w, double h) 
    {
      this.ID = id;
      this.X = x;
      this.Y = y;
      this.W = w;
      this.H = h;
      this.level = 0;

    }

    /// <summary>
    /// Picks the longest run of consecutive rectangles that lie within tolerance of a candidate
    /// centre near the start's, then gives every slot from start to the run's end the current
    /// level. For example, with tolerance 50 and centres 0, 30, 70 and 200, the best run from 0 is
    /// 0, 30, 70, centred on 30. Those three get the level, and 200 starts the next band.
    /// </summary>
    private static void ArrangeTube(RectangleObject[] objects, int start, double tolerance, bool horizontal, ref int level)
    {
      #region

      int n = objects.Length;
      int maxCount = 0;
      int tubeEnd = -1;

      double x0 = horizontal ? objects[start].CenterY : objects[start].CenterX;
      
      // Selects the optimal tube, i.e. the optimal set of higher objects.
      for(int i = start ; i < n; i++)
      {
        if (objects[i].level != 0) continue;
        double x = horizontal ? objects[i].CenterY : objects[i].CenterX;
        if (Math.Abs(x - x0) > tolerance) break;
        
        // Count number of higher objects and store end if count > max.
        int count = 0;
        bool listOfObjectsContinues = true;
        // Counts back from the candidate to start; a gap disqualifies the candidate, because the
        // run must reach start.
        for(int j = i; j >= start; j--)
        {
          if (Math.Abs((horizontal ? objects[j].CenterY : objects[j].CenterX) - x) > tolerance) 
          {
            listOfObjectsContinues = false;
            break;
          }
          count++;
        }

        // Extend by the following objects within the tolerance.
        if (listOfObjectsContinues)
        {
          int k = i;
          for(int j = i + 1; j < n; j++)
          {
            if (Math.Abs((horizontal ? objects[j].CenterY : objects[j].CenterX) - x) > tolerance) 
            {
              break;
            }
            count++;
            k = j;
          }
          if (count > maxCount)
          {
            maxCount = count;
            tubeEnd = k; // Store end position in objects of optimal tube.
          }
        }
      }

      for(int i = start; i <= tubeEnd; i++)
      {
        objects[i].level = level;
      }

      // Next level.
      level++;

      #endregion
    }

    /// <summary>
    /// Sorts by level first, with the level order reversed for Left, All, Up and UpLeft. Within a
    /// level it sorts by X for None, Left, Right and All, or by Y for the other directions. Each
    /// axis is ascending unless its decreasing flag is set.
    /// </summary>
    private class DirectionSorter : System.Collections.Generic.IComparer<RectangleObject>
    {
      ArrangeDir primDir;
      bool horizontal;
      bool sortXDecreasing;
      bool sortYDecreasing;

      public DirectionSorter(ArrangeDir dir)
      {
        primDir = dir;
        if (dir == ArrangeDir.None)
        {
          this.horizontal = true;
        }
        else if (dir == (ArrangeDir.Left))
        {
          this.horizontal = true;
          this.sortYDecreasing = true;
        }
        else if (dir == (ArrangeDir.Right))
        {
          this.horizontal = true;
          this.sortXDecreasing = true;
        }
        else if (dir == (ArrangeDir.All))
        {
          this.horizontal = true;
          this.sortXDecreasing = true;
          this.sortYDecreasing = true;
        }
        else if (dir == ArrangeDir.Down)
        {
          //primary dir choosed is not important in this case anymore
        }
        else if (dir == ArrangeDir.Up)
        {
          this.sortXDecreasing = true;
          //primary dir choosed is not important in this case anymore
        }
        else if (dir == (ArrangeDir.UpRight))
        {
          //primary dir choosed is not important in this case anymore
          this.sortYDecreasing = true;
        }
        else //dir == (ArrangeDir.UpLeft)
        {
          //primary dir choosed is not important in this case anymore
          this.sortXDecreasing = true;
          this.sortYDecreasing = true;
        }
      }

      #region IComparer<RectangleObject> Members

      public int Compare(RectangleObject o1, RectangleObject o2)
      {
        int dLevel = o1.level - o2.level;
        int dX = this.sortXDecreasing ? (int)(o2.X - o1.X) : (int)(o1.X - o2.X);
        int dY = sortYDecreasing ? (int)(o2.Y - o1.Y) : (int)(o1.Y - o2.Y);

        if (dLevel == 0)
        {
          if (horizontal)
          {
            // Differences are truncated to int, so X values less than 3 apart count as the same
            // column and fall back to Y.
            if (Math.Abs(dX) < 3) return dY;
            return dX;
          }
          else
          {
            if (Math.Abs(dY) < 3) return dX;
            return dY;
          }

        }

        if ((horizontal && sortYDecreasing) || (!horizontal && this.sortXDecreasing))
        {
          return -dLevel;
        }

        return dLevel;
      }

      #endregion

    }

    private class YUpSorter : System.Collections.Generic.IComparer<RectangleObject>
    {
      #region IComparer<RectangleObject> Members

      public int Compare(RectangleObject o1, RectangleObject o2)
      {
        // Ascending CenterY; truncation makes centres less than 1 apart compare equal.
        return (int)(o1.CenterY - o2.CenterY);
      }

      #endregion

    }

    private class XSorter : System.Collections.Generic.IComparer<RectangleObject>
    {
      #region IComparer<RectangleObject> Members

      public int Compare(RectangleObject o1, RectangleObject o2)
      {
        return (int)(o1.CenterX - o2.CenterX);
      }

      #endregion

    }

  }

  public class Tools
  {

    /// <summary>
    /// Returns int.MinValue for null, non-numeric or out-of-range text, so a caller gets the same
    /// value for a failure and for a genuine int.MinValue input.
    /// </summary>
    public static int String2Int(string str)
    {
      int intString;
      Boolean parseSuccess = int.TryParse(str, out intString);
      if (!parseSuccess) intString = int.MinValue;
      return intString;
    }

    public static int ParseInt(string str)
    {
      return String2Int(str);
    }

    public static long ParseLong(string str)
    {
      return StringToLong(str);
    }

    /// <summary>
    /// Follows the same rule, returning long.MinValue on failure.
    /// </summary>
    public static long StringToLong(string str)
    {
      long longValue;
      Boolean parseSuccess = long.TryParse(str, out longValue);
      if (!parseSuccess) longValue = long.MinValue;
      return longValue;
    }
  }
}
