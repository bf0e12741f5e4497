using System;

namespace FTSearchListCtrl
{
	// Liste der Argumente, die in SelectionChanged(Before) an den aufrufenden Cotainer übergeben wird.
	public class SelectionChangedEventArgs : EventArgs
	{
		public int[] SelectedRowIndexes;		// Array mit den markierten Zeilen, Basis 0, üblw. 1 mit Zeilennummern der aktuellen Ergebnisliste
		public string[] SelectedRowValues;	// Array mit den Inhalten der markierten Zeilen

		// Die aktuelle Zeilennummer Basis 0 oder -1
		public int CurrentRowIndex
		{
			// Only the first selected index counts. Null or empty SelectedRowIndexes gives -1.
			get
			{
				int retVal = -1;
				if ( SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
				{
					retVal = SelectedRowIndexes[0];
				}
				return retVal;
			}
		}

		// Der Inhalt der aktuellen Zeile (nur die erste Spalte) oder null
		public string CurrentRowValue
		{
			get
			{
				// Null or empty SelectedRowValues gives null, never an empty string.
				string retVal = null;
				if ( SelectedRowValues != null && SelectedRowValues.Length > 0)
				{
					retVal = SelectedRowValues[0];
				}
				return retVal;
			}
		}
					
		// Der Konstruktor legt nur die beiden Arrays an und setzt sie auf die übergebenen Werte
		public SelectionChangedEventArgs( int[] selectedRowIndexes, string[] selectedRowValues )
		{
			// Both arrays are stored by reference, not copied, so later changes by the caller show
			// through here.
			SelectedRowIndexes = selectedRowIndexes;
			SelectedRowValues = selectedRowValues;
			
		}
	}
}
