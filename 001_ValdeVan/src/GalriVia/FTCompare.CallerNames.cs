using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace GalriVia
{
    // The names under which callers use the helpers of FTCompare.cs; each forwards to the helper
    // declared at the same place of FTCompare.cs.
    public static partial class FTCompare
    {
        /// <summary>The sortable form of a label (its number padded), as CreateUniqueLabel.</summary>
        public static string NaturalKey(string label) { return CreateUniqueLabel(label); }

        /// <summary>NaturalComparer under the program's name.</summary>
        public static class NaturalStringOrder
        {
            public static int Compare(string x, string y) { return NaturalComparer.Compare(x, y); }
        }

        public static bool _f3bf1_(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool _f3bf1_(float x, float y) { return SymbolDoublesEqual(x, y); }
        public static bool _f3bf1_(double x, float y) { return SymbolDoublesEqual(x, y); }
        public static bool _f3bf1_(float x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool _f3bf1_(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool _f3bf1_(SizeD a, SizeD b) { return SymbolDoublesEqual(a, b); }
        public static bool _f4082_(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool _f4082_(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool _f4083_(double x) { return SymbolDoubleIsZero(x); }
        public static bool _f4083_(float x) { return SymbolDoubleIsZero(x); }
        public static bool _f4083_(SizeD s) { return SymbolDoubleIsZero(s); }
        public static bool _f4083_(PointD p) { return SymbolDoubleIsZero(p); }

        /// <summary>
        /// Whether two objects of one class hold equal values: public fields and readable
        /// properties are compared one by one, lists and dictionaries element by element. Two nulls
        /// are equal; objects of different classes are not.
        /// </summary>
        public static bool _f4089_(object o1, object o2)
        {
            return ValuesEqual(o1, o2, 0);
        }

        private static bool ValuesEqual(object o1, object o2, int depth)
        {
            if (ReferenceEquals(o1, o2))
                return true;
            if (o1 == null || o2 == null || o1.GetType() != o2.GetType())
                return false;
            Type t = o1.GetType();
            if (t.IsPrimitive || t.IsEnum || o1 is string || o1 is decimal || o1 is DateTime)
                return o1.Equals(o2);
            if (o1 is Color)
                return AreColorsSame((Color)o1, (Color)o2);
            if (o1 is IDictionary)
            {
                IDictionary d1 = (IDictionary)o1, d2 = (IDictionary)o2;
                if (d1.Count != d2.Count)
                    return false;
                foreach (object key in d1.Keys)
                {
                    if (!d2.Contains(key) || !ValuesEqual(d1[key], d2[key], depth + 1))
                        return false;
                }
                return true;
            }
            if (o1 is IEnumerable)
            {
                IEnumerator e1 = ((IEnumerable)o1).GetEnumerator(), e2 = ((IEnumerable)o2).GetEnumerator();
                while (true)
                {
                    bool m1 = e1.MoveNext(), m2 = e2.MoveNext();
                    if (m1 != m2)
                        return false;
                    if (!m1)
                        return true;
                    if (!ValuesEqual(e1.Current, e2.Current, depth + 1))
                        return false;
                }
            }
            if (depth > 8)
                return o1.Equals(o2);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!ValuesEqual(f.GetValue(o1), f.GetValue(o2), depth + 1))
                    return false;
            }
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0)
                    continue;
                if (!ValuesEqual(p.GetValue(o1, null), p.GetValue(o2, null), depth + 1))
                    return false;
            }
            return true;
        }
    }
}

namespace GalriVia
{
    // Further names under which the pieces FTCircuit.PageBorder.cs, FTCircuit.SnapPoints.cs, FTCircuit.SnapLineAndEditing.cs, FTCircuit.Graph.cs, FTShapes.cs and FTCircuit.TerminalsAndCables.cs
    // call the same helpers.
    public static partial class FTCompare
    {
        public static bool AreEqual(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool AreEqual(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool AreEqual(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p1, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive p2) { return SymbolComponentsEqual(p1, p2); }
        public static bool FuzzyComp(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool equal(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool equal(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool IsZero(double x) { return SymbolDoubleIsZero(x); }
        public static bool Intersect(PointD p1a, PointD p1b, PointD p2a, PointD p2b) { return XYIntersect(p1a, p1b, p2a, p2b); }
        public static double Distance2Line(PointD p, LineD l) { return SegmentDistance(p, l); }
        public static bool StringEquals(string a, string b, bool null_eq_empty = false) { return StringsEqual(a, b, null_eq_empty); }
        // FTComponent.SlotsAndGroups.cs, FTComponent.StateAndPosition.cs, FTComponent.GraphicsLayers.cs, XMLInOut.ReadComponent.cs and FTConvert.cs use these names for the same tolerance tests.
        public static bool Equal(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool Equal(float x, float y) { return SymbolDoublesEqual(x, y); }
        public static bool Equal(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool Equal(SizeD a, SizeD b) { return SymbolDoublesEqual(a, b); }
        public static bool EqualOrNull(double x) { return SymbolDoubleIsZero(x); }
        public static bool EQ(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool EQ(PointD a, PointD b) { return SymbolDoublesEqual(a, b); }
        public static bool IsEqual(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool FuzzyZero(double x, double y) { return SymbolDoublesEqual(x, y); }
        /// <summary>True when both buffers are null, or both hold the same bytes.</summary>
        public static bool BufferEqual64(byte[] a, byte[] b)
        {
            if (a == b) return true;
            if (a == null || b == null || a.Length != b.Length) return false;
            // Eight bytes are compared at a time, the rest one by one.
            int n = a.Length / 8;
            for (int i = 0; i < n; i++)
            {
                if (BitConverter.ToInt64(a, i * 8) != BitConverter.ToInt64(b, i * 8)) return false;
            }
            for (int i = n * 8; i < a.Length; i++)
            {
                if (a[i] != b[i]) return false;
            }
            return true;
        }
        public static bool SameColor(Color col1, Color col2) { return AreColorsSame(col1, col2); }
        public static bool DoubleEquals(double x, double y) { return SymbolDoublesEqual(x, y); }
        public static bool DoubleZero(double x) { return SymbolDoubleIsZero(x); }
        public static int VersionCompare(string v1, string v2) { return CompareVersionString(v1, v2); }
        public static bool IsColorEqual(Color col1, Color col2) { return AreColorsSame(col1, col2); }
        public static bool IsEqualColors(Color col1, Color col2) { return AreColorsSame(col1, col2); }
        public static bool ColorEquals(Color col1, Color col2) { return AreColorsSame(col1, col2); }
        public static bool IsNearly(double x, double y) { return SymbolDoublesEqual(x, y); }
    }
}
