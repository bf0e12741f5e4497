/*
 * Loads a delimited text file into a DataTable and previews it while the user picks the delimiter,
 * text quote, encoding, header row and first data row, and, for each column, whether to import it,
 * which attribute it maps to and its data type. ImportDataBase_Load guesses the format from the
 * first three lines and fills the combo lists. ReloadData then works out the column set, and
 * ReadFile builds the column grid and the preview table from the current settings. Option handlers
 * call ReloadData when the column layout may change and ReadFile when only the selection or the
 * types change. ignoreChange stops these handlers from re-entering while controls are changed from
 * code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GalriVia;
using static GalriVia.AdoDb;

namespace ManageDataBase
{
	/// <summary>
	/// Import dialog for a delimited text file. Column state is kept in three Hashtables keyed by
	/// the generated column name, so it survives a re-read only while that name stays the same. The
	/// result is handed over in ImportedTable.
	/// </summary>
	public class ImportDataBase : System.Windows.Forms.Form
	{
		/// <summary>
		/// Names of the columns to import; only whether a key is present matters, and every value
		/// is true.
		/// </summary>
		Hashtable importColumns = new Hashtable();
		/// <summary>
		/// Generated column name to attribute key, one of the attributeItems entries.
		/// </summary>
		Hashtable attributeMap = new Hashtable();
		/// <summary>
		/// Generated column name to the translated type text chosen in the Type column. ReloadData
		/// does not reset it, so a type choice comes back whenever the same name turns up again.
		/// </summary>
		Hashtable typeMap = new Hashtable();
		/// <summary>
		/// Set by ButtonOK_Click; it holds the rows from the first chosen row on, already converted
		/// to the column types.
		/// </summary>
		public DataTable ImportedTable;
		string tableName = FTConst.Products;
		string fileName;
		private bool isTransTable;		// import translation table
		/// <summary>
		/// The leading empty entry means no attribute. It is also the default cell text in
		/// ReadFile, taken from attributeItems[0].
		/// </summary>
		string[] attributesDefault = {"", FTConst.DKISupplier, FTConst.DKIPartNumber, FTConst.DKICustomPartNumber, FTConst.DKISymbolName, FTConst.DKIType, FTConst.DKIProductName, FTConst.DKIRemark, FTConst.DKIPackagingUnit, FTConst._f3fd1_, FTConst.DKIOther, FTConst.DKIUnit};
		string[] attributesExtended = {"", FTConst.DKISupplier, FTConst.DKIPartNumber, FTConst.DKICustomPartNumber, FTConst.DKISymbolName, FTConst.DKIType, FTConst.DKIProductName, FTConst.DKIRemark, FTConst.DKIDescription, FTConst.DKIPackagingUnit, FTConst._f3fd1_, FTConst.DKIOther, FTConst.DKIUnit, FTConst.DKIIdentCode1, FTConst.DKIIdentCode2, FTConst.DKIWebDocuments, FTConst.DKIWebDataSheet, FTConst.DKIWebAccessories, FTConst.DKIWebCAD, FTConst.DKIWebPartImagePhoto, FTConst.DKIWebPartImageSymbol, FTConst.DKIWebPartImageLineDraw, FTConst.DKIWebSpareParts};
		/// <summary>
		/// The attribute list in use, chosen in the constructor.
		/// </summary>
		string[] attributeItems;
		/// <summary>
		/// Set while code changes controls. ReloadData, ReadFile and the cell click handler return
		/// at once while it is set.
		/// </summary>
		private bool ignoreChange = false;	// ignore change

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.DataGridView dataGridViewPreview;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxOtherDelimiter;
		private System.Windows.Forms.RadioButton radioButtonComma;
		private System.Windows.Forms.RadioButton radioButtonOther;
		private System.Windows.Forms.RadioButton radioButtonSemicolon;
		private System.Windows.Forms.RadioButton radioButtonTab;
		private System.Windows.Forms.GroupBox groupBoxTextIdentifier;
		private System.Windows.Forms.RadioButton radioButtonNoQuote;
		private System.Windows.Forms.RadioButton radioButtonSingleQuote;
		private System.Windows.Forms.RadioButton radioButtonDoubleQuote;
		private System.Windows.Forms.ComboBox comboBoxEncoding;
		private System.Windows.Forms.GroupBox groupBoxEncoding;
		private System.Windows.Forms.GroupBox groupBoxColumnAssignment;
		private System.Windows.Forms.DataGridView dataGridViewColumns;
		private System.Windows.Forms.GroupBox groupBoxPreview;
		private System.Windows.Forms.NumericUpDown numericUpDownFirstRow;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxFirstRowHeader;
		private System.Windows.Forms.Button buttonInvertSelection;
		private System.Windows.Forms.Button buttonSelectAll;
		private System.Windows.Forms.Timer timerRefresh;
		private System.Windows.Forms.Label labelError;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column;
		private System.Windows.Forms.DataGridViewCheckBoxColumn DoImportAttrib;
		private System.Windows.Forms.DataGridViewComboBoxColumn Attribute;
		private System.Windows.Forms.DataGridViewComboBoxColumn Type;
		/// <summary>
		/// Attribute display text as shown in the combo cells, mapped back to the attribute key.
		/// </summary>
		private Hashtable attributeDisplayNames = new Hashtable();

		private string AppName;
		/// <summary>
		/// languages is only read in translation table mode. app_name is used as the caption of
		/// warning boxes.
		/// </summary>
		public ImportDataBase(string file_name, bool is_trans_table, GalriVia.AdoDb.LanguageDef[] languages, string app_name)
		{			
			InitializeComponent();

			AppName = app_name;

			// In translation table mode the attribute column lists an empty entry, FTConst.TextID
			// and then the language names, and the type column is hidden. When languages is null,
			// attributeItems is left unset.
			if(is_trans_table)
			{
				this.Text = "~LabelTranslationTable";
				tableName = FTConst.Words;
				dataGridViewColumns.Columns["DoImportAttrib"].HeaderText = "~OptionDoImportLanguage";
				dataGridViewColumns.Columns["Attribute"].HeaderText = "~OptionPredefinedLanguage";
				dataGridViewColumns.Columns["Type"].Visible = false;

				if(languages != null)
				{
					List<string> items = new List<string>(languages.Length + 2);
					items.Add("");
					items.Add(FTConst.TextID);
					foreach(LanguageDef language in languages)
					{
						items.Add(language.name_id);
					}
					this.attributeItems = items.ToArray();
				}
			}
			else
			{
				this.Text = "~LabelProductDataBase";
				// When SharedResources._f3369_ passes for FluidDrawV6, the extended attribute list
				// is offered. The same check adds the file link type in ImportDataBase_Load.
				if(SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
				{
					this.attributeItems = attributesExtended;
				}
				else
				{
					this.attributeItems = attributesDefault;
				}
			}

			// The ~ texts and column header texts above are set before these calls run on the form
			// and the grid columns.
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, buttonHelp, new System.ComponentModel.CancelEventHandler(this.ImportDataBase_HelpButtonClicked));
			// Trim removes dots from both ends of the title.
			this.Text = this.Text.Trim(".".ToCharArray());
			SharedResources.TransProg(dataGridViewColumns.Columns);
			// The quote symbols are appended after translation, so they are not part of the key.
			radioButtonDoubleQuote.Text += " (\")";
			radioButtonSingleQuote.Text += " (')";
			fileName = file_name;
			isTransTable = is_trans_table;
		}

		/// <summary>
		/// Everything runs with ignoreChange set, so setting the combo, radio buttons and check box
		/// fires no reload; ReloadData is called once at the end instead.
		/// </summary>
		private void ImportDataBase_Load(object sender, System.EventArgs e)
		{
			// Checking the header box below also raises the first row to 2 through
			// checkBoxFirstRowHeader_CheckedChanged, while the reads it would start return at
			// once.
			ignoreChange = true;

			// read encoding values
			try
			{
				string def = null;
				// Each item is "codepage name". ReadFile parses the code page back from the text
				// before the first space.
				foreach(System.Text.EncodingInfo info in System.Text.Encoding.GetEncodings())
				{
					string txt = info.CodePage.ToString() + " " + info.DisplayName;
					comboBoxEncoding.Items.Add(txt);
					if(Encoding.Default.CodePage == info.CodePage)
					{
						def = txt;
					}
				}
				// Preselects the system default code page, or else the first entry.
				if(def != null)
				{
					comboBoxEncoding.SelectedItem = def;
				}
				else
				{
					comboBoxEncoding.SelectedIndex = 0;
				}

				// guess the file format from the first lines
				if(File.Exists(fileName))
				{
					try
					{
						// The third argument lets the reader detect a byte order mark, and
						// CurrentEncoding reflects that only after the first read. That is why the
						// lines are read before the encoding is checked.
						StreamReader reader = new StreamReader(fileName, Encoding.Default, true);
						string line1 = reader.ReadLine();
						string line2 = reader.ReadLine();
						string line3 = reader.ReadLine();
						try
						{
							// When the file has fewer than three lines, a line is null and the
							// length test below throws, so the catch shows the load warning.
							if(reader.CurrentEncoding != null)
							{
								comboBoxEncoding.SelectedItem = reader.CurrentEncoding.CodePage.ToString() + " " + reader.CurrentEncoding.EncodingName;
							}
						}
						catch
						{
						}
						reader.Close();
						if(Math.Sign((line1.Length - line2.Length) * (line2.Length - line3.Length)) == Math.Sign((line1.Length - line3.Length) * (line2.Length - line3.Length)))
						{
							checkBoxFirstRowHeader.Checked = true;
						}
						if(line1.Contains("\t"))
						{
							radioButtonTab.Checked = true;
						}
						else if(line1.Contains(";"))
						{
							radioButtonSemicolon.Checked = true;
						}
						else
						{
							radioButtonComma.Checked = true;
						}
						if(line2.StartsWith("\"") && line3.StartsWith("\""))
						{
							radioButtonDoubleQuote.Checked = true;
						}
						else if(line2.StartsWith("'") && line3.StartsWith("'"))
						{
							radioButtonSingleQuote.Checked = true;
						}
						else
						{
							radioButtonNoQuote.Checked = true;
						}
					}
					catch
					{
						MessageBox.Show(fileName + "\n" + SharedResources.TransProg("~MessageFailedToLoadFile"),
								AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				// fill the attribute list
				DataGridViewComboBoxCell attributeCell = (DataGridViewComboBoxCell)dataGridViewColumns.Columns[2].CellTemplate;
				// Items go into the column's cell template, so rows that ReadFile adds later get
				// the same list.
				foreach(string attribute in attributeItems)
				{
					try
					{
						// The display text is built the same way in ReadFile, so a mapped cell
						// value matches one of these items.
						string text = SharedResources.TransProg(attribute);
						if(FTConst.IsApplicationUri(attribute))
						{
							text += " (" + SharedResources.TransProg("~MenuItemOnlineService") + ")";
						}
						// A clash in display text gets the raw attribute appended. If that still
						// clashes, Add throws and the catch skips the item.
						if(attributeDisplayNames.ContainsKey(text))
						{
							text += attribute;
						}
						attributeDisplayNames.Add(text, attribute);
						attributeCell.Items.Add(text);
					}
					catch
					{
					}
				}

				// fill the data type list
				DataGridViewComboBoxCell typeCell = (DataGridViewComboBoxCell)dataGridViewColumns.Columns[3].CellTemplate;
				// The file link type is only offered under the same check that picks the extended
				// attribute list.
				if(!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
				{
					typeCell.Items.AddRange(new string[] {SharedResources.TransProg("~DataTypeString"), SharedResources.TransProg("~DataTypeNumber"), SharedResources.TransProg("~DataTypeInteger")});
				}
				else
				{
					typeCell.Items.AddRange(new string[] {SharedResources.TransProg("~DataTypeString"), SharedResources.TransProg("~DataTypeNumber"), SharedResources.TransProg("~DataTypeInteger"), SharedResources.TransProg("~DataTypeFileLink")});
				}
			}
			catch
			{
			}
			finally
			{
				// Cleared even when a step above throws, so the following ReloadData is not
				// blocked.
				ignoreChange = false;
			}
			ReloadData();

		}

		/// <summary>
		/// Works out the column set in three passes with a progress dialog. First it reads the
		/// header row to list all columns. Then it loads all rows with every column included and
		/// drops the empty ones. Finally it fills the preview.
		/// </summary>
		private void ReloadData()
		{
			if(ignoreChange)
				return;

			ProgressForm dlg = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileLoading"), null);
			dlg.SetValue(0);
			dlg.Show(this);
			// initialize hashtables, all headers are marked for import
			attributeMap = new Hashtable();
			// Starts empty, so the header pass below creates every row unchecked. Each name is
			// then added, which checks all columns for the later passes.
			importColumns = new Hashtable(dataGridViewColumns.Rows.Count);
			try
			{
				// fill dataGridView to have all headers in the list
				ReadFile(false, true);
				dlg.SetValue(15);
				foreach(DataGridViewRow row in dataGridViewColumns.Rows)
				{
					// A column whose generated name equals an attribute's display text is mapped
					// to that attribute. For example, a header spelled like a translated attribute
					// is assigned to it automatically.
					DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
					// copy from old table
					if(attributeDisplayNames.ContainsKey(nameCell.Value) && !attributeMap.ContainsKey(nameCell.Value))
					{
						attributeMap.Add(nameCell.Value, attributeDisplayNames[nameCell.Value]);
					}
					importColumns.Add(nameCell.Value, true);
				}
			}
			catch
			{
			}
			dlg.SetValue(20);
			try
			{
				// Every column is included here, so table column positions match the grid row
				// indexes used below.
				DataSet dataSet = ReadFile(false, false);
				ignoreChange = true;
				dlg.SetValue(40);
				if(dataSet != null)
				{
					DataTable table = dataSet.Tables[this.tableName];
					foreach(DataGridViewRow row in dataGridViewColumns.Rows)
					{
						DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
						int index = row.Index;
						bool empty = true;
						foreach(DataRow dataRow in table.Rows)
						{
							// A missing field is stored as DBNull, and its ToString() is empty, so
							// such a cell counts as empty.
							if(dataRow.ItemArray[index].ToString().Length > 0)
							{
								empty = false;
								break;
							}
						}
						if(empty)
						{
							// A column without any non-empty value in the read rows is left out of
							// the import.
							importColumns.Remove(nameCell.Value);
						}
					}

				}
			}
			catch{}
            ignoreChange = false;
			dlg.SetValue(60);
			// Final pass with the reduced selection; it also binds the preview.
			this.ReadFile(true, false);
			dlg.SetValue(100);
			dlg.Close();
		}

		private DataSet ReadFile(bool fill_data_grid_view, bool only_headers)
		{
			if(ignoreChange)
				return null;
            // Guards the changes below, such as clearing grid rows or lowering
            // numericUpDownFirstRow.Maximum, which may move Value and raise ValueChanged. Those
            // events then find the flag set and return.
            ignoreChange = true;
			this.labelError.Visible = false;

			try
			{
				// does the file exist ?
				if(File.Exists(this.fileName))
				{
					// remember scrollbar positions and selection
					int headerScrollColumn = dataGridViewColumns.FirstDisplayedScrollingColumnIndex;
					int headerScrollRow = dataGridViewColumns.FirstDisplayedScrollingRowIndex;
					int previewScrollColumn = dataGridViewPreview.FirstDisplayedScrollingColumnIndex;
					int previewScrollRow = dataGridViewPreview.FirstDisplayedScrollingRowIndex;
					List<int> selectedRows = new List<int>(dataGridViewColumns.SelectedRows.Count);
					foreach(DataGridViewRow selRow in this.dataGridViewColumns.SelectedRows)
					{
						selectedRows.Add(selRow.Index);
					}
					{
						bool[] skipColumn = null;
						// which code page shall we use ?
						string codePage = this.comboBoxEncoding.Text;
						// read delimiter
						char delimiter = '\t';
						// Tab is the default, and it also applies when Other is chosen with an
						// empty text box.
						if(this.radioButtonSemicolon.Checked)
							delimiter = ';';
						else if(this.radioButtonComma.Checked)
							delimiter = ',';
						else if(this.radioButtonOther.Checked)
						{
							if(this.textBoxOtherDelimiter.Text.Length > 0)
							{
								delimiter = this.textBoxOtherDelimiter.Text[0];
							}
						}
						// text identifier ?
						char quote = (char)0;
						// A quote of (char)0 means no text quote, and SplitLine then splits on the
						// delimiter alone.
						if(radioButtonDoubleQuote.Checked)
						{
							quote = '"';
						}
						else if(this.radioButtonSingleQuote.Checked)
						{
							quote = '\'';
						}

						// use encode ?
						System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(int.Parse(codePage.Split(' ')[0]));
						// read the data according to the parameter set by user
						string[] lines = File.ReadAllLines(fileName, encoding);
						// The first row cannot be set beyond the number of lines.
						numericUpDownFirstRow.Maximum = lines.Length;
						// fill data set
						System.Data.DataSet dataSet = new System.Data.DataSet();
						DataTable table = new DataTable(this.tableName);

						int lineNumber = 0;
						int firstRow = (int)this.numericUpDownFirstRow.Value;
						bool firstRowIsHeader = this.checkBoxFirstRowHeader.Checked;
						foreach(string line in lines)
						{
							lineNumber++;
							string[] fields = SplitLine(line, delimiter, quote);

							//remove text quotes
							if(quote != 0)
							{
								for(int i = 0; i < fields.Length; i++)
								{
									// Trim removes every quote character at both ends, so ""a""
									// becomes a; a doubled quote inside becomes one.
									fields[i] = fields[i].Trim(quote).Replace(new string(quote, 2), quote.ToString());
								}
							}
							if(lineNumber == 1)
							{
								table.Columns.Clear();
								this.dataGridViewColumns.Rows.Clear();
								skipColumn = new bool[fields.Length];
								// set column titels
								Hashtable headers = new Hashtable(fields.Length);
								// i0 only grows on a name clash. Without a header, three fields
								// become C_1, then C_1 clashes and becomes C_2, then C_2 clashes
								// and becomes C_3. With header fields A and A, the second becomes
								// A_2.
								int i0 = 1;
								for(int i = 0; i < fields.Length; i++)
								{
									string name = fields[i];
									// Empty header fields also get a C_ name.
									if(name.Length < 1 || !firstRowIsHeader)
									{
										name = "C_" + i0;
									}
									while(headers.ContainsKey(name))
									{
										i0++;
										name = (firstRowIsHeader ? fields[i] : "C") + "_" + i0;
									}
									headers.Add(name, true);

									// A column is imported only when its name is in importColumns.
									// Names that changed after a re-read start unchecked.
									if(importColumns.ContainsKey(name))
									{
										skipColumn[i] = false;
									}
									else
									{
										skipColumn[i] = true;
									}

									// the displayed text is either a state value denoting the displayed language or the same as the other column
									string attributeText = this.attributeItems[0];
									
									string attribute = attributeMap[name] as string;
									
									if(attributeMap.Contains(name))
									{
										// Built the same way as the display texts in
										// ImportDataBase_Load, so the combo cell value is one of
										// its items.
										attributeText = SharedResources.TransProg(attribute);
										if(FTConst.IsApplicationUri(attribute))
										{
											attributeText += " (" + SharedResources.TransProg("~MenuItemOnlineService") + ")";
										}
									}
									// New names default to the string type. The stored type text
									// is shown as is.
									string dataType = SharedResources.TransProg("~DataTypeString");
									if(typeMap.Contains(name))
									{
										dataType = typeMap[name] as string;
									}

									this.dataGridViewColumns.Rows.Add(new object[] {name, !skipColumn[i], attributeText, dataType});
									DataGridViewRow newRow = dataGridViewColumns.Rows[dataGridViewColumns.Rows.Count - 1];
									// Restores the row selection by index, since the rows were
									// cleared above.
									if(selectedRows.Contains(newRow.Index))
									{
										newRow.Selected = true;
									}
									else
									{
										newRow.Selected = false;
									}
									if(headerScrollColumn >= 0 && headerScrollColumn < dataGridViewColumns.Columns.Count)
									{
										dataGridViewColumns.FirstDisplayedScrollingColumnIndex = headerScrollColumn;
									}
									if(headerScrollRow >= 0 && headerScrollRow < dataGridViewColumns.Rows.Count)
									{
										dataGridViewColumns.FirstDisplayedScrollingRowIndex = headerScrollRow;
									}

									if(!skipColumn[i])
									{
										// The table column is named after the attribute key if one
										// is mapped, else after the generated name. When two
										// columns map to attribute X, the first is X and the
										// second is the display text of X plus _2.
										int num = 1;
										string columnName = (attribute != null && attribute.Length > 0) ? attribute : name;
										while(table.Columns.Contains(columnName))
										{
											num++;
											columnName = ((attribute != null && attribute.Length > 0) ? attributeText : name) + "_" + num;
										}
										// Columns start as string. A type is only set when typeMap
										// holds an entry for the name.
										DataColumn dc = table.Columns.Add(columnName);
										if(typeMap.Contains(name))
										{
											if(dc.ExtendedProperties.ContainsKey("link-type"))
											{
												dc.ExtendedProperties.Remove("link-type");
											}
											string typeName = typeMap[name] as string;
											if(typeName == SharedResources.TransProg("~DataTypeString"))
											{
												dc.DataType = typeof(string);
											}
											else if(typeName == SharedResources.TransProg("~DataTypeNumber"))
											{
												dc.DataType = typeof(double);
											}
											else if(typeName == SharedResources.TransProg("~DataTypeInteger"))
											{
												dc.DataType = typeof(int);
											}
											else if(typeName == SharedResources.TransProg("~DataTypeFileLink"))
											{
												// A file link is a string column marked with the
												// link-type extended property set to url.
												dc.DataType = typeof(string);
												dc.ExtendedProperties["link-type"] = "url";
											}
										}
									}
								}
								// Returns after the grid rows and table columns exist, before any
								// data row is read.
								if(only_headers)
								{
									ignoreChange = false;
									return null;
								}
							}
							// add to preview
							if(lineNumber >= firstRow)
							{
								// With the header box ticked and the first row left at 1, the
								// header line is also added as a data row.
								List<object> row = new List<object>(fields.Length);
								if(skipColumn.Length < fields.Length)
								{
									if(!labelError.Visible)
									{
										string txt = SharedResources.TransProg("~MessageWarningTableErrorInLine").Replace("#Line#", lineNumber+"");

										labelError.Text = txt;
										labelError.Visible = true;
									}
								}
								// A line with fewer fields gives a shorter row, and DataTable
								// fills the missing columns with their defaults.
								for(int i0 = 0; i0 < Math.Min(skipColumn.Length, fields.Length); i0++)
								{
									if(skipColumn == null || skipColumn[i0] == false)
									{
										// row.Count is the number of included fields so far, which
										// is the index of the matching table column, since skipped
										// fields add no column.
										object o = table.Columns[row.Count].DefaultValue;
										Type t = table.Columns[row.Count].DataType;
										if(t == typeof(string))
										{
											o = fields[i0];
										}
										else if(t == typeof(double))
										{
											double d = 0;
											if(double.TryParse(fields[i0], out d))
											{
												o = d;
											}
										}
										else if(t == typeof(Int32))
										{
											Int32 intValue = 0;
											if(Int32.TryParse(fields[i0], out intValue))
											{
												o = intValue;
											}
										}
										// A value that fails TryParse, which uses the current
										// culture, keeps the column's DefaultValue.
										row.Add(o);
									}
								}
								table.Rows.Add(row.ToArray());
							}
						}
						dataSet.Tables.Add(table);
						if(fill_data_grid_view)
						{
							// Columns are cleared before rebinding so the grid generates them
							// again from the new table.
							dataGridViewPreview.Columns.Clear();
							dataGridViewPreview.DataSource = dataSet;
							dataGridViewPreview.DataMember = tableName;
							GalriVia.SharedResources.TransProg(this.dataGridViewPreview.Columns);
						}

						if(previewScrollColumn >= 0 && previewScrollColumn < dataGridViewPreview.Columns.Count)
						{
							dataGridViewPreview.FirstDisplayedScrollingColumnIndex = previewScrollColumn;
						}
						if(previewScrollRow >= 0 && previewScrollRow < dataGridViewPreview.Rows.Count)
						{
							dataGridViewPreview.FirstDisplayedScrollingRowIndex = previewScrollRow;
						}

						// Row labels start at 2 with a header and at 1 without, so with the
						// default first row they match the file's line numbers.
						SetRowHeaders(dataGridViewPreview, this.checkBoxFirstRowHeader.Checked?1:0);

						ignoreChange = false;
						return dataSet;
					}
				}
			}
			catch
			{
				// On any error the preview is cleared. ignoreChange is reset below and null is
				// returned.
				this.dataGridViewPreview.Columns.Clear();
			}
			ignoreChange = false;
			return null;
		}

		/// <summary>
		/// The quote characters are kept in the fields, and ReadFile strips them. For ;-delimited
		/// "a;b";c the fields are "a;b" (with its quotes) and c. In "x""y" the quote state toggles
		/// four times, so a delimiter inside stays protected.
		/// </summary>
		private static string[] SplitLine(string line, char delimiter, char quote)
		{
			// A quote equal to the delimiter cannot be told apart, so plain splitting is used.
			if(quote == 0 || quote == delimiter)
				return line.Split(delimiter);
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool inQuote = false;
			foreach(char c in line)
			{
				// A quote opens quoting only at the start of a field or right after another quote,
				// and it always closes it while inside.
				if(c == quote && (inQuote || field.Length == 0 || field[field.Length - 1] == quote))
					inQuote = !inQuote;
				if(c == delimiter && !inQuote)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else
				{
					field.Append(c);
				}
			}
			// The last field is always added, so an empty line gives one empty field.
			fields.Add(field.ToString());
			return fields.ToArray();
		}

		/// <summary>
		/// Labels each row with its index plus 1 plus start. The header column width is 50 scaled
		/// by SharedResources.dpi_scale.
		/// </summary>
		private static void SetRowHeaders(DataGridView grid, int start)
		{
			try
			{
				grid.RowHeadersWidth = (int)(50 * SharedResources.dpi_scale);
				foreach(DataGridViewRow row in grid.Rows)
				{
					row.HeaderCell.Value = (row.Index + 1 + start).ToString();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only re-reads the data. The column selection and the empty column check from ReloadData
		/// are kept.
		/// </summary>
		private void comboBoxEncoding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ReadFile(true, false);	
		}

		/// <summary>
		/// Each change of option raises this for the unchecked and for the checked button, so only
		/// the checked one reloads.
		/// </summary>
		private void radioButtonDelimiter_CheckedChanged(object sender, System.EventArgs e)
		{	
			if(((RadioButton)sender).Checked)
				ReloadData();
		}
		/// <summary>
		/// Reloads on every edit, even while Other is not the chosen delimiter.
		/// </summary>
		private void textBoxOtherDelimiter_TextChanged(object sender, System.EventArgs e)
		{
			ReloadData();
		}


		private void radioButtonQuote_CheckedChanged(object sender, System.EventArgs e)
		{	
			if(((RadioButton)sender).Checked)
				ReloadData();
		}

		/// <summary>
		/// Handles clicks on the import check box (column 1), not on header rows, by toggling the
		/// value in code. It then rebuilds importColumns from all check cells and re-reads, which
		/// recreates the grid rows from that set.
		/// </summary>
		private void dataGridViewColumns_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if(this.ignoreChange)
				return;
            if(e.ColumnIndex == 1 && e.RowIndex >= 0)
			{
				 DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)dataGridViewColumns.Rows[e.RowIndex].Cells[1];
				// The cell holds a bool because ReadFile adds every row with one.
				cb.Value = !(bool)cb.Value;
				importColumns = new Hashtable(dataGridViewColumns.Rows.Count);
				foreach(DataGridViewRow row in dataGridViewColumns.Rows)
				{
					if((bool)((DataGridViewCheckBoxCell)row.Cells[1]).Value)
					{
						DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
						importColumns.Add(nameCell.Value, true);
					}
				}
				ReadFile(true, false);
			}
		}

		/// <summary>
		/// Keeps the first data row in step with the header: 2 becomes 1 when unticked and 1
		/// becomes 2 when ticked, and other values stay. Changing the value also fires a ReadFile
		/// before the full reload.
		/// </summary>
		private void checkBoxFirstRowHeader_CheckedChanged(object sender, System.EventArgs e)
		{
			// allow only start value 1 or 2
			try
			{
				if(!this.checkBoxFirstRowHeader.Checked)
				{
					if(this.numericUpDownFirstRow.Value == 2)
						this.numericUpDownFirstRow.Value = 1;
				}
				else
				{
					if(this.numericUpDownFirstRow.Value == 1)
						this.numericUpDownFirstRow.Value = 2;
				}
			}
			catch
			{
			}
			// The generated names change between header text and C_n, so state keyed by the old
			// names no longer matches.
			this.ReloadData();			
		}

		private void numericUpDownFirstRow_ValueChanged(object sender, System.EventArgs e)
		{
			this.ReadFile(true, false);			
		}

		/// <summary>
		/// Adds every column name, and ReadFile then recreates the rows with all boxes checked.
		/// </summary>
		private void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
			// select all
			try
			{
				importColumns = new Hashtable(dataGridViewColumns.Rows.Count);
				foreach(DataGridViewRow row in dataGridViewColumns.Rows)
				{
					DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
					importColumns.Add(nameCell.Value, true);
				}
			}
			catch
			{
			}
			this.ReadFile(true, false);
		}

		/// <summary>
		/// Collects the names whose box is unchecked, so the re-read swaps checked and unchecked.
		/// </summary>
		private void buttonInvertSelection_Click(object sender, System.EventArgs e)
		{
			// invert selection
			try
			{
				importColumns = new Hashtable(dataGridViewColumns.Rows.Count);
				foreach(DataGridViewRow row in dataGridViewColumns.Rows)
				{
					DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)row.Cells[1];
					if(!(bool)checkCell.Value)
					{
						DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
						importColumns.Add(nameCell.Value, true);
					}
				}			
			}
			catch
			{
			}
			this.ReadFile(true, false);
		}

		/// <summary>
		/// The designer sets DialogResult.OK on this button, so the dialog closes after this runs.
		/// If the preview has no data set, the warning is shown and ImportedTable is not set here.
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// take the loaded table out of the data set
				System.Data.DataSet dataSet = (System.Data.DataSet)dataGridViewPreview.DataSource;
				this.ImportedTable = dataSet.Tables[this.tableName];
				// The table is taken out of the data set so it survives the Dispose below and can
				// belong to another data set.
				dataSet.Tables.Remove(ImportedTable);
				dataGridViewPreview.DataSource = null;
				dataSet.Dispose();
				
			}
			catch
			{
				MessageBox.Show(fileName + "\n" + SharedResources.TransProg("~MessageFailedToLoadFile"),
						AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// The grid reuses its editing ComboBox, so the handler is removed before it is added to
		/// avoid running twice. Tag records which cell the control is editing.
		/// </summary>
		private void dataGridViewColumns_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			try
			{
				if(e.Control is ComboBox)
				{
					ComboBox comboBox = e.Control as ComboBox;
					if(comboBox != null)
					{
						comboBox.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
						comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
						comboBox.Tag = ((DataGridView)sender).CurrentCell;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds attributeMap (column 2) or typeMap (column 3) from all rows when a choice is
		/// committed with the list closed. A refresh is started only if a map changed.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ComboBox comboBox = (ComboBox)sender;
				string selected = (string)((ComboBox)sender).SelectedItem;
				if(!comboBox.DroppedDown && comboBox.Tag is DataGridViewComboBoxCell)
				{
					bool changed = false;

					DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)comboBox.Tag;
					if(cell.ColumnIndex == 2)
					{
						Hashtable oldMap = new Hashtable(attributeMap);
						attributeMap = new Hashtable(dataGridViewColumns.Rows.Count);
						foreach(DataGridViewRow row in dataGridViewColumns.Rows)
						{
							DataGridViewComboBoxCell cc = (DataGridViewComboBoxCell)row.Cells[2];
							// The edited cell has not committed its value yet, so the newly
							// selected item is used for it.
							string cv = cc == cell && selected != null ? selected : (string)cc.Value;
							if(!String.IsNullOrEmpty(cv))
							{
								DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)row.Cells[0];
								for(int i = 0; i < this.attributeItems.Length; i++)
								{
									// The display text is turned back into the attribute key
									// through attributeDisplayNames.
									if(attributeItems[i] == (string)attributeDisplayNames[cv])
									{
										string fld = (string)nameCell.Value;
										attributeMap.Add(fld, attributeItems[i]);
										// Attributes for which FTConst.IsApplicationUri is true force the
										// column's type to file link.
										if(FTConst.IsApplicationUri(attributeItems[i]))
										{
											try
											{
												DataGridViewComboBoxCell dc = (DataGridViewComboBoxCell)row.Cells[3];
												dc.Value = GalriVia.SharedResources.TransProg("~DataTypeFileLink");
												typeMap[fld] = dc.Value;
											}
											catch
											{
											}
										}
										// == compares object references here, since both maps hold
										// values typed as object.
										if(attributeMap[fld] == oldMap[fld])
										{
											break;
										}
										changed = true;
										break;
									}
								}
							}
						}
						// A differing count catches a mapping that was cleared, which the loop
						// above does not mark.
						if(attributeMap.Count != oldMap.Count)
						{
							changed = true;
						}
					}

					else if(cell.ColumnIndex == 3)
					{
						Hashtable oldMap = new Hashtable(typeMap);
						typeMap = new Hashtable(dataGridViewColumns.Rows.Count);
						foreach(DataGridViewRow row in dataGridViewColumns.Rows)
						{
							DataGridViewComboBoxCell dc = (DataGridViewComboBoxCell)row.Cells[3];
							string fld = (string)((DataGridViewTextBoxCell)row.Cells[0]).Value;
							// Every row gets a typeMap entry, including rows the user never
							// changed.
							if(dc == cell && selected != null)
							{
								typeMap.Add(fld, selected);
							}
							else
							{
								typeMap.Add(fld, dc.Value);
							}
							if(typeMap[fld] != oldMap[fld])
							{
								changed = true;
							}
						}
					}

					// The re-read runs from the timer tick, so the grid rows are rebuilt outside
					// this editing control event.
					if(changed)
						timerRefresh.Start();
				}

			}
			catch
			{
			}
		}

		/// <summary>
		/// Stopping first makes the re-read run once per start of the 500 ms timer.
		/// </summary>
		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			timerRefresh.Stop();
			this.ReadFile(true, false);
		}

		/// <summary>
		/// The help topic depends on the import mode.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			if(isTransTable)
			{
				SharedResources.OpenHelp(this, "dlg-import-translation-table");
			}
			else
			{
				SharedResources.OpenHelp(this, "dlg-import-product-db");
			}
		}

		private void ImportDataBase_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling stops the default help handling, and the dialog's own help is opened
			// instead.
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Designer layout. The column grid gets Column, DoImportAttrib, Attribute and Type in that
        /// order, which the code reads as cells 0 to 3. The first row spinner has a minimum of 1.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.dataGridViewPreview = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxOtherDelimiter = new System.Windows.Forms.TextBox();
            this.radioButtonComma = new System.Windows.Forms.RadioButton();
            this.radioButtonOther = new System.Windows.Forms.RadioButton();
            this.radioButtonSemicolon = new System.Windows.Forms.RadioButton();
            this.radioButtonTab = new System.Windows.Forms.RadioButton();
            this.groupBoxTextIdentifier = new System.Windows.Forms.GroupBox();
            this.radioButtonNoQuote = new System.Windows.Forms.RadioButton();
            this.radioButtonSingleQuote = new System.Windows.Forms.RadioButton();
            this.radioButtonDoubleQuote = new System.Windows.Forms.RadioButton();
            this.comboBoxEncoding = new System.Windows.Forms.ComboBox();
            this.groupBoxEncoding = new System.Windows.Forms.GroupBox();
            this.groupBoxColumnAssignment = new System.Windows.Forms.GroupBox();
            this.buttonInvertSelection = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.dataGridViewColumns = new System.Windows.Forms.DataGridView();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.numericUpDownFirstRow = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxFirstRowHeader = new System.Windows.Forms.CheckBox();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.labelError = new System.Windows.Forms.Label();
            this.Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DoImportAttrib = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Attribute = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxTextIdentifier.SuspendLayout();
            this.groupBoxEncoding.SuspendLayout();
            this.groupBoxColumnAssignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).BeginInit();
            this.groupBoxPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFirstRow)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(655, 512);
            this.buttonHelp.Name = "_f5c_";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 10;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(574, 512);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(493, 512);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // dataGridViewPreview
            // 
            this.dataGridViewPreview.AllowUserToAddRows = false;
            this.dataGridViewPreview.AllowUserToDeleteRows = false;
            this.dataGridViewPreview.AllowUserToOrderColumns = true;
            this.dataGridViewPreview.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPreview.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPreview.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewPreview.Name = "dataGridViewPreview";
            this.dataGridViewPreview.ReadOnly = true;
            this.dataGridViewPreview.Size = new System.Drawing.Size(714, 138);
            this.dataGridViewPreview.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxOtherDelimiter);
            this.groupBox1.Controls.Add(this.radioButtonComma);
            this.groupBox1.Controls.Add(this.radioButtonOther);
            this.groupBox1.Controls.Add(this.radioButtonSemicolon);
            this.groupBox1.Controls.Add(this.radioButtonTab);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(234, 145);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelColumnDelimiter";
            // 
            // textBoxOtherDelimiter
            // 
            this.textBoxOtherDelimiter.Location = new System.Drawing.Point(42, 111);
            this.textBoxOtherDelimiter.MaxLength = 1;
            this.textBoxOtherDelimiter.Name = "textBoxOtherDelimiter";
            this.textBoxOtherDelimiter.Size = new System.Drawing.Size(31, 20);
            this.textBoxOtherDelimiter.TabIndex = 4;
            this.textBoxOtherDelimiter.TextChanged += new System.EventHandler(this.textBoxOtherDelimiter_TextChanged);
            // 
            // radioButtonComma
            // 
            this.radioButtonComma.AutoSize = true;
            this.radioButtonComma.Location = new System.Drawing.Point(23, 42);
            this.radioButtonComma.Name = "radioButtonComma";
            this.radioButtonComma.Size = new System.Drawing.Size(138, 17);
            this.radioButtonComma.TabIndex = 1;
            this.radioButtonComma.TabStop = true;
            this.radioButtonComma.Text = "~OptionDelimiterComma";
            this.radioButtonComma.UseVisualStyleBackColor = true;
            this.radioButtonComma.CheckedChanged += new System.EventHandler(this.radioButtonDelimiter_CheckedChanged);
            // 
            // radioButtonOther
            // 
            this.radioButtonOther.AutoSize = true;
            this.radioButtonOther.Location = new System.Drawing.Point(23, 88);
            this.radioButtonOther.Name = "radioButtonOther";
            this.radioButtonOther.Size = new System.Drawing.Size(129, 17);
            this.radioButtonOther.TabIndex = 3;
            this.radioButtonOther.TabStop = true;
            this.radioButtonOther.Text = "~OptionDelimiterOther";
            this.radioButtonOther.UseVisualStyleBackColor = true;
            this.radioButtonOther.CheckedChanged += new System.EventHandler(this.radioButtonDelimiter_CheckedChanged);
            // 
            // radioButtonSemicolon
            // 
            this.radioButtonSemicolon.AutoSize = true;
            this.radioButtonSemicolon.Location = new System.Drawing.Point(23, 65);
            this.radioButtonSemicolon.Name = "radioButtonSemicolon";
            this.radioButtonSemicolon.Size = new System.Drawing.Size(152, 17);
            this.radioButtonSemicolon.TabIndex = 2;
            this.radioButtonSemicolon.TabStop = true;
            this.radioButtonSemicolon.Text = "~OptionDelimiterSemicolon";
            this.radioButtonSemicolon.UseVisualStyleBackColor = true;
            this.radioButtonSemicolon.CheckedChanged += new System.EventHandler(this.radioButtonDelimiter_CheckedChanged);
            // 
            // radioButtonTab
            // 
            this.radioButtonTab.AutoSize = true;
            this.radioButtonTab.Location = new System.Drawing.Point(23, 19);
            this.radioButtonTab.Name = "radioButtonTab";
            this.radioButtonTab.Size = new System.Drawing.Size(108, 17);
            this.radioButtonTab.TabIndex = 0;
            this.radioButtonTab.TabStop = true;
            this.radioButtonTab.Text = "~OptionTabulator";
            this.radioButtonTab.UseVisualStyleBackColor = true;
            this.radioButtonTab.CheckedChanged += new System.EventHandler(this.radioButtonDelimiter_CheckedChanged);
            // 
            // groupBoxTextIdentifier
            // 
            this.groupBoxTextIdentifier.Controls.Add(this.radioButtonNoQuote);
            this.groupBoxTextIdentifier.Controls.Add(this.radioButtonSingleQuote);
            this.groupBoxTextIdentifier.Controls.Add(this.radioButtonDoubleQuote);
            this.groupBoxTextIdentifier.Location = new System.Drawing.Point(12, 163);
            this.groupBoxTextIdentifier.Name = "groupBoxTextIdentifier";
            this.groupBoxTextIdentifier.Size = new System.Drawing.Size(234, 92);
            this.groupBoxTextIdentifier.TabIndex = 1;
            this.groupBoxTextIdentifier.TabStop = false;
            this.groupBoxTextIdentifier.Text = "~LabelTextIdentificator";
            // 
            // radioButtonNoQuote
            // 
            this.radioButtonNoQuote.AutoSize = true;
            this.radioButtonNoQuote.Location = new System.Drawing.Point(23, 65);
            this.radioButtonNoQuote.Name = "radioButtonNoQuote";
            this.radioButtonNoQuote.Size = new System.Drawing.Size(165, 17);
            this.radioButtonNoQuote.TabIndex = 2;
            this.radioButtonNoQuote.TabStop = true;
            this.radioButtonNoQuote.Text = "~OptionTextIdentificatorNone";
            this.radioButtonNoQuote.UseVisualStyleBackColor = true;
            this.radioButtonNoQuote.CheckedChanged += new System.EventHandler(this.radioButtonQuote_CheckedChanged);
            // 
            // radioButtonSingleQuote
            // 
            this.radioButtonSingleQuote.AutoSize = true;
            this.radioButtonSingleQuote.Location = new System.Drawing.Point(23, 42);
            this.radioButtonSingleQuote.Name = "radioButtonSingleQuote";
            this.radioButtonSingleQuote.Size = new System.Drawing.Size(121, 17);
            this.radioButtonSingleQuote.TabIndex = 1;
            this.radioButtonSingleQuote.TabStop = true;
            this.radioButtonSingleQuote.Text = "~OptionSingleQuote";
            this.radioButtonSingleQuote.UseVisualStyleBackColor = true;
            this.radioButtonSingleQuote.CheckedChanged += new System.EventHandler(this.radioButtonQuote_CheckedChanged);
            // 
            // radioButtonDoubleQuote
            // 
            this.radioButtonDoubleQuote.AutoSize = true;
            this.radioButtonDoubleQuote.Location = new System.Drawing.Point(23, 19);
            this.radioButtonDoubleQuote.Name = "radioButtonDoubleQuote";
            this.radioButtonDoubleQuote.Size = new System.Drawing.Size(126, 17);
            this.radioButtonDoubleQuote.TabIndex = 0;
            this.radioButtonDoubleQuote.TabStop = true;
            this.radioButtonDoubleQuote.Text = "~OptionDoubleQuote";
            this.radioButtonDoubleQuote.UseVisualStyleBackColor = true;
            this.radioButtonDoubleQuote.CheckedChanged += new System.EventHandler(this.radioButtonQuote_CheckedChanged);
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.FormattingEnabled = true;
            this.comboBoxEncoding.Location = new System.Drawing.Point(6, 19);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(222, 21);
            this.comboBoxEncoding.TabIndex = 0;
            this.comboBoxEncoding.SelectedIndexChanged += new System.EventHandler(this.comboBoxEncoding_SelectedIndexChanged);
            // 
            // groupBoxEncoding
            // 
            this.groupBoxEncoding.Controls.Add(this.comboBoxEncoding);
            this.groupBoxEncoding.Location = new System.Drawing.Point(12, 261);
            this.groupBoxEncoding.Name = "groupBoxEncoding";
            this.groupBoxEncoding.Size = new System.Drawing.Size(234, 52);
            this.groupBoxEncoding.TabIndex = 2;
            this.groupBoxEncoding.TabStop = false;
            this.groupBoxEncoding.Text = "~LabelCharacterCode";
            // 
            // groupBoxColumnAssignment
            // 
            this.groupBoxColumnAssignment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxColumnAssignment.Controls.Add(this.buttonInvertSelection);
            this.groupBoxColumnAssignment.Controls.Add(this.buttonSelectAll);
            this.groupBoxColumnAssignment.Controls.Add(this.dataGridViewColumns);
            this.groupBoxColumnAssignment.Location = new System.Drawing.Point(252, 12);
            this.groupBoxColumnAssignment.Name = "groupBoxColumnAssignment";
            this.groupBoxColumnAssignment.Size = new System.Drawing.Size(480, 301);
            this.groupBoxColumnAssignment.TabIndex = 3;
            this.groupBoxColumnAssignment.TabStop = false;
            this.groupBoxColumnAssignment.Text = "~LabelColumnAssignment";
            // 
            // buttonInvertSelection
            // 
            this.buttonInvertSelection.Location = new System.Drawing.Point(155, 272);
            this.buttonInvertSelection.Name = "buttonInvertSelection";
            this.buttonInvertSelection.Size = new System.Drawing.Size(143, 23);
            this.buttonInvertSelection.TabIndex = 2;
            this.buttonInvertSelection.Text = "~ButtonInvertSelection";
            this.buttonInvertSelection.UseVisualStyleBackColor = true;
            this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new System.Drawing.Point(6, 272);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(143, 23);
            this.buttonSelectAll.TabIndex = 1;
            this.buttonSelectAll.Text = "~ButtonSelectAll";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // dataGridViewColumns
            // 
            this.dataGridViewColumns.AllowUserToAddRows = false;
            this.dataGridViewColumns.AllowUserToDeleteRows = false;
            this.dataGridViewColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewColumns.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column,
            this.DoImportAttrib,
            this.Attribute,
            this.Type});
            this.dataGridViewColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewColumns.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewColumns.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewColumns.Name = "dataGridViewColumns";
            this.dataGridViewColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewColumns.ShowEditingIcon = false;
            this.dataGridViewColumns.Size = new System.Drawing.Size(474, 250);
            this.dataGridViewColumns.TabIndex = 0;
            this.dataGridViewColumns.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewColumns_CellContentClick);
            this.dataGridViewColumns.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewColumns_EditingControlShowing);
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPreview.Controls.Add(this.dataGridViewPreview);
            this.groupBoxPreview.Location = new System.Drawing.Point(12, 345);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(720, 157);
            this.groupBoxPreview.TabIndex = 7;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "~LabelPreview";
            // 
            // numericUpDownFirstRow
            // 
            this.numericUpDownFirstRow.Location = new System.Drawing.Point(407, 318);
            this.numericUpDownFirstRow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFirstRow.Name = "numericUpDownFirstRow";
            this.numericUpDownFirstRow.Size = new System.Drawing.Size(61, 20);
            this.numericUpDownFirstRow.TabIndex = 6;
            this.numericUpDownFirstRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownFirstRow.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFirstRow.ValueChanged += new System.EventHandler(this.numericUpDownFirstRow_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(252, 320);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "~LabelFirstTableRow";
            // 
            // checkBoxFirstRowHeader
            // 
            this.checkBoxFirstRowHeader.AutoSize = true;
            this.checkBoxFirstRowHeader.Location = new System.Drawing.Point(18, 319);
            this.checkBoxFirstRowHeader.Name = "checkBoxFirstRowHeader";
            this.checkBoxFirstRowHeader.Size = new System.Drawing.Size(183, 17);
            this.checkBoxFirstRowHeader.TabIndex = 4;
            this.checkBoxFirstRowHeader.Text = "~OptionFirstRowIsColumnHeader";
            this.checkBoxFirstRowHeader.UseVisualStyleBackColor = true;
            this.checkBoxFirstRowHeader.CheckedChanged += new System.EventHandler(this.checkBoxFirstRowHeader_CheckedChanged);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 500;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelError.AutoSize = true;
            this.labelError.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(15, 515);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(49, 17);
            this.labelError.TabIndex = 11;
            this.labelError.Text = "Error!";
            this.labelError.Visible = false;
            // 
            // Column
            // 
            this.Column.HeaderText = "~LabelColumn";
            this.Column.Name = "Column";
            this.Column.ReadOnly = true;
            // 
            // DoImportAttrib
            // 
            this.DoImportAttrib.HeaderText = "~OptionDoImportAttribute";
            this.DoImportAttrib.Name = "DoImportAttrib";
            // 
            // Attribute
            // 
            this.Attribute.DropDownWidth = 200;
            this.Attribute.HeaderText = "~OptionPredefinedAttribute";
            this.Attribute.MaxDropDownItems = 16;
            this.Attribute.Name = "Attribute";
            this.Attribute.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Attribute.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Type
            // 
            this.Type.HeaderText = "~LabelDataType";
            this.Type.Name = "Type";
            // 
            // ImportDataBase
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(742, 547);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.checkBoxFirstRowHeader);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDownFirstRow);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.groupBoxColumnAssignment);
            this.Controls.Add(this.groupBoxEncoding);
            this.Controls.Add(this.groupBoxTextIdentifier);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "ImportDataBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportDataBase";
            this.Load += new System.EventHandler(this.ImportDataBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).EndInit();
            this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
            this.groupBoxTextIdentifier.ResumeLayout(false);
        this.groupBoxTextIdentifier.PerformLayout();
            this.groupBoxEncoding.ResumeLayout(false);
            this.groupBoxColumnAssignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).EndInit();
            this.groupBoxPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFirstRow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
