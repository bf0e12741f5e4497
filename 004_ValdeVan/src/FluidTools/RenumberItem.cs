using System;
using System.Collections.Generic;

namespace FluidTools
{
	/// <summary>
	/// An object to renumber with the rectangle it takes in the drawing: its id, left/top corner and size.
	/// Renumbering sorts these by the direction the user chose and then designates the objects in that order.
	/// </summary>
	public struct RenumberItem
	{
		/// <summary>
		/// The sort directions, in the order of the renumbering dialog's SortDirection: the first pair names the
		/// primary direction, the second one the order within a row or column.
		/// </summary>
		public enum RenumberDirection
		{
			_e51_,	// left to right, then top to bottom
			_e52_,	// left to right, then bottom to top
			_e53_,	// right to left, then top to bottom
			_e54_,	// right to left, then bottom to top
			_e55_,	// top to bottom, then left to right
			_e56_,	// top to bottom, then right to left
			_e57_,	// bottom to top, then left to right
			_e58_	// bottom to top, then right to left
		}

		public long ID;
		public double X;
		public double Y;
		public double Width;
		public double Height;

		public RenumberItem(long id, double x, double y, double width, double height)
		{
			ID = id;
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		/// <summary>
		/// The objects sorted in the given direction. Screen coordinates: y grows downwards. Objects with the same
		/// primary coordinate keep the order of the secondary one; the sort is stable.
		/// </summary>
		public static RenumberItem[] SortItems(RenumberItem[] items, RenumberDirection direction)
		{
			bool horizontal_first = direction <= RenumberDirection._e54_;
			bool primary_desc = direction == RenumberDirection._e53_ || direction == RenumberDirection._e54_ || direction == RenumberDirection._e57_ || direction == RenumberDirection._e58_;
			bool secondary_desc = direction == RenumberDirection._e52_ || direction == RenumberDirection._e54_ || direction == RenumberDirection._e56_ || direction == RenumberDirection._e58_;
			List<RenumberItem> list = new List<RenumberItem>(items);
			// a stable sort: the index breaks ties
			List<KeyValuePair<int, RenumberItem>> indexed = new List<KeyValuePair<int, RenumberItem>>();
			for (int i = 0; i < list.Count; i++)
				indexed.Add(new KeyValuePair<int, RenumberItem>(i, list[i]));
			indexed.Sort((a, b) =>
			{
				double pa = horizontal_first ? a.Value.X : a.Value.Y, pb = horizontal_first ? b.Value.X : b.Value.Y;
				double sa = horizontal_first ? a.Value.Y : a.Value.X, sb = horizontal_first ? b.Value.Y : b.Value.X;
				int c = primary_desc ? pb.CompareTo(pa) : pa.CompareTo(pb);
				if (c == 0)
					c = secondary_desc ? sb.CompareTo(sa) : sa.CompareTo(sb);
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			RenumberItem[] result = new RenumberItem[indexed.Count];
			for (int i = 0; i < indexed.Count; i++)
				result[i] = indexed[i].Value;
			return result;
		}
	}
}
