using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

using GObject = FT_FunctionDiagram.GraphicObject;
using DsdTextBox = FT_FunctionDiagram._c324_;

namespace FT_FunctionDiagram
{
	partial class DsdDescriptionColumn : GObject
	{
		public DsdDescriptionColumn(bool initWithDefaultValues)
		{
			if(!initWithDefaultValues)
				return;

			// width of row is predefined, height is given by row
			SetWidth(Dsd.GetCurrent().GetDescriptionWidth());
		}

		public int GetNumberOfTextBoxes()
		{
			return Dsd.GetCurrent().GetNumberOfTextBoxes();
		}

		public void SetNumberOfTextBoxes(int n)
		{
			// count number of existing text boxes
			int numberOfTextBoxes = 0;
			if(GetSubObjects() != null)
			{
				foreach(var s in GetSubObjects())
					if(s is DsdTextBox)
						numberOfTextBoxes++;
			}

			DsdTextBox t = null;
			int i;

			if(n > numberOfTextBoxes)
			{
				// too few text boxes (new row's last text box is fairly wide, it will be adjusted below in this function)
				for(i = 0; i < n - numberOfTextBoxes; ++i)
				{
					t = new DsdTextBox();
					t.Create(GObject.TYPE_TEXTBOX, true);
					t.SetHeight(this.GetHeight());
					t.SetFont(GObject.SHARED_RESOURCES.GetFont("Arial", 16f, System.Drawing.FontStyle.Regular));
					t.SetPadding(2);
					t.SetTextFlags(GObject.ALIGN_LEFT | GObject.ALIGN_VCENTER);
					Add(t);
				}
			}
			else if(numberOfTextBoxes > n)
			{
				// too many text boxes (user has lowered the value for # text boxes in the settings dialog)
				for(i = numberOfTextBoxes - 1; i >= n; --i)
				{
					GObject c = GetSubObject(i);
					GetSubObjects().RemoveAt(i);
					if(c != null)
						c.Delete_GObject();
				}
			}

			// need to adjust width of new (and all other) text boxes; use cell proportions of row above (if it exists)
			DsdRow aboveRow = Dsd.GetCurrent().GetLastRow();
			// A row is never matched against itself; with no other row the cells are spread
			// evenly.
			if(aboveRow == GetSuper() as DsdRow)
				aboveRow = null;
			// With n = 0 this division and the last-cell step below fail, so n must be at least 1.
			double cellWidth = this.GetWidth() / n;
			double x = 0d;
			i = 0;
			if(GetSubObjects() != null)
			{
				foreach(var c in GetSubObjects())
				{
					if(c is DsdTextBox)
					{
						t = c as DsdTextBox;

						// adjust position and width of new text box, or of every other text box
						if(aboveRow != null)
						{
							// can use cell width from above row
							DsdTextBox aboveTextBox = aboveRow.GetDescriptionColumn().GetTextBox(i);
							t.SetX(aboveTextBox.GetX());
							t.SetTextWidth(aboveTextBox.GetWidth());
						}
						else
						{
							// above row unavailable; use default: divide width evenly between all text boxes
							t.SetX(x);
							t.SetTextWidth(cellWidth);
							// Even split example: width 300 and n = 3 gives cells at x 0, 100 and
							// 200, each 100 wide.
							x += cellWidth;
						}
						t.SetIndex(i); // position in row

						// update primitives
						t.UpdatePrimitives();
						i++;
					}
				}
			}

			// adjust width of last text box: avoid white space at right side of the row
			t.SetTextWidth(GetWidth() - t.GetX());
		}

		// returns the text box at the given position in the row
		public DsdTextBox GetTextBox(int pos)
		{
			// Text boxes are looked up by sub-object position, so this matches the cell index only
			// while the column holds nothing but text boxes.
			return GetSubObject(pos) as DsdTextBox;
		}

		// nothing to draw; drawn by child classes
		public override void UpdatePrimitives()
		{
		}



		// --- Read() & Write() ---

		// this function reads the following formatted information: <textbox></textbox> *
		public int Read(XElement node)
		{
			// read object header
			base.Read(node); // much code replaced by this base-class function

			IEnumerable<XElement> elements = node.Elements();
			if(elements == null || elements.Count() < 1)
				return -1;

			// process "textbox"
			foreach(var element in elements)
			{
				if(element.Name == "textbox")
				{
					DsdTextBox t = new DsdTextBox();
					Add(t);
					// Padding is set before Read, so the value in the XML, if any, takes
					// precedence.
					t.SetPadding(2);
					t.Read(element);
				}
			}
			return 0;
		}

		// this function writes the following formatted information: <textbox></textbox> *
		public override void Write(XElement node)
		{
			base.Write(node); // much code replaced by this base-class function

			if(GetSubObjects() != null)
			{
				foreach(var s in GetSubObjects())
				{
					DsdTextBox t = s as DsdTextBox;
					if(t != null)
					{
						XElement textbox = new XElement("textbox");
						node.Add(textbox);

						t.Write(textbox, false, false, false, false);
					}
				}
			}
		}
	}
}
