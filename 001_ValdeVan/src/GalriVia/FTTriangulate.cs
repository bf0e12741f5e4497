/*
 * Triangulates a possibly concave polygon into a flat list of points in which each three
 * consecutive points form one triangle. Process runs the plain ear clipper and also a second route
 * that cuts the polygon with diagonal and horizontal hatching lines into sub-polygons and
 * ear-clips each one; the second result is kept when it has at least as many points. That route
 * runs GetPolygonEdgesEnclosedByHatchingLines to group the edges crossed by the hatching lines. It
 * then loops FindCorrectEdgeOrder, TransformIndexListsToPolylines and MergePolylineLists over one
 * shared list of edge-index lists until that list is empty or an iteration cap is reached. Most
 * steps catch exceptions and return whatever they have built so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace GalriVia
{
    /// <summary>
    /// Point2D
    /// </summary>
    public class PolygonPoint2D
    {
        /// <summary>
        ///  X座標
        /// </summary>
        private double _x;
        /// <summary>
        /// Y座標
        /// </summary>
        private double _y;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public PolygonPoint2D(double x, double y)
        {
            Set(x, y);
        }

        // The names DxfConverter.cs calls GetX and GetY by.
        public double _f45bd_() { return GetX(); }
        public double _f45be_() { return GetY(); }

        /// <summary>
        ///  X座標取得
        /// </summary>
        /// <returns>X座標</returns>
        public double GetX()
        {
            return _x;
        }

        /// <summary>
        /// Y座標取得
        /// </summary>
        /// <returns>Y座標</returns>
        public double GetY()
        {
            return _y;
        }

        /// <summary>
        /// Set function sets both _x &_y
        /// </summary>
        /// <param name="x">値１</param>
        /// <param name="y">値２</param>
        public void Set(double x, double y)
        {
            _x = x;
            _y = y;
        }
    }

    /// <summary>
    /// 凹形状多角形の三角形分割を行うクラス。
    /// パスのプロパティ「封筒回転方向」はサポートしていない。
    /// </summary>
    public static class FTTriangulate
    {
        /// <summary>
        /// 凹形状多角形を分割して凸型多角形リストを作成する
        /// </summary>
        /// <returns>true：成功/false：失敗</returns>
        public static bool Process(List<PolygonPoint2D> contour, out List<PolygonPoint2D> result)
        {
            // result is set to an empty list first, so the out parameter has a value even when an
            // exception reaches the catch and false is returned.
            result = new List<PolygonPoint2D>();
            try
            {
                List<PolygonPoint2D> resultWithOriginalility;
                // 標準の三角形分割を実行。
                FTCompatibleTriangulate.Process(contour, out resultWithOriginalility);
                List<PolygonPoint2D> resultWithoutOriginalility;
                // The hatching route wins only if it completes and yields at least as many points,
                // and so triangles, as the plain ear clipper. Otherwise the plain result is
                // returned as it stands, and the method reports true.
                if (TriangulatePolyline(contour, out resultWithoutOriginalility))
                {
                    if (resultWithoutOriginalility.Count >= resultWithOriginalility.Count)
                    {
                        result = resultWithoutOriginalility;
                        return true;
                    }
                }
                result = resultWithOriginalility;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 新規の三角形分割アルゴリズムを使って三角形分割を行う
        /// </summary>
        /// <param name="result">三角形リスト</param>
        /// <returns>true：成功/false：失敗</returns>
        private static bool TriangulatePolyline(List<PolygonPoint2D> contour, out List<PolygonPoint2D> result)
        {
            // Starting empty means an exception during conversion or hatching still leaves a valid
            // empty list for Process to compare.
            result = new List<PolygonPoint2D>();
            try
            {
                // Create a list of points based on the input list.
                List<Point2D> points = new List<Point2D>();
                foreach (PolygonPoint2D point in contour)
                {
                    // The hatching polyline works on Point2D, so the input points are copied into
                    // that type; the sub-polygons are copied back to PolygonPoint2D below.
                    points.Add(new Point2D(point.GetX(), point.GetY()));
                }

                // Create a polyline which corresponds to the
                // originalpath and replace all intersections
                // with the hatching lines so that they become
                // corners of the polylines.
                FTHatchingPolyline originalPolyline = new FTHatchingPolyline(points.ToArray());
                originalPolyline.m_SortClockwise = true;
                foreach (FTHatchingPolyline polyline in DetermineValidPolygonsViaHatching(originalPolyline))
                {
                    List<PolygonPoint2D> localResult = new List<PolygonPoint2D>();
                    foreach (Point2D point in polyline.Points)
                    {
                        localResult.Add(new PolygonPoint2D(point.X, point.Y));
                    }
                    List<PolygonPoint2D> decomp = new List<PolygonPoint2D>();
                    // Each sub-polygon is ear-clipped on its own and its triangles are appended. A
                    // sub-polygon the clipper cannot finish contributes nothing, not even its
                    // partial triangles, because decomp is copied only on success.
                    if (FTCompatibleTriangulate.Process(localResult, out decomp))
                    {
                        foreach (PolygonPoint2D element in decomp)
                        {
                            result.Add(element);
                        }
                    }
                }
                // Returns true even when no sub-polygon produced triangles. Process keeps such an
                // empty list only when the plain result is empty as well.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ハッチングラインを作成して、有効な多角形（＝ポリライン）の集合を作る
        /// </summary>
        /// <param name="originalPolyline">元のポリラインオブジェクトを指す</param>
        /// <returns>複数のポリラインがあり、それぞれがオリジナルのポリラインに内包されているポリライン集合</returns>
        private static List<FTHatchingPolyline> DetermineValidPolygonsViaHatching(FTHatchingPolyline originalPolyline)
        {
            List<FTHatchingPolyline> result = new List<FTHatchingPolyline>();
            // Only the clone goes through ReplaceAllIntersectionsWithPolygonPoints, and every edge
            // index pair built later refers to the clone's vertices. The hatching lines are
            // computed from the unmodified original.
            FTHatchingPolyline originalPolylineClone = originalPolyline.Clone();
            try
            {
                if (!originalPolylineClone.ReplaceAllIntersectionsWithPolygonPoints())
                {
                    // When the replacement reports false, the original polyline is passed on whole
                    // as the only sub-polygon.
                    result.Add(originalPolyline);
                }
                else
                {
                    List<FTHatchingShape> hatching = CalculateHatchingLines(originalPolyline);
                    // 多角形の辺を取得する(要素１には辺の始点インデクスが入る。要素２には辺の終点インデクスが入る)
                    List<List<EdgeVertexIndexPair>> polygonVertexIndexesList =
                        GetPolygonEdgesEnclosedByHatchingLines(originalPolylineClone, hatching);
                    // 多角形作成を調整する（辺の順番を入れ替える）
                    int maxIterate = polygonVertexIndexesList.Count * 4;
                    int it = 0;
                    // Each pass reorders every edge list into chains, turns every list that closes
                    // into a polyline (removing the list or its consumed prefix), then merges two
                    // lists. The cap of four passes per initial list ends the loop when some lists
                    // never close; those lists produce no polyline.
                    while (polygonVertexIndexesList.Count > 0 && it < maxIterate)
                    {
                        ++it;
                        FindCorrectEdgeOrder(originalPolylineClone, polygonVertexIndexesList);
                        TransformIndexListsToPolylines(
                            originalPolylineClone, polygonVertexIndexesList, result);
                        MergePolylineLists(originalPolylineClone, polygonVertexIndexesList);
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// ハッチング生成クラスを使用して、ハッチング用の図形リストを作成する
        /// </summary>
        /// <param name="originalPolyline">多角形</param>
        /// <returns>ハッチング用の図形</returns>
        private static List<FTHatchingShape> CalculateHatchingLines(FTHatchingPolyline originalPolyline)
        {
            // Diagonal lines are robust, however the diagonal lines could fail with very
            // big sample shapes. Unified use of diagonal lines would be desirable.
            // horizontal and diagonal lines are always rendered to avoid rendering fatals.
            List<FTHatchingShape> hatchingLines = new List<FTHatchingShape>();
            try
            {
                // ハッチング系オブジェクトを使って計算
                Hatching hatching = new Hatching();
                // ハッチングを生成できるように閾値を緩める
                hatching.m_GenerateMaximum = hatching.m_GenerateMaximum * 2;
                // 輪郭
                HatchingOutline outline = new HatchingOutline();
                outline.Outline.Add(originalPolyline);
                // ひし形
                List<FTHatchingShape> diagonalHatching = new List<FTHatchingShape>();
                // Two sets of lines are produced from the same outline, one at 45 degrees and one
                // at 0 degrees, with the same third argument. Both AddRange calls run only after
                // both CreateHatching calls succeed, so an exception in either returns an empty
                // list. Otherwise the diagonal lines come first in the result.
                diagonalHatching = hatching.CreateHatching(outline, 45.0, 4.0);
                // 水平線
                List<FTHatchingShape> horizontalHatching = new List<FTHatchingShape>();
                horizontalHatching = hatching.CreateHatching(outline, 0.0, 4.0);
                hatchingLines.AddRange(diagonalHatching);
                hatchingLines.AddRange(horizontalHatching);
            }
            catch (Exception)
            {
            }

            return hatchingLines;
        }

        /// <summary>
        /// ハッチングラインで囲まれたポリラインの辺を取得する
        /// </summary>
        /// <param name="polyline">ポリラインオブジェクト</param>
        /// <param name="hatchingLines">ハッチングラインリスト</param>
        /// <returns>
        /// タプルのリスト
        /// 要素１には辺の始点インデクスが入る
        /// 要素２には辺の終点インデクスが入る
        /// </returns>
        private static List<List<EdgeVertexIndexPair>> GetPolygonEdgesEnclosedByHatchingLines(
            FTHatchingPolyline polyline, List<FTHatchingShape> hatchingLines)
        {
            List<List<EdgeVertexIndexPair>> polygonVertexIndexesList = new List<List<EdgeVertexIndexPair>>();
            try
            {
                // A hatching line for which IdentifyIntersectingEdges reports true yields two
                // crossed edges as start/end vertex index pairs. Lines it rejects are ignored.
                for (int i = 0; i < hatchingLines.Count; ++i)
                {
                    int firstEdgeStartVertexIndex;
                    int firstEdgeEndVertexIndex;
                    int secEdgeStartVertexIndex;
                    int secEdgeEndVertexIndex;
                    if (polyline.IdentifyIntersectingEdges(hatchingLines[i],
                        out firstEdgeStartVertexIndex, out firstEdgeEndVertexIndex,
                        out secEdgeStartVertexIndex, out secEdgeEndVertexIndex))
                    {
                        bool intersectionAppended = false;

                        // resort found edges
                        for (int j = 0; j < polygonVertexIndexesList.Count && !intersectionAppended; ++j)
                        {
                            EdgeVertexIndexPair firstEdge = new EdgeVertexIndexPair(firstEdgeStartVertexIndex, firstEdgeEndVertexIndex);
                            EdgeVertexIndexPair secondEdge = new EdgeVertexIndexPair(secEdgeStartVertexIndex, secEdgeEndVertexIndex);

                            if (polygonVertexIndexesList[j].Contains(firstEdge))
                            {
                                if (!polygonVertexIndexesList[j].Contains(secondEdge))
                                {
                                    polygonVertexIndexesList[j].Add(secondEdge);
                                }
                                intersectionAppended = true;
                            }
                            else if (polygonVertexIndexesList[j].Contains(secondEdge))
                            {
                                if (!polygonVertexIndexesList[j].Contains(firstEdge))
                                {
                                    polygonVertexIndexesList[j].Add(firstEdge);
                                }
                                intersectionAppended = true;
                            }
                        }

                        // No existing list shares an edge with this pair, so the pair starts a new
                        // group.
                        if (!intersectionAppended)
                        {
                            List<EdgeVertexIndexPair> newList = new List<EdgeVertexIndexPair>();
                            newList.Add(new EdgeVertexIndexPair(firstEdgeStartVertexIndex, firstEdgeEndVertexIndex));
                            newList.Add(new EdgeVertexIndexPair(secEdgeStartVertexIndex, secEdgeEndVertexIndex));
                            polygonVertexIndexesList.Add(newList);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return polygonVertexIndexesList;
        }

        /// <summary>
        /// ハッチングラインで囲まれたポリラインのインデクス集合に対して、
        /// 正しい辺の順番となるよう調整する
        /// </summary>
        /// <param name="polyline">ポリライン</param>
        /// <param name="polygonVertexIndexesList">調整対象の、ハッチングラインで囲まれたポリラインのインデクス集合</param>
        private static void FindCorrectEdgeOrder(
            FTHatchingPolyline polyline,
            List<List<EdgeVertexIndexPair>> polygonVertexIndexesList)
        {
            try
            {
                // 精度3桁で各点が等しいかをチェックする
                Point2DComparer comparer = new Point2DComparer(3);
                // For each list, the edges are walked in order, and an edge whose start point
                // equals the end of edge j is pulled forward to position j + 1. This turns the
                // list into a connected chain as far as its edges allow.
                for (int i = 0; i < polygonVertexIndexesList.Count; ++i)
                {
                    for (int j = 0; j < polygonVertexIndexesList[i].Count - 1; ++j)
                    {
                        // 前の辺の終点を配列にセットする
                        Point2D edgeEnd = polyline.vertex(polygonVertexIndexesList[i][j].Second);

                        // 調整対象の辺の始点座標が現在の辺の終点座標と等しいかどうかチェック
                        List<int> equalVertices = new List<int>();
                        // Only edges after j are searched, because edges up to j are already
                        // placed in the chain.
                        for (int k = j + 1; k < polygonVertexIndexesList[i].Count; ++k)
                        {
                            if (comparer.Compare(edgeEnd,
                                polyline.vertex(polygonVertexIndexesList[i][k].First)) == 0)
                            {
                                equalVertices.Add(k);
                            }
                        }

                        int insertPos = -1;
                        // A single candidate that is already at j + 1 needs no move, so insertPos
                        // stays -1.
                        if (equalVertices.Count == 1)
                        {
                            if (equalVertices[0] > j + 1)
                            {
                                insertPos = equalVertices[0];
                            }
                        }
                        else if (equalVertices.Count > 1)
                        {
                            // With several candidates starting at the same point, the one whose
                            // Math.Acos angle against edge j is smallest and above zero is chosen.
                            // An angle of exactly 0 is skipped, and a NaN result fails both
                            // comparisons. If no candidate qualifies, minIdx stays 0 and nothing
                            // moves.
                            Point2D edgeVec1 = polyline.vertex(polygonVertexIndexesList[i][j].Second)
                                               - polyline.vertex(polygonVertexIndexesList[i][j].First);
                            double min = 99999;
                            int minIdx = 0;

                            for (int k = 0; k < equalVertices.Count; ++k)
                            {
                                Point2D edgeVec2 = polyline.vertex(polygonVertexIndexesList[i][equalVertices[k]].Second)
                                                   - polyline.vertex(polygonVertexIndexesList[i][equalVertices[k]].First);
                                double angle = Math.Acos((edgeVec1 * edgeVec2)
                                                         / (edgeVec1.Length * edgeVec2.Length));
                                if (angle > 0 && angle < min)
                                {
                                    min = angle;
                                    minIdx = equalVertices[k];
                                }
                            }
                            if (minIdx > j + 1)
                            {
                                insertPos = minIdx;
                            }
                        }

                        if (insertPos > -1)
                        {
                            // The chosen edge is moved rather than swapped: it is removed and
                            // reinserted directly after edge j, so the edges between them shift
                            // back by one.
                            EdgeVertexIndexPair temp = polygonVertexIndexesList[i][insertPos];
                            polygonVertexIndexesList[i].RemoveAt(insertPos);
                            polygonVertexIndexesList[i].Insert(j + 1, temp);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// インデクス集合に含まれるインデクスを使って、ハッチングラインで囲まれた
        /// 閉じたポリラインを作成し、結果リストに追加する
        /// </summary>
        /// <param name="polyline">ポリライン</param>
        /// <param name="polygonVertexIndexesList">インデクス集合</param>
        private static void TransformIndexListsToPolylines(
            FTHatchingPolyline polyline,
            List<List<EdgeVertexIndexPair>> polygonVertexIndexesList,
            List<FTHatchingPolyline> polylines)
        {
            try
            {
                // i advances only when list i does not close. After a closure, i stays put so that
                // the shortened list, or the list that moved into its slot, is examined next. it
                // limits total attempts to four per list present on entry.
                int maxIterate = polygonVertexIndexesList.Count * 4;
                for (int it = 0, i = 0; i < polygonVertexIndexesList.Count && it < maxIterate; ++it)
                {
                    // 辺のリストから多角形を作成する(作成失敗しているかどうかは、
                    // （クロスポイントを閉じている座標にしているか、ベクトルは同値かどうか）でチェック
                    // 今のところ、スナップポイントサポートなし
                    int ktmax = 0;
                    // When list i closes at edge ktmax, the start and end points of edges 0 to
                    // ktmax are collected, so every shared joint appears twice until
                    // EraseConsecutiveDuplicates drops the repeat. For example, edges
                    // (0,1),(1,5),(5,0) give vertices 0,1,1,5,5,0, reduced to 0,1,5,0.
                    if (IsClosedPolygon(polyline, polygonVertexIndexesList[i], out ktmax))
                    {
                        // create polygon
                        List<Point2D> polygon = new List<Point2D>();
                        for (int k = 0; k <= ktmax; ++k)
                        {
                            polygon.Add(polyline.vertex(polygonVertexIndexesList[i][k].First));
                            polygon.Add(polyline.vertex(polygonVertexIndexesList[i][k].Second));
                        }
                        EraseConsecutiveDuplicates(polygon);
                        polylines.Add(new FTHatchingPolyline(polygon.ToArray()));
                        // ここに来たときは、作成可能な多角形関数の最後の辺が入っている時。
                        // そのため、処理リストから該当する多角形インデクス集合を削除し、次を処理する
                        if (ktmax == (polygonVertexIndexesList[i].Count - 1))
                        {
                            polygonVertexIndexesList.RemoveAt(i);
                        }
                        else
                        {
                            //
                            // To avoid an error case the entries of one indexlist were added
                            // to another one in the cases where they share the same edges.
                            // So here just the number of found edges needs to be deleted from
                            // the indexlist.
                            //
                            polygonVertexIndexesList[i].RemoveRange(0, ktmax + 1);
                        }
                    }
                    else
                    {
                        // 今回容認ポリゴンが作られなかった場合、次のインデクス集合の処理に移る
                        ++i;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 閉じた多角形とみなせるかチェックする
        /// </summary>
        /// <param name="polyline">ポリラインオブジェクト</param>
        /// <param name="vertexIndexesList">ハッチングラインで囲まれたポリラインのインデクス集合</param>
        /// <param name="lastIndex">閉じた多角形と認められた場合、閉じたインデクス位置が返される</param>
        /// <returns>true：閉じた多角形と認められる/false：閉じた多角形ではない</returns>
        private static bool IsClosedPolygon(
            FTHatchingPolyline polyline,
            List<EdgeVertexIndexPair> vertexIndexesList,
            out int lastIndex)
        {
            // lastIndex defaults to the final edge, which is the value for a list that closes only
            // at its end. It is left at that value when false is returned.
            lastIndex = vertexIndexesList.Count - 1;
            try
            {
                // An empty list throws on index 0, and the catch reports it as not closed.
                Point2D first = polyline.vertex(vertexIndexesList[0].First);
                Point2DComparer comparer = new Point2DComparer(3);
                Point2D curEnd;
                Point2D nextStart;
                // Every edge must end where the next one starts, within three decimal places. The
                // first gap returns false.
                for (int i = 0; i < vertexIndexesList.Count - 1; ++i)
                {
                    // Points should be equal to create a closed polygon!
                    curEnd = polyline.vertex(vertexIndexesList[i].Second);
                    nextStart = polyline.vertex(vertexIndexesList[i + 1].First);
                    if (comparer.Compare(curEnd, nextStart) != 0)
                    {
                        return false;
                    }

                    // Let snap to the first vertex a closed polygon.
                    if (i > 0)
                    {
                        // From the second joint on, the end of edge i + 1 is also tested against
                        // the start of edge 0, so a list that loops back early closes with its
                        // first i + 2 edges. Because i = 0 is excluded, the shortest early closure
                        // is three edges, with lastIndex = 2.
                        Point2D curNextEnd = polyline.vertex(vertexIndexesList[i + 1].Second);
                        if (comparer.Compare(first, curNextEnd) == 0)
                        {
                            lastIndex = i + 1;
                            return true;
                        }
                    }
                }
                // Without an early closure, the end of the last edge must return to the start of
                // the first edge.
                curEnd = first;
                nextStart = polyline.vertex(vertexIndexesList[vertexIndexesList.Count - 1].Second);
                if (comparer.Compare(curEnd, nextStart) != 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ポイントリスト内部にある同値ポイントを削除する
        /// </summary>
        /// <param name="pointList">ポイントリスト</param>
        private static void EraseConsecutiveDuplicates(List<Point2D> pointList)
        {
            try
            {
                int i = 0;
                // original value was too greater and produced combined lines. Now we use a
                // smaller one which is sufficient for our purposes. since the motion manager
                // does not offer IEEE arithmetic.
                double proximity = 0.001;
                // Each point is compared with its successor, within 0.001 on both axes. On a match
                // the successor is removed and i stays, so a run of near-equal points collapses to
                // its first point. The first and last points are never compared, so a closing
                // point equal to the start is kept.
                while (i < pointList.Count - 1)
                {
                    if (Math.Abs(pointList[i].X - pointList[i + 1].X) <= proximity &&
                        Math.Abs(pointList[i].Y - pointList[i + 1].Y) <= proximity)
                    {
                        pointList.RemoveAt(i + 1);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ハッチングラインで囲まれたポリラインのインデクス集合に対して、有効な
        /// 図形を作るために一旦一つのポリラインの辺リストにまとめる
        /// </summary>
        /// <param name="polyline">ポリラインオブジェクト</param>
        /// <param name="polygonVertexIndexesList">調整対象の、ハッチングラインで囲まれたポリラインのインデクス集合</param>
        private static void MergePolylineLists(
            FTHatchingPolyline polyline,
            List<List<EdgeVertexIndexPair>> polygonVertexIndexesList)
        {
            // Merging needs two lists. GetMatchingEdgeLists falls back to lists 0 and 1 when no
            // joint is shared, so every call with two or more lists merges exactly one pair.
            if (polygonVertexIndexesList.Count < 2)
            {
                return;
            }
            try
            {
                int firstIndex;
                int secondIndex;
                GetMatchingEdgeLists(polyline, polygonVertexIndexesList, out firstIndex, out secondIndex);
                // Edges of the second list are appended to the first in their order, skipping
                // edges already present, and the second list is removed. firstIndex is always
                // below secondIndex, so the removal does not shift the target list. The next
                // FindCorrectEdgeOrder pass rechains the combined list.
                for (int i = 0; i < polygonVertexIndexesList[secondIndex].Count; ++i)
                {
                    // Insert only if the edge is not included in the first list
                    EdgeVertexIndexPair temp = polygonVertexIndexesList[secondIndex][i];
                    if (!polygonVertexIndexesList[firstIndex].Contains(temp))
                    {
                        polygonVertexIndexesList[firstIndex].Add(temp);
                    }
                }
                polygonVertexIndexesList.RemoveAt(secondIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ハッチングラインで囲まれたポリラインのインデクス集合のうち、合併してよいものを探り出す
        /// </summary>
        /// <param name="polyline">ポリラインオブジェクト</param>
        /// <param name="polygonVertexIndexesList">ハッチングラインで囲まれたポリラインのインデクス集合</param>
        /// <param name="firstIndex">結合先位置情報</param>
        /// <param name="secondIndex">結合元位置情報</param>
        private static void GetMatchingEdgeLists(
            FTHatchingPolyline polyline,
            List<List<EdgeVertexIndexPair>> polygonVertexIndexesList,
            out int firstIndex, out int secondIndex)
        {
            // These defaults stand when no pair of lists shares a joint or when an exception
            // occurs.
            firstIndex = 0;
            secondIndex = 1;
            try
            {
                Point2DComparer comparer = new Point2DComparer(3);
                // Returns the first pair i < k, in list order, where the end of some edge in list
                // i equals the start of some edge in list k within three decimal places. Only that
                // direction is tested; list k ending where list i starts is not detected.
                for (int i = 0; i < polygonVertexIndexesList.Count - 1; ++i)
                {
                    for (int j = 0; j < polygonVertexIndexesList[i].Count; ++j)
                    {
                        Point2D prevEnd = polyline.vertex(polygonVertexIndexesList[i][j].Second);
                        for (int k = i + 1; k < polygonVertexIndexesList.Count; ++k)
                        {
                            for (int l = 0; l < polygonVertexIndexesList[k].Count; ++l)
                            {
                                Point2D nextStart = polyline.vertex(polygonVertexIndexesList[k][l].First);
                                if (comparer.Compare(prevEnd, nextStart) == 0)
                                {
                                    firstIndex = i;
                                    secondIndex = k;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Simple class to save to indexes for the edges of the polygons.
        /// <summary>
        /// タプル構造
        /// </summary>
        class EdgeVertexIndexPair
        {
            /// <summary>
            /// プロパティ：First
            /// </summary>
            public int First
            {
                get;
                private set;
            }

            /// <summary>
            /// プロパティ： Second
            /// </summary>
            public int Second
            {
                get;
                private set;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="first">タプル要素１</param>
            /// <param name="second">タプル要素２</param>
            public EdgeVertexIndexPair(int first, int second)
            {
                First = first;
                Second = second;
            }

            /// <summary>
            /// 強制的にタプルの反転を行うメソッド
            /// </summary>
            public void ForceInvert()
            {
                int tmp = First;
                First = Second;
                Second = tmp;
            }

            /// <summary>
            /// 等価メソッド
            /// </summary>
            /// <param name="obj">比較オブジェクト</param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                if (this == obj)
                {
                    return true;
                }

                EdgeVertexIndexPair p = obj as EdgeVertexIndexPair;
                if (p == null)
                {
                    return false;
                }

                // Equality compares both indices in order, so (3,4) and (4,3) are different edges.
                // The List.Contains calls in the grouping and merging code depend on this.
                return (First == p.First) && (Second == p.Second);
            }

            /// <summary>
            /// ハッシュコード作成メソッド
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                // XOR is symmetric, so (3,4) and (4,3) get the same hash even though Equals tells
                // them apart. Equal pairs still always hash alike.
                return First.GetHashCode() ^ Second.GetHashCode();
            }
        }
    }
}
