using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using GObject = FT_FunctionDiagram.GraphicObject;

namespace FT_FunctionDiagram
{
	partial class DsdRow : GObject
	{
		// contructor takes an optional 'initWithDefaultValues' flag in case values are to be read from xml file instead
		public DsdRow(bool initWithDefaultValues)
		{
			// don't build if initWithDefaultValues flag is not set
			if(!initWithDefaultValues)
				return;

			// contents of row
			var descriptionColumn = new DsdDescriptionColumn(true);
			Add(descriptionColumn);
			var diagramColumn = new DsdDiagramColumn(true);
			Add(diagramColumn);

			// overall width of row
			SetWidth(Dsd.GetCurrent().GetDescriptionWidth() + Dsd.GetCurrent().GetDiagramWidth());

			// overall height of row
			SetHeight(Dsd.GetCurrent().GetRowHeight());
		}

		public override void Delete_GObject()
		{
			// While this flag is set, nothing is deleted and no rows are moved.
			if(GObject.suppressDeleteNotification)
				return; // must be Undo or Redo operation

			if(GetDescriptionColumn() != null)
				GetDescriptionColumn().Delete_GObject();
			if(GetDiagramColumn() != null)
				GetDiagramColumn().Delete_GObject();

			// readjust positions of rows below and notify diagram sheet about deletion
			Dsd dsd = GetSuper() as Dsd;
			if(dsd != null)
			{
				// The gap to close equals this row's full height, so rows below move up by exactly
				// one row.
				double deltaY = this.GetHeight();
				bool reachedMyself = false;
				// change positions of other rows
				dsd.ShiftRows(this.GetY(), deltaY);
				// 'reset' rows below
				if(dsd.GetSubObjects() != null)
				{
					foreach(var c in dsd.GetSubObjects())
					{
						// Rows after this one in sub-object order are shifted; rows before it keep
						// their position.
						if(c == this)
							reachedMyself = true;
						else if(reachedMyself && (c is DsdRow))
						{
							c.SetY(c.GetY() - deltaY);
						}
					}
				}

				// remove row
				dsd.Remove(this);

				// update height of diagram
				dsd.SetHeight(dsd.GetRowCount() * dsd.GetRowHeight());

				// fire event
				dsd.OnRowsChanged();
			}
			// Runs after the row is removed from the sheet, so the sheet height and the event
			// above already reflect the deletion.
			base.Delete_GObject();
		}

		// applies the height as given here to its child objects
		public override void SetHeight(double h)
		{
			GObject descriptionColumn = GetDescriptionColumn();
			GObject diagramColumn = GetDiagramColumn();
			if(descriptionColumn != null)
				descriptionColumn.SetHeight(h);
			if(diagramColumn != null)
				diagramColumn.SetHeight(h);
			base.SetHeight(h);
		}

		// returns the description column of this row
		public DsdDescriptionColumn GetDescriptionColumn()
		{
			// The description column is expected at sub-object 0 and the diagram column at 1; any
			// other order makes both getters return null.
			return GetSubObject(0) as DsdDescriptionColumn;
		}

		// returns the diagram column of this row
		public DsdDiagramColumn GetDiagramColumn()
		{
			return GetSubObject(1) as DsdDiagramColumn;
		}

		// sets the width of the description column
		// changes the widths of the child objects accordingly
		public void SetDescriptionWidth(double w)
		{
			DsdDescriptionColumn c = GetDescriptionColumn();
			if(c != null)
			{
				// The row width is set first from the new description width plus the current
				// diagram width, e.g. 120 + 400 gives 520.
				SetWidth(w + GetDiagramWidth());
				c.SetWidth(w);
				DsdDiagramColumn d = GetDiagramColumn();
				if(d != null)
					d.SetX(w);
			}
		}

		// returns the width of the description column
		public double GetDescriptionWidth()
		{
			DsdDescriptionColumn descriptionColumn = GetDescriptionColumn();
			if(descriptionColumn != null)
				return descriptionColumn.GetWidth();
			else
				return 1d;
		}

		// returns the width of the diagram column
		public double GetDiagramWidth()
		{
			DsdDiagramColumn diagramColumn = GetDiagramColumn();
			if(diagramColumn != null)
				return diagramColumn.GetWidth();
			else
				return 1d;
		}

		// returns the position of this row in the diagram (row 0, 1, ... etc)
		public int GetRowIndex()
		{
			Dsd dsd = GetSuper() as Dsd;
			if(dsd == null)
				return -1;

			// Yields -1 when the row has no sheet or is not among its rows.
			for(int i = 0; i < dsd.GetRowCount(); ++i)
				if(this == dsd.GetRow(i))
					return i;

			return -1;
		}



		// --- Read() & Write() ---

		// this function reads the following formatted information:
		// <description-column></description-column>
		// <diagram-column> ... </diagram-column>
		public int Read(XElement node, Dsd dsd, ref int lastId, Dictionary<int, GObject> objectOfId, int fileVersion)
		{
			// read object header
			Read(node); // much code replaced by this base-class function
			IEnumerable<XElement> elements = node.Elements();
			// A row element with no child elements is rejected with -1 and gets no columns.
			if(elements == null || elements.Count() < 1)
				return -1; // at least one column must exist

			// process "description-column"
			DsdDescriptionColumn c_description = null;
			foreach(var element in elements)
			{
				if(element.Name == "description-column")
				{
					// Created without defaults, so its width and text boxes come only from the
					// XML.
					c_description = new DsdDescriptionColumn(false);
					Add(c_description);
					c_description.Read(element);
				}
				else if(element.Name == "diagram-column")
				{
					DsdDiagramColumn c_diagram = new DsdDiagramColumn(true);
					Add(c_diagram);
					c_diagram.Read(element, dsd, ref lastId, objectOfId, fileVersion);
				}
			}

			// need to update user preference
			if(c_description != null)
				dsd.descriptionWidth = c_description.GetWidth();
			return 0;
		}

		// this function writes the following formatted information:
		// <description-column></description-column>
		// <diagram-column> ... </diagram-column>
		public void Write(XElement node, int fileVersion, List<DsdLineConnector> connections, List<DsdSignalLine.LinePoint> pointList, List<DiagramSignal> arrows)
		{
			base.Write(node); // much code replaced by this base-class function

			XElement descriptionColumn = new XElement("description-column");
			node.Add(descriptionColumn);
			// Both columns must exist here; a row without them cannot be written.
			GetDescriptionColumn().Write(descriptionColumn);

			XElement diagramColumn = new XElement("diagram-column");
			node.Add(diagramColumn);
			GetDiagramColumn().Write(diagramColumn, fileVersion, connections, pointList, arrows);
		}
	}
}
