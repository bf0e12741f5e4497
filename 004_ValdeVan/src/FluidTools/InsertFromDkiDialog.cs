/*
 * Lets the user pick parts from one of several CatalogueFile databases of DkiDbStruct records,
 * shows ranked matches in a results grid with symbol and photo previews, and hands the chosen
 * parts back in res_list. When the caller passes a symbol name, the dialog runs in single-pick
 * mode: the cart is hidden and OK takes the selected row. Without a symbol name, the user collects
 * parts with quantities in a cart grid. Every search goes through CreateRows, which filters
 * records by symbol, accessory part numbers and checked columns, scores them with
 * MatchRank/ContainsText and sorts by that score; searchWorker runs it off the UI thread. Other
 * workers build a fuzzy-spelling word file, load the remaining databases one at a time and read
 * the image database that GetPartImage parses. The locked flag keeps programmatic rebuilding of
 * grids, columns and the filter list from firing the handlers that save layout, rebuild cart_list
 * or start searches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GalriVia;
using static GalriVia.XMLInOut;

namespace FluidTools
{
	public class InsertFromDkiDialog : Form
	{
		/// <summary>
		/// en-US number format used after commas are turned into dots, so lengths and prices parse
		/// with '.' as the decimal separator whatever the user's culture is.
		/// </summary>
		private static NumberFormatInfo numberFormat = new CultureInfo("en-US", false).NumberFormat;

		/// <summary>
		/// Records of the database now in use; once that database is loaded, this is the list of
		/// dbLists[dbIndex].
		/// </summary>
		private List<DkiDbStruct> dbList;
		/// <summary>
		/// All selectable databases; an entry whose list is still null is loaded later, either by
		/// dbLoadWorker or synchronously when the user selects it.
		/// </summary>
		private CatalogueFile[] dbLists;
		private int dbIndex;
		/// <summary>
		/// Requested symbol after MapSymbolName; non-null puts the dialog in single-pick mode and
		/// turns on the symbol filter in CreateRows.
		/// </summary>
		private string sym_name;
		/// <summary>
		/// Part number that pre-fills the search box; CreateRows selects the row whose partno
		/// equals it.
		/// </summary>
		private string part_nr;
		/// <summary>
		/// Set from sym_type in the constructor: 2 to 10 for the recognised valve type strings, 0
		/// for anything else.
		/// </summary>
		private int pinCount;
		private int connectionCount;
		/// <summary>
		/// Form size minus grid size, taken in Dialog_Load after layout; Dialog_Resize keeps these
		/// gaps constant. Both stay zero before Load, so earlier resizes change nothing.
		/// </summary>
		private Size resultGridMargin;
		private Size cartGridMargin;
		private SharedResources.LanguageTable translations;
		private WebLinksControl webLinks;
		private LibraryWindow symbolLibrary;
		private BackgroundWorker searchWorker;
		private BackgroundWorker spellWorker;
		private BackgroundWorker dbLoadWorker;
		private BackgroundWorker imageDbWorker;
		/// <summary>
		/// Set when a cart amount cell fails to parse as an unsigned number.
		/// </summary>
		private bool error;
		private bool initialized;
		/// <summary>
		/// True while the code itself rebuilds columns, rows or the filter list. While it is set,
		/// ItemCheck, column-layout and RowsRemoved handlers ignore those changes and StartSearch
		/// does nothing.
		/// </summary>
		private bool locked;
		private string lang;
		/// <summary>
		/// Indexed like dbLists: the path of each database's fuzzy word file, or null when none
		/// exists. spellFileIsTemp marks files written to the temp folder, which Dialog_FormClosing
		/// deletes.
		/// </summary>
		private string[] spellFiles;
		/// <summary>
		/// The whole image database held in memory. imageDbWorker's completion handler writes it
		/// and GetPartImage reads it, both under imageDbLock.
		/// </summary>
		private byte[] imageDb;
		private bool[] spellFileIsTemp;
		private MainFrame.UserOptions options;
		private MainFrame mainFrame;
		private ProgressForm progress;

		private object imageDbLock = new object();

		/// <summary>
		/// Score that means "no match". A real score is a length difference and stays below this
		/// value; ContainsText treats any score at or above it as failure.
		/// </summary>
		private const int NoMatch = 10000;

		/// <summary>
		/// Accessory part numbers from the caller. While the set is non-empty and the symbol-only
		/// box is checked, CreateRows keeps only parts whose partno is a key here. Dialog_Load sets
		/// it to null to drop this filter.
		/// </summary>
		private Dictionary<string, bool> acc_pns = new Dictionary<string, bool>();

		/// <summary>
		/// Parts handed back to the caller, filled by buttonOK_Click or Search.
		/// </summary>
		public List<DkiDbStruct> res_list = new List<DkiDbStruct>();

		/// <summary>
		/// Parts collected in cart mode. They are the same DkiDbStruct objects as in dbList, or
		/// clones made by EditPart, and count holds the chosen quantity.
		/// </summary>
		public List<DkiDbStruct> cart_list = new List<DkiDbStruct>();

		/// <summary>
		/// Most rows CreateRows is asked to build in one run; see the max_items check there for the
		/// exact count.
		/// </summary>
		private int maxResults = 100000;

		/// <summary>
		/// Fuzzy word lookup against the spelling files; it is disposed in Dialog_FormClosed.
		/// </summary>
		private SimSearch fuzzySearch = new SimSearch();

		private bool firstLoad = true;

		/// <summary>
		/// Chooses which symbol field (sym/SymUpper or AltSym/AltSymUpper) is used to filter, match
		/// and display. It is recomputed in Dialog_Load and on every database change, and is always
		/// true for databases after index 0.
		/// </summary>
		private bool useDkiSymbol;

		/// <summary>
		/// Split catalogue text into words for the spelling file; subWordSeparators split those
		/// words a second time.
		/// </summary>
		private static char[] wordSeparators = new char[] { ' ', ',', '.', ')', '(', ':' };
		private static char[] subWordSeparators = new char[] { '-', '/' };

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.PictureBox pictureBoxDkiSymbol;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.CheckedListBox checkedListBoxColumns;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.CheckBox checkBoxFuzzy;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.DataGridView dataGridViewResults;
		private System.Windows.Forms.DataGridView dataGridViewCart;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.Button buttonRemove;
		public System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.CheckBox checkBoxSymbolOnly;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripWeb;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDocuments;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDataSheet;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAccessories;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCad;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPartImagePhoto;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPartImageSymbol;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPartImageLineDraw;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSpareParts;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripSymbolPic;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopySymbol;
		private System.Windows.Forms.PictureBox pictureBoxPhoto;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripPhoto;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyPhoto;
		private System.Windows.Forms.PictureBox pictureBoxAltSymbol;
		private System.Windows.Forms.RadioButton radioButtonDkiSymbol;
		private System.Windows.Forms.RadioButton radioButtonAltSymbol;

		/// <summary>
		/// Orders result rows by the score CreateRows stores in _f49ca_, lowest first, so the
		/// closest matches appear at the top. Scores stay below NoMatch, so the subtraction cannot
		/// overflow.
		/// </summary>
		private class RankComparer : System.Collections.Generic.IComparer<DataGridViewRow>
		{
			// Sort by matching rate asc
			public int Compare(DataGridViewRow a, DataGridViewRow b)
			{
				DkiDbStruct dbs_b = (DkiDbStruct)b.Tag;
				DkiDbStruct dbs_a = (DkiDbStruct)a.Tag;
				return dbs_a._f49ca_ - dbs_b._f49ca_;
			}
		}

		/// <summary>
		/// Orders word arrays by how many alternatives they hold, fewest first; CreateRows sorts
		/// list_text with it before ranking.
		/// </summary>
		public class LengthComparer : System.Collections.Generic.IComparer<string[]>
		{
			// Sort by matching rate asc
			public int Compare(string[] x, string[] y)
			{
				return x.Length - y.Length;
			}
		}

		/// <summary>
		/// One entry in the column filter list: id is the column tag, used as the attribute key in
		/// search filters; text is the translated label shown to the user.
		/// </summary>
		public class ColumnItem
		{
			public string id;
			public string text;

			public ColumnItem(string str, string item_text)
			{
				id = str;
				text = item_text;
			}

			public override string ToString()
			{
				return this.text;
			}
		}

		/// <summary>
		/// Carries the search text to searchWorker; a null text means no text filter at all.
		/// </summary>
		private struct SearchArgument
		{
			public string text;
		}

		/// <summary>
		/// Matches both ProgressForm.SetValue and BackgroundWorker.ReportProgress, so CreateRows
		/// can report progress to either one.
		/// </summary>
		private delegate void SetProgressBarValueDelegate(int val);

		/// <summary>
		/// BackgroundWorker raises ProgressChanged on the thread that started the worker, so here
		/// the bar is touched on the UI thread.
		/// </summary>
		private void searchWorker_ProgressChanged(object user_state, ProgressChangedEventArgs e)
		{
			SetProgressBarValue(e.ProgressPercentage);
		}

		/// <summary>
		/// Clamps the value into the bar's range, so 120 becomes 100. A value of 0 shows the bar
		/// and 100 hides it, so the bar is visible from the start of a search until it ends. Any
		/// exception is swallowed.
		/// </summary>
		private void SetProgressBarValue(int val)
		{
			try
			{
				if (val < progressBar.Minimum)
				{
					val = progressBar.Minimum;
				}
				if (val > progressBar.Maximum)
				{
					val = progressBar.Maximum;
				}
				progressBar.Value = val;
				if (val == 0)
				{
					progressBar.Show();
				}
				progressBar.Refresh();
				progressBar.Update();
				if (val == 100)
				{
					progressBar.Hide();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns symbol unchanged when a record in list carries it, upper-case compared, in the
		/// symbol field useDkiSymbol selects. Otherwise it looks the symbol up in a fixed table of
		/// alternative codes and returns the first entry that matches, or symbol itself if none
		/// does.
		/// </summary>
		private string MapSymbolName(string symbol, List<DkiDbStruct> list)
		{
			// Null or empty symbols come back as they were.
			if (string.IsNullOrEmpty(symbol))
			{
				return symbol;
			}

			string cupper = symbol.ToUpper();

			// A direct hit in the active symbol field means no mapping is needed.
			if (useDkiSymbol) // Symbol
			{
				foreach (DkiDbStruct dbs in list)
				{
					if (dbs.SymUpper == cupper)
					{
						return symbol;
					}
				}
			}
			else // Part no
			{
				foreach (DkiDbStruct dbs in list)
				{
					if (dbs.AltSymUpper == cupper)
					{
						return symbol;
					}
				}
			}
			// The table is checked top to bottom and the first match wins. For example, "00991765"
			// matches at the comparison that returns "00991760", so its later entries are never
			// consulted.
			if ("00991583" == cupper)
			{
				return "00991587";
			}
			if ("00991007" == cupper)
			{
				return "00992145";
			}
			if ("00991405" == cupper)
			{
				return "00991401";
			}
			if ("00991684" == cupper)
			{
				return "00991683";
			}
			if ("00991546" == cupper)
			{
				return "00991774";
			}
			if ("00991948" == cupper)
			{
				return "00992841";
			}
			if ("00991571" == cupper)
			{
				return "00991759";
			}
			if ("00991557" == cupper)
			{
				return "00991758";
			}
			if ("00991596" == cupper)
			{
				return "00991765";
			}
			if ("00991572" == cupper)
			{
				return "00991767";
			}
			if ("00991586" == cupper)
			{
				return "00991590";
			}
			if ("00991553" == cupper)
			{
				return "00991777";
			}
			if ("00991585" == cupper)
			{
				return "00991589";
			}
			if ("00991755" == cupper)
			{
				return "00991760";
			}
			if ("00991682" == cupper)
			{
				return "00991027";
			}
			if ("00991265" == cupper)
			{
				return "00991266";
			}
			if ("00991564" == cupper)
			{
				return "00991764";
			}
			if ("00991540" == cupper)
			{
				return "00991559";
			}
			if ("00991522" == cupper)
			{
				return "00991771";
			}
			if ("00991765" == cupper)
			{
				return "00991760";
			}
			if ("00991760" == cupper)
			{
				return "00991764";
			}
			if ("00991598" == cupper)
			{
				return "00991766";
			}
			if ("00991523" == cupper)
			{
				return "00991755";
			}
			if ("00991552" == cupper)
			{
				return "00991776";
			}
			if ("00991526" == cupper)
			{
				return "00991757";
			}
			if ("00991595" == cupper)
			{
				return "00991766";
			}
			if ("00991555" == cupper)
			{
				return "00991778";
			}
			if ("00991757" == cupper)
			{
				return "00991764";
			}
			if ("00991545" == cupper)
			{
				return "00991773";
			}
			if ("00991383" == cupper)
			{
				return "00992823";
			}
			if ("00991509" == cupper)
			{
				return "00991599";
			}
			if ("00991565" == cupper)
			{
				return "00991765";
			}
			if ("00991584" == cupper)
			{
				return "00991588";
			}
			if ("00991763" == cupper)
			{
				return "00991766";
			}
			if ("00991597" == cupper)
			{
				return "00991766";
			}
			if ("00991009" == cupper)
			{
				return "00991024";
			}
			if ("00991825" == cupper)
			{
				return "00992840";
			}
			if ("00991696" == cupper)
			{
				return "00992801";
			}
			if ("00991538" == cupper)
			{
				return "00991558";
			}
			if ("00991649" == cupper)
			{
				return "00991848";
			}
			if ("00991570" == cupper)
			{
				return "00991766";
			}
			if ("00991790" == cupper)
			{
				return "00994026";
			}
			if ("00991759" == cupper)
			{
				return "00991765";
			}
			if ("00991061" == cupper)
			{
				return "00991057";
			}
			if ("00991521" == cupper)
			{
				return "00991770";
			}
			if ("00991505" == cupper)
			{
				return "00991597";
			}
			if ("00991826" == cupper)
			{
				return "00992836";
			}
			if ("00991224" == cupper)
			{
				return "00992255";
			}
			if ("00991527" == cupper)
			{
				return "00991760";
			}
			if ("00991503" == cupper)
			{
				return "00991768";
			}
			if ("00991562" == cupper)
			{
				return "00991762";
			}
			if ("00991550" == cupper)
			{
				return "00991775";
			}
			if ("00991824" == cupper)
			{
				return "00992837";
			}
			if ("00991650" == cupper)
			{
				return "00991847";
			}
			if ("00991563" == cupper)
			{
				return "00991763";
			}
			if ("00991756" == cupper)
			{
				return "00991760";
			}
			if ("00991549" == cupper)
			{
				return "00991775";
			}
			if ("00991758" == cupper)
			{
				return "00991765";
			}
			if ("00991548" == cupper)
			{
				return "00991598";
			}
			if ("00991525" == cupper)
			{
				return "00991772";
			}
			if ("00991554" == cupper)
			{
				return "00991756";
			}
			if ("00991587" == cupper)
			{
				return "00991583";
			}
			if ("00992145" == cupper)
			{
				return "00991007";
			}
			if ("00991401" == cupper)
			{
				return "00991405";
			}
			if ("00991683" == cupper)
			{
				return "00991684";
			}
			if ("00991774" == cupper)
			{
				return "00991546";
			}
			if ("00992841" == cupper)
			{
				return "00991948";
			}
			if ("00991759" == cupper)
			{
				return "00991571";
			}
			if ("00991758" == cupper)
			{
				return "00991557";
			}
			if ("00991765" == cupper)
			{
				return "00991596";
			}
			if ("00991767" == cupper)
			{
				return "00991572";
			}
			if ("00991590" == cupper)
			{
				return "00991586";
			}
			if ("00991777" == cupper)
			{
				return "00991553";
			}
			if ("00991589" == cupper)
			{
				return "00991585";
			}
			if ("00991760" == cupper)
			{
				return "00991755";
			}
			if ("00991027" == cupper)
			{
				return "00991682";
			}
			if ("00991266" == cupper)
			{
				return "00991265";
			}
			if ("00991764" == cupper)
			{
				return "00991564";
			}
			if ("00991559" == cupper)
			{
				return "00991540";
			}
			if ("00991771" == cupper)
			{
				return "00991522";
			}
			if ("00991760" == cupper)
			{
				return "00991765";
			}
			if ("00991764" == cupper)
			{
				return "00991760";
			}
			if ("00991766" == cupper)
			{
				return "00991598";
			}
			if ("00991755" == cupper)
			{
				return "00991523";
			}
			if ("00991776" == cupper)
			{
				return "00991552";
			}
			if ("00991757" == cupper)
			{
				return "00991526";
			}
			if ("00991766" == cupper)
			{
				return "00991595";
			}
			if ("00991778" == cupper)
			{
				return "00991555";
			}
			if ("00991764" == cupper)
			{
				return "00991757";
			}
			if ("00991773" == cupper)
			{
				return "00991545";
			}
			if ("00992823" == cupper)
			{
				return "00991383";
			}
			if ("00991599" == cupper)
			{
				return "00991509";
			}
			if ("00991765" == cupper)
			{
				return "00991565";
			}
			if ("00991588" == cupper)
			{
				return "00991584";
			}
			if ("00991766" == cupper)
			{
				return "00991763";
			}
			if ("00991766" == cupper)
			{
				return "00991597";
			}
			if ("00991024" == cupper)
			{
				return "00991009";
			}
			if ("00992840" == cupper)
			{
				return "00991825";
			}
			if ("00992801" == cupper)
			{
				return "00991696";
			}
			if ("00991558" == cupper)
			{
				return "00991538";
			}
			if ("00991848" == cupper)
			{
				return "00991649";
			}
			if ("00991766" == cupper)
			{
				return "00991570";
			}
			if ("00994026" == cupper)
			{
				return "00991790";
			}
			if ("00991765" == cupper)
			{
				return "00991759";
			}
			if ("00991057" == cupper)
			{
				return "00991061";
			}
			if ("00991770" == cupper)
			{
				return "00991521";
			}
			if ("00991597" == cupper)
			{
				return "00991505";
			}
			if ("00992836" == cupper)
			{
				return "00991826";
			}
			if ("00992255" == cupper)
			{
				return "00991224";
			}
			if ("00991760" == cupper)
			{
				return "00991527";
			}
			if ("00991768" == cupper)
			{
				return "00991503";
			}
			if ("00991762" == cupper)
			{
				return "00991562";
			}
			if ("00991775" == cupper)
			{
				return "00991550";
			}
			if ("00992837" == cupper)
			{
				return "00991824";
			}
			if ("00991847" == cupper)
			{
				return "00991650";
			}
			if ("00991763" == cupper)
			{
				return "00991563";
			}
			if ("00991760" == cupper)
			{
				return "00991756";
			}
			if ("00991775" == cupper)
			{
				return "00991549";
			}
			if ("00991765" == cupper)
			{
				return "00991758";
			}
			if ("00991598" == cupper)
			{
				return "00991548";
			}
			if ("00991772" == cupper)
			{
				return "00991525";
			}
			if ("00991756" == cupper)
			{
				return "00991554";
			}

			// No entry matched, so the name is kept.
			return symbol;
		}

		/// <summary>
		/// The caller supplies the databases and start index, an optional symbol and part number,
		/// pin and connection information, the symbol library, the language and accessory part
		/// numbers. Everything that needs the controls' real sizes, and the first search, waits for
		/// Dialog_Load.
		/// </summary>
		public InsertFromDkiDialog(
			CatalogueFile[] lists,
			int db_index,
			string symbol,
			int connections,
			string p_nr,
			string sym_type,
			LibraryWindow sym_lib,
			string language,
			MainFrame main_frame,
			string[] accessory_part_nos,
			FTCircuit circ) : base()
		{
			// The controls must exist before TranslateControls walks them and replaces their "~"
			// keys.
			this.InitializeComponent();

			// Translate the GUI controls in this window.
			SharedResources.TranslateControls((Form)this);
			SharedResources.TranslateControls(contextMenuStripSymbolPic.Items);
			SharedResources.TranslateControls(contextMenuStripPhoto.Items);

			SharedResources.ReplaceHelpButton(this, buttonHelp, HelpButtonClicked);

			// First value only: Dialog_Load recomputes it, this time taking the database index
			// into account.
			useDkiSymbol = !main_frame._f1aa9_._f25ce_;

			try
			{
				// A translation table exists only when a circuit is given. If the lookup fails,
				// the table stays null and column headers fall back to SharedResources._f343d_.
				if (circ != null)
				{
					FTProject ftp = main_frame._f1456_(circ);
					translations = SharedResources.GetTranslationTable(circ, ftp);
				}
			}
			catch
			{
				translations = null;
			}

			dbLists = lists;

			// An out-of-range index, or a database not loaded yet, falls back to database 0; for
			// example, index 5 with three databases becomes 0. If list 0 is null as well, dbList
			// stays null and Dialog_Load returns early.
			if ((db_index < 0) || (db_index >= dbLists.Length) ||
				(lists[db_index].list == null))
			{
				db_index = 0;
			}

			dbList = lists[db_index].list;
			// Update accessory part numbers dict
			if (accessory_part_nos != null)
			{
				// Duplicate part numbers are skipped, so the dictionary works as a set.
				foreach (string s in accessory_part_nos)
				{
					if (!acc_pns.ContainsKey(s))
					{
						acc_pns.Add(s, true);
					}
				}
			}

			dbIndex = db_index;

			try
			{
				// Must come after dbList and useDkiSymbol are set, because MapSymbolName searches
				// that list in that field.
				sym_name = MapSymbolName(symbol, dbList);
				part_nr = p_nr;
				pinCount = 0;
				connectionCount = connections;
				try
				{
					// Only exact matches with the listed type strings set a pin count; null or any
					// other type leaves 0.
					if (sym_type != null)
					{
						if (sym_type == "Pneu.DirectionalValve.TwoPins")
						{
							pinCount = 2;
						}
						else if (sym_type == "Pneu.DirectionalValve.ThreePins")
						{
							pinCount = 3;
						}
						else if (sym_type == "Pneu.DirectionalValve.FourPins")
						{
							pinCount = 4;
						}
						else if (sym_type == "Pneu.DirectionalValve.FivePins")
						{
							pinCount = 5;
						}
						else if (sym_type == "Pneu.DirectionalValve.SixPins")
						{
							pinCount = 6;
						}
						else if (sym_type == "Pneu.DirectionalValve.SevenPins")
						{
							pinCount = 7;
						}
						else if (sym_type == "Pneu.DirectionalValve.EightPins")
						{
							pinCount = 8;
						}
						else if (sym_type == "Pneu.DirectionalValve.NinePins")
						{
							pinCount = 9;
						}
						else if (sym_type == "Pneu.DirectionalValve.TenPins")
						{
							pinCount = 10;
						}
					}
				}
				catch
				{
					pinCount = 0;
				}

				symbolLibrary = sym_lib;
				lang = language;

				// One spelling-file slot and one temp flag per database, matching dbLists by
				// index.
				spellFiles = new string[lists.Length];
				spellFileIsTemp = new bool[lists.Length];

				// Supports cancellation and progress. A cancelled run is restarted by
				// searchWorker_RunWorkerCompleted with the current search text.
				searchWorker = new BackgroundWorker();
				searchWorker.WorkerSupportsCancellation = true;
				searchWorker.DoWork += new DoWorkEventHandler(searchWorker_DoWork);
				searchWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(searchWorker_RunWorkerCompleted);
				searchWorker.WorkerReportsProgress = true;
				searchWorker.ProgressChanged += new ProgressChangedEventHandler(searchWorker_ProgressChanged);

				spellWorker = new BackgroundWorker();
				spellWorker.WorkerSupportsCancellation = true;
				spellWorker.DoWork += new DoWorkEventHandler(spellWorker_DoWork);
				spellWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(spellWorker_RunWorkerCompleted);

				dbLoadWorker = new BackgroundWorker();
				dbLoadWorker.WorkerSupportsCancellation = true;
				dbLoadWorker.DoWork += new DoWorkEventHandler(dbLoadWorker_DoWork);
				dbLoadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dbLoadWorker_RunWorkerCompleted);

				imageDbWorker = new BackgroundWorker();
				// The image loader cannot be cancelled; its result is simply stored when it
				// arrives.
				imageDbWorker.WorkerSupportsCancellation = false;
				imageDbWorker.DoWork += new DoWorkEventHandler(imageDbWorker_DoWork);
				imageDbWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(imageDbWorker_RunWorkerCompleted);
			}
			catch
			{
			}

			// mainFrame and options are set only here, after the workers exist; nothing before
			// this point reads them through these fields.
			mainFrame = main_frame;
			options = mainFrame._f1aa9_;

			System.GC.Collect();
		}

		/// <summary>
		/// Sets up mode, layout, columns and the first search synchronously, behind a progress
		/// form, then starts the background loads. Any exception ends setup silently, and
		/// initialized then stays false.
		/// </summary>
		private void Dialog_Load(object sender, EventArgs e)
		{
			// With no records, initialized stays false, so StartSearch and database changes do
			// nothing.
			if (dbList == null)
			{
				return;
			}

			try
			{
				// Single-pick mode: hides the cart and the Add button, grows the results grid into
				// the cart's space and moves the count label down by the same height.
				if (sym_name != null)
				{
					dataGridViewCart.Hide();
					buttonAdd.Hide();
					dataGridViewResults.Size += new Size(0, dataGridViewCart.Height);
					labelCount.Location = new Point(labelCount.Location.X, labelCount.Location.Y + dataGridViewCart.Height);
					buttonRemove.Visible = false;
					dataGridViewResults.MultiSelect = false;
				}
				else
				{
					// Cart mode: OK stays disabled until the cart has rows;
					// dataGridViewCart_RowsAdded and RowsRemoved update it.
					ButtonOK.Enabled = false;
					buttonRemove.Enabled = false;
				}

				// Kept disabled while items are added, so selecting the start index cannot switch
				// databases halfway through setup.
				comboBoxDatabase.Enabled = false;
				foreach (CatalogueFile d in dbLists)
				{
					comboBoxDatabase.Items.Add(d);
				}
				comboBoxDatabase.SelectedIndex = (int)dbIndex;
				// Databases other than index 0 always use the SymUpper symbol field.
				useDkiSymbol = (dbIndex > 0) || !mainFrame._f1aa9_._f25ce_;

				// Taken after the mode-dependent size change above, so Dialog_Resize keeps the
				// current layout.
				resultGridMargin = Size - dataGridViewResults.Size;
				cartGridMargin = Size - dataGridViewCart.Size;

				int x = this.Location.X;
				int y = this.Location.Y;
				int w = this.Size.Width;
				int h = this.Size.Height;
				// Stored placement values above -65535 override the designer's location and size;
				// lower values count as "not stored". ForceToMainScreen then moves the point onto
				// the main screen.
				bool maximize = options._f232b_;
				if (options._f2329_.X > -65535) { x = options._f2329_.X; }
				if (options._f2329_.Y > -65535) { y = options._f2329_.Y; }
				if (options._f232a_.Width > -65535) { w = options._f232a_.Width; }
				if (options._f232a_.Height > -65535) { h = options._f232a_.Height; }
				this.Size = new Size(w, h);
				this.Location = WindowPlacement.ForceToMainScreen(new Point(x, y));
				if (maximize) { this.WindowState = FormWindowState.Maximized; }

				// The part number becomes the initial search text; CreateRows also selects its
				// row.
				if (part_nr != null)
				{
					textBoxSearch.Text = part_nr;
				}

				// Modeless progress form for the initial load; Dialog_Activated closes and
				// disposes it.
				progress = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileLoading"), null);
				if (progress != null)
				{
					progress.Show(this);
					progress.SetValue(0);
				}

				// Both grids first get the columns of dbList. The cart grid also gets an amount
				// column in front because is_cart is true.
				SetupGridColumns(dataGridViewResults, dbList);
				SetupGridColumns(dataGridViewCart, dbList);
				progressBar.Hide();

				// Clears quantities left on shared records from an earlier use of this list.
				foreach (DkiDbStruct dbs in dbList)
				{
					dbs.count = 0;
				}

				checkBoxFuzzy.Checked = this.options._f147e_;
				// Cart mode with no accessory list hides the symbol-only box and gives its height
				// to the column list. With accessories, the box becomes the accessory filter and
				// starts checked. Single-pick mode always starts with it checked.
				if (string.IsNullOrEmpty(sym_name))
				{
					if (acc_pns == null || acc_pns.Count < 1)
					{
						checkBoxSymbolOnly.Visible = false;
						checkedListBoxColumns.Height += checkBoxSymbolOnly.Height;
					}
					else
					{
						checkBoxSymbolOnly.Text = SharedResources.TransProg("~OptionShowAccessoryPartsMatchingPrimarySymbolOnly");
						checkBoxSymbolOnly.Checked = true;
					}
				}
				else
				{
					checkBoxSymbolOnly.Checked = true;
				}

				// With several processors the spelling file is built in the background; otherwise
				// it is built here, so it exists before the first fuzzy search.
				if (MachineInfo.GetProcessorCount() > 1)
				{
					spellWorker.RunWorkerAsync();
				}
				else
				{
					spellFiles[dbIndex] = CreateSpellFile(dbIndex);
				}
				// The filter list must be filled before CreateRows, because CreateRows reads its
				// checked items to decide which attributes to search.
				FillColumnFilterList();
				dataGridViewResults.SuspendLayout();
				DataGridViewRow selected_row;
				// The initial search runs on the UI thread with no worker and reports progress to
				// the progress form.
				DataGridViewRow[] rows = CreateRows(null, textBoxSearch.Text, dbList, translations,
					false, +maxResults, new SetProgressBarValueDelegate(progress.SetValue),
					out selected_row);

				// Unchecking the box during setup raises CheckedChanged, but StartSearch ignores
				// it because initialized is still false. Each retry here is therefore run
				// explicitly.
				if (rows.Length < 1 && checkBoxSymbolOnly.Checked)
				{
					// Search without applying the symbol filter.
					if (acc_pns == null || acc_pns.Count < 1)
					{
						// Accessory parts was not available. Deactivate filter.
						checkBoxSymbolOnly.Checked = false;
						// No accessory list: the empty result came from the symbol filter alone,
						// so the search is repeated without it and the box is disabled.
						rows = CreateRows(null, textBoxSearch.Text, dbList, translations, false,
							+maxResults, new SetProgressBarValueDelegate(progress.SetValue),
							out selected_row);
						checkBoxSymbolOnly.Enabled = false;
					}
					else
					{
						// Accessory parts was available. Search again but without symbol that belongs to container.
						acc_pns = null;
						// Drops the accessory filter and keeps only the symbol filter. If that
						// still finds nothing, the symbol filter goes too and the box is disabled.
						rows = CreateRows(null, textBoxSearch.Text, dbList, translations, false,
							+maxResults, new SetProgressBarValueDelegate(progress.SetValue),
							out selected_row);

						if (rows.Length < 1 && checkBoxSymbolOnly.Checked)
						{
							checkBoxSymbolOnly.Checked = false;
							rows = CreateRows(null, textBoxSearch.Text, dbList, translations, false,
								+maxResults, new SetProgressBarValueDelegate(progress.SetValue),
								out selected_row);
							checkBoxSymbolOnly.Enabled = false;
						}
					}
				}

				labelCount.Text = rows.Length.ToString();

				// Keeps handlers from reacting while rows are replaced.
				locked = true;

				dataGridViewResults.Rows.Clear();
				if (rows.Length != 0)
				{
					dataGridViewResults.Rows.AddRange(rows);
				}
				// Replaces the grid's default selection with the row whose part number equals
				// part_nr.
				if (selected_row != null)
				{
					dataGridViewResults.ClearSelection();
					selected_row.Selected = true;
				}
				dataGridViewResults.ResumeLayout();
				locked = false;

				UpdatePreview();

				if (progress != null)
				{
					progress.SetValue(100);
				}
				// From here on, StartSearch and database changes are allowed.
				initialized = true;

				comboBoxDatabase.Enabled = true;

				// Starts loading the remaining databases, and the image database from db_path,
				// after the first results are on screen.
				dbLoadWorker.RunWorkerAsync();
				imageDbWorker.RunWorkerAsync(Path.Combine(SharedResources.db_path, "img.db"));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Lists each result column except the info column, translated, and checks the ones whose
		/// ids are in options._f2331_. The locked flag keeps ItemCheck from rewriting that saved
		/// list or starting searches while items are added.
		/// </summary>
		private void FillColumnFilterList()
		{
			locked = true;
			checkedListBoxColumns.Items.Clear();
			foreach (DataGridViewColumn col in dataGridViewResults.Columns)
			{
				string id = (string)col.Tag;
				if (id != "~InfoCol")
				{
					string text = SharedResources._f343d_(id, lang, false);
					checkedListBoxColumns.Items.Add(new ColumnItem(id, text), options._f2331_.Contains(id));
				}
			}
			locked = false;
		}

		/// <summary>
		/// Reads the whole image file on the worker thread. On any failure the result is null,
		/// imageDb stays null and no photos are shown.
		/// </summary>
		private void imageDbWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				string path = (string)e.Argument;

				e.Result = XMLInOut.ReadFileBytes(path, null);
			}
			catch
			{
				e.Result = null;
			}
		}

		/// <summary>
		/// Runs on the UI thread. It stores the bytes under the lock that GetPartImage uses, then
		/// refreshes the preview so the current row's photo appears.
		/// </summary>
		private void imageDbWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (!e.Cancelled)
				{
					if (e.Result != null)
					{
						lock (imageDbLock)
						{
							imageDb = (byte[])e.Result;
						}
					}
				}
				UpdatePreview();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finds the first database whose list is still null, loads it and returns its index with
		/// the list. The completion handler stores the list and restarts this worker, so databases
		/// load one per run. Once none is null, Result stays null and the chain stops.
		/// </summary>
		private void dbLoadWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = null;
			for (int i = 0; i < dbLists.Length; ++i)
			{
				if (dbLists[i].list == null)
				{
					// The worker is passed to LoadCustomDb together with the file name.
					e.Result = new object[] { i, mainFrame.LoadCustomDb(dbLists[i].file_name, dbLoadWorker) };
					if (!e.Cancel)
					{
						break;
					}
					try
					{
						e.Result = null;
					}
					catch
					{
					}
					break;
				}
			}
		}

		/// <summary>
		/// Stores a freshly loaded list and restarts the loader for the next one. A cancelled run
		/// or a null result ends the chain.
		/// </summary>
		private void dbLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!e.Cancelled && e.Result != null)
			{
				try
				{
					object[] ret = (object[])e.Result;
					int i = (int)ret[0];
					// Filled only if still empty, because comboBoxDatabase_SelectedIndexChanged
					// may have loaded this database synchronously in the meantime.
					if (dbLists[i].list == null)
					{
						dbLists[i].list = (List<DkiDbStruct>)ret[1];
					}
				}
				catch
				{
				}
				dbLoadWorker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Builds the spelling file for the database selected when the worker started;
		/// spellWorker_RunWorkerCompleted stores the path.
		/// </summary>
		private void spellWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = CreateSpellFile(dbIndex);
			if (e.Cancel)
			{
				try
				{
					File.Delete((string)e.Result);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns the path of a stored word file for this database index and the options._f22fb_
		/// value, if that file exists. Otherwise it collects the unique upper-case words of the
		/// records into a temp file, marks it as temporary and returns its path. On any failure it
		/// shows a message and returns null, and CreateRows then skips fuzzy expansion.
		/// </summary>
		private string CreateSpellFile(int i)
		{
			try
			{
				string path = Path.Combine(SharedResources.db_path, "pspell_" + i + "_" + options._f22fb_ + ".txt");
				if (!File.Exists(path))
				{
					spellFileIsTemp[dbIndex] = true;
					// Capacity guess of ten words per record; the Hashtable is used only as a set
					// of keys.
					Hashtable words = new Hashtable(dbList.Count * 10);
					foreach (DkiDbStruct dbs in dbList)
					{
						AddWords(words, dbs.type);
						AddWords(words, dbs._f1f2a_);
						AddWords(words, dbs._f1f2b_);
						if (dbs._f1f2e_ != null)
						{
							for (i = 0; i < dbs._f1f2e_.Count; ++i)
							{
								AddWords(words, dbs._f1f2e_[i][1]);
							}
						}
					}

					// Key order is whatever the Hashtable yields; the word file is not sorted.
					string[] w = new string[words.Keys.Count];
					words.Keys.CopyTo(w, 0);
					path = SharedResources.GetTempFileName();
					// Written with the system default encoding.
					File.WriteAllLines(path, w, Encoding.Default);
				}
				return path;
			}
			catch
			{
			}
			// Reached only when the try block threw; the message names the temp folder.
			try
			{
				MessageBox.Show(Path.GetTempPath() + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Maps column keys to contiguous cell indices from 0. Fixed attributes come in a fixed
		/// order, each only when at least one record has a value for it. Optional attributes from
		/// _f1f2e_ follow in the order first seen, skipping empty values, application URIs and
		/// duplicates. For example, a cart whose records carry only partno and type gives amount 0,
		/// part number 1, type 2.
		/// </summary>
		private Dictionary<string, int> GetUsedAttributes(List<DkiDbStruct> list, bool is_cart)
		{
			Dictionary<string, int> dict = new Dictionary<string, int>();

			// Add DkiDbStruct attributes to dict
			int index = 0;

			// invisible if not in cart
			if (is_cart)
			{
				// Put first so that, in the cart, cell 0 is the quantity; buttonOK_Click,
				// RowsRemoved and CellValueChanged all read column 0.
				dict["~DKIAmountOfItems"] = index++;
			}

			string attrName;
			// Each of these loops stops at the first record with a value, so a column is added
			// once and only when some record fills it.
			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs.partno))
				{
					attrName = FTConst.DKIPartNumber;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (dbs._f1733_ != null)
				{
					attrName = FTConst.DKICustomPartNumber;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs.sym))
				{
					attrName = FTConst.DKISymbolName;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				// The price column also needs options._f22fe_ to be set; without it, prices are
				// neither shown nor searched.
				if (options._f22fe_ && dbs.value1 > 0)
				{
					attrName = FTConst.DKIListPriceUnitEUR;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs.type))
				{
					attrName = FTConst.DKIType;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!FTCompare._f4083_(dbs._f1f2c_))
				{
					attrName = FTConst.DKIPackagingUnit;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs._f1f2a_))
				{
					attrName = FTConst._f3fd1_;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs._f1f2b_))
				{
					attrName = FTConst.DKIOther;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs._f1f2d_))
				{
					attrName = FTConst.DKIUnit;
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			foreach (DkiDbStruct dbs in list)
			{
				if (!string.IsNullOrEmpty(dbs.info_id_s))
				{
					// Info column: blank header, left out of the filter list, cell colours taken
					// from the record.
					attrName = "~InfoCol";
					if (dict.ContainsKey(attrName))
					{
						break;
					}
					dict[attrName] = index++;
					break;
				}
			}

			// Now collect optional attribs...
			foreach (DkiDbStruct dbs in list)
			{
				// Uses element 0 of each optional attribute as the column key and element 1 as its
				// value.
				if (dbs._f1f2e_ != null)
				{
					for (int i = 0; i < dbs._f1f2e_.Count; ++i)
					{
						if (!string.IsNullOrEmpty(dbs._f1f2e_[i][1]))
						{
							string attr = dbs._f1f2e_[i][0];
							if (!string.IsNullOrEmpty(attr) && !FTConst.IsApplicationUri(attr) && !dict.ContainsKey(attr))
							{
								dict.Add(attr, index++);
							}
						}
					}
				}
			}
			return dict;
		}

		/// <summary>
		/// Replaces the grid's columns with those from GetUsedAttributes, placed at their index;
		/// each column's Tag holds its attribute key. Saved widths and display orders for this grid
		/// are applied afterwards. The whole rebuild runs under locked, so the layout-saving
		/// handlers ignore it.
		/// </summary>
		private void SetupGridColumns(DataGridView GridView, List<DkiDbStruct> list)
		{
			locked = true;

			try
			{
				GridView.Columns.Clear();

				// The cart grid is the only one that gets the amount column.
				Dictionary<string, int> used_attribs = GetUsedAttributes(list, GridView == dataGridViewCart);
				DataGridViewColumn[] cols = new DataGridViewColumn[used_attribs.Count];

				foreach (string attr in used_attribs.Keys)
				{
					int i = used_attribs[attr];
					DataGridViewColumn dgvc = new DataGridViewTextBoxColumn();
					// The Tag key links each column to sorting, search filters and saved layout.
					dgvc.Tag = attr;
					if (attr == "~InfoCol")
					{
						dgvc.HeaderText = " ";
					}
					else if (translations != null && translations.id_texts.ContainsKey(attr))
					{
						dgvc.HeaderText = translations.id_texts[attr];
					}
					else
					{
						dgvc.HeaderText = SharedResources._f343d_(attr, lang, false);
					}
					cols[i] = dgvc;
				}

				GridView.Columns.AddRange(cols);

				// Results and cart keep separate saved widths and orders in options.
				Dictionary<string, int> sizes = options._f232d_;
				Dictionary<string, int> orders = options._f232e_;
				if (GridView == dataGridViewCart)
				{
					sizes = options._f232f_;
					orders = options._f2330_;
				}

				// Adapt column width to actual width
				try
				{
					// Stretches narrow columns to fill the grid. For example, a total width of 600
					// in a 900-pixel client area scales every column by 1.5. Saved widths below
					// can override this.
					int DgvWidth = 0;
					for (int i = 0; i < GridView.Columns.Count; ++i)
					{
						DgvWidth += GridView.Columns[i].Width;
					}
					if (DgvWidth < GridView.ClientRectangle.Width)
					{
						double scalefactor = (double)GridView.ClientRectangle.Width / DgvWidth;
						for (int i = 0; i < GridView.Columns.Count; ++i)
						{
							GridView.Columns[i].Width = (int)(GridView.Columns[i].Width * scalefactor);
						}
					}
				}
				catch
				{
				}

				int colsl = GridView.Columns.Count;
				for (int i = 0; i < colsl; ++i)
				{
					// Every results column, and every cart column except the first, is read-only
					// and greyed, so only the cart's amount column can be edited.
					if (i > 0 || GridView == dataGridViewResults)
					{
						GridView.Columns[i].DefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlLight;
						GridView.Columns[i].ReadOnly = true;
					}

					try
					{
						if (sizes.ContainsKey((string)GridView.Columns[i].Tag))
						{
							GridView.Columns[i].Width = sizes[(string)GridView.Columns[i].Tag];
						}
						if (orders.ContainsKey((string)GridView.Columns[i].Tag))
						{
							int order = orders[(string)GridView.Columns[i].Tag];
							// A saved order beyond the column count is ignored; for example,
							// position 7 with 5 columns.
							if (order < colsl)
							{
								GridView.Columns[i].DisplayIndex = order;
							}
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}

			locked = false;
		}

		/// <summary>
		/// Adds each upper-case word of text, and its parts split at '-' and '/', to words as keys.
		/// For example, "ABCD-12-345" adds "ABCD-12-345", "ABCD" and "345"; "12" is dropped as too
		/// short. Null text adds nothing.
		/// </summary>
		private static void AddWords(Hashtable words, string text)
		{
			foreach (string word in (text ?? "").Split(wordSeparators))
			{
				string upper = word.ToUpperInvariant();

				// Find the full string in dictionary
				if (upper.Length > 2 && !words.ContainsKey(upper))
				{
					// Only words longer than two characters are kept. Sub-parts are added only
					// when the whole word was new to the set.
					words.Add(upper, 0);

					// Splits with '-' and '/'
					foreach (string part in upper.Split(subWordSeparators))
					{
						// Sub-parts of two characters or fewer are skipped as well.
						if (part.Length > 2)
						{
							if (!words.ContainsKey(part))
							{
								words.Add(part, 0);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Scores how well b matches field a: in contains mode b may appear anywhere, otherwise a
		/// must start with b. The score is the length difference, so an exact match gives 0. a_alt
		/// is tried only when a fails; for example, a "ABC-12", a_alt "ABC12", b "ABC12" fails on
		/// a, matches a_alt and scores 0.
		/// </summary>
		private int MatchRank(string a, string a_alt, string b, bool contains)
		{
			try
			{
				// An empty primary field gives no match, even when a_alt would match.
				if (a == null || a.Length < 1)
				{
					return (NoMatch);
				}
				if (contains)
				{
					// The whole input must be found in a
					if (a.Contains(b))
					{
						return System.Math.Abs(a.Length - b.Length);
					}
				}
				else
				{
					// The beginning of any input word must match beginning of a
					if (a.StartsWith(b))
					{
						return System.Math.Abs(a.Length - b.Length);
					}
				}

				// The same test on the alternative form, usually the field with separators
				// removed.
				if (a_alt != null)
				{
					if (contains)
					{
						// The whole input must be found in a
						if (a_alt.Contains(b))
						{
							return System.Math.Abs(a_alt.Length - b.Length);
						}
					}
					else
					{
						// The beginning of any input word must match beginning of a
						if (a_alt.StartsWith(b))
						{
							return System.Math.Abs(a_alt.Length - b.Length);
						}
					}
				}
			}
			catch
			{
			}

			return (NoMatch);
		}

		/// <summary>
		/// Scores one search word, given as base word plus fuzzy alternatives, against one record,
		/// and returns the best (lowest) score. Only attributes whose key is in search_attribs, the
		/// checked columns, are tested, so with nothing checked the result is always NoMatch.
		/// </summary>
		private int ContainsText(string[] search_list, DkiDbStruct dbs,
			Dictionary<string, bool> search_attribs, bool fuzzy)
		{
			int best = NoMatch;

			try
			{
				// Part number, custom numbers, symbol, price, type, packaging unit and unit are
				// compared with the base word only; prefix or contains mode follows the fuzzy
				// flag.
				if (search_attribs.ContainsKey(FTConst.DKIPartNumber)) { best = Math.Min(best, MatchRank(dbs.PartNoUpper, dbs.PartNoCompact, search_list[0], fuzzy)); }
				if (search_attribs.ContainsKey(FTConst.DKICustomPartNumber) && dbs._f1733_ != null)
				{
					foreach (DkiDbStruct.CustomPartNumberEntry df in dbs._f1733_)
					{
						if (!string.IsNullOrEmpty(df._f49a0_))
						{
							best = Math.Min(best, MatchRank(df._f49a0_.ToUpperInvariant(), null, search_list[0], fuzzy));
						}
					}
				}
				if (search_attribs.ContainsKey(FTConst.DKISymbolName)) { best = Math.Min(best, MatchRank(useDkiSymbol ? dbs.SymUpper : dbs.AltSymUpper, dbs.SymCompact, search_list[0], fuzzy)); }
				// Price is compared as formatted text, the same string the price column shows.
				if (options._f22fe_ && search_attribs.ContainsKey(FTConst.DKIListPriceUnitEUR)) { best = Math.Min(best, MatchRank(NumberText.Price(dbs.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)), null, search_list[0], fuzzy)); }
				if (search_attribs.ContainsKey(FTConst.DKIType)) { best = Math.Min(best, MatchRank(dbs.TypeUpper, dbs.TypeCompact, search_list[0], fuzzy)); }
				if (search_attribs.ContainsKey(FTConst.DKIPackagingUnit)) { best = Math.Min(best, MatchRank(dbs._f49bc_, null, search_list[0], fuzzy)); }
				if (search_attribs.ContainsKey(FTConst.DKIUnit)) { best = Math.Min(best, MatchRank(dbs._f1f2d_, null, search_list[0], fuzzy)); }

				// Code and "other" fields always use contains mode, and, like optional attributes,
				// are tried with every alternative word.
				foreach (string input_word in search_list)
				{
					if (search_attribs.ContainsKey(FTConst._f3fd1_)) { best = Math.Min(best, MatchRank(dbs.CodeUpper, dbs.info_text, input_word, true)); }
					if (search_attribs.ContainsKey(FTConst.DKIOther)) { best = Math.Min(best, MatchRank(dbs.article_no_upper, dbs.article_no_stripped, input_word, true)); }
					if (dbs._f1f2e_ != null)
					{
						foreach (string[] s in dbs._f1f2e_)
						{
							if (search_attribs.ContainsKey(s[0]) && !string.IsNullOrEmpty(s[1]))
							{
								string text = s[1].ToUpper();
								string text_alt = null;
								// Optional values that contain '-' or '/' also get a stripped
								// form; for example "G1/4" is also tried as "G14".
								if (text.IndexOfAny("-/".ToCharArray()) >= 0)
								{
									text_alt = text.Replace("-", "").Replace("/", "");
								}
								best = Math.Min(best, MatchRank(text, text_alt, input_word, fuzzy));
							}
						}
					}
				}
			}
			catch
			{
			}
			return best;
		}

		/// <summary>
		/// Every word group must match somewhere, or the record gets NoMatch. The score is the sum
		/// of the word scores, each capped at 10; for example, word scores 3 and 25 give 13. An
		/// empty list, or an empty word group, also gives NoMatch.
		/// </summary>
		private int ContainsText(List<string[]> search_word_list, DkiDbStruct dbs,
			Dictionary<string, bool> search_attribs, bool fuzzy)
		{
			try
			{
				if (search_word_list.Count > 0)
				{
					int matching_rank = 0;
					foreach (string[] search_list in search_word_list)
					{
						if (search_list.Length == 0)
						{
							// Search text is empty.
							return NoMatch;
						}

						int word_rank = ContainsText(search_list, dbs, search_attribs, fuzzy);
						if (word_rank >= NoMatch)
						{
							// One of the fuzzy search words didn't match any part of search string.
							return NoMatch;
						}
						// The cap of 10 limits how much one loosely matched word can push a record
						// down the ranking.
						matching_rank += Math.Min(10, word_rank);
					}
					return matching_rank;
				}
			}
			catch
			{
			}
			return NoMatch;
		}

		/// <summary>
		/// Runs CreateRows on the worker thread with cancellation and progress. A cancelled run
		/// returns no rows, so the completion handler starts over with the current text.
		/// </summary>
		private void searchWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = null;

			BackgroundWorker worker = sender as BackgroundWorker;

			string text = ((SearchArgument)e.Argument).text;
			// Row limit for background searches. It stays 8 when the info call or byte copy below
			// throws; otherwise it is worked out from the returned text.
			int limit = 8;

			string query = string.Concat(e.GetHashCode(),
				"-",
				3650 ^ e.GetHashCode(),
				"-",
				491 ^ _c273_._f45ed_);

			byte[] bytes;
			try
			{
				// Get the number from Teldevel
				string info = _c273_.GetTeldevelInfo(query, 3);
				bytes = new byte[8];
				Buffer.BlockCopy(info.ToCharArray(), 2, bytes, 0, 6);
				limit = maxResults - (Math.Abs(bytes[4] - 117) * 200000);
			}
			catch
			{
			}

			DataGridViewRow selected_row;
			DataGridViewRow[] rows = CreateRows(worker, text, dbList, translations, false, limit,
				new SetProgressBarValueDelegate(worker.ReportProgress), out selected_row);
			// The rows are discarded when a cancel arrived during CreateRows.
			if (worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			e.Result = rows;
		}

		/// <summary>
		/// Runs a synchronous search with no text under the dialog's current filters. With
		/// max_items 2, at most three rows come back (see the max_items check in CreateRows). On
		/// any exception res_list ends empty.
		/// </summary>
		public void Search(string symbol, string part_no)
		{
			try
			{
				res_list.Clear();

				DataGridViewRow selected_row;
				DataGridViewRow[] rows = CreateRows(null, null, dbList, translations,
					false, 2, null, out selected_row);

				if (rows.Length > 0)
				{
					foreach (DataGridViewRow dgvr in rows)
					{
						res_list.Add((DkiDbStruct)dgvr.Tag);
					}
				}
			}
			catch
			{
				res_list.Clear();
			}
		}

		/// <summary>
		/// Applies only to the "CONFCYL" placeholder. The symbol's kind must start with "cylinder"
		/// and its pin count must equal pins; this version's symbol specification has none, so
		/// nothing matches.
		/// </summary>
		private bool IsMatchingCylinder(string sym_name, string sym, int pins)
		{
			try
			{
				if (sym_name != null && sym_name.ToUpper() == "CONFCYL" && !string.IsNullOrEmpty(sym) &&
					SharedResources.SymbolSpecification != null && SharedResources.SymbolSpecification.ContainsKey(sym))
				{
					SymbolSpec spec = SharedResources.SymbolSpecification[sym];
					if (spec._f52a_ != null && spec._f52a_.StartsWith("cylinder") && false) // this version's symbol specification holds no pin count
					{
						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Applies only to the "CONFDV" placeholder. The symbol's pin count must equal pins; this
		/// version's symbol specification has none, so nothing matches.
		/// </summary>
		private bool IsMatchingValve(string sym_name, string sym, int pins, int connections)
		{
			try
			{
				if (sym_name != null && sym_name.ToUpper() == "CONFDV" && !string.IsNullOrEmpty(sym) &&
					SharedResources.SymbolSpecification != null && SharedResources.SymbolSpecification.ContainsKey(sym))
				{
					SymbolSpec spec = SharedResources.SymbolSpecification[sym];

					if ((spec._f52a_ != null && (spec._f52a_.EndsWith("-valve"))) ||
						(spec.designation != null && (spec.designation == "Q" || spec.designation == "QM")))
					{
						if (false) // this version's symbol specification holds no pin or port counts
						{
							if (connections < 0 || false)
							{
								return true;
							}
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Builds grid rows for the records in list that pass the accessory, symbol and
		/// availability filters and match search_text, with each row's Tag set to its record. When
		/// there is search text, rows are sorted by score. Returns null when the worker is
		/// cancelled or an exception occurs. It reads control states, so the filter list and check
		/// boxes must already be set up.
		/// </summary>
		private DataGridViewRow[] CreateRows(BackgroundWorker worker, string search_text,
			List<DkiDbStruct> list, SharedResources.LanguageTable translations,
			bool is_cart, int max_items, SetProgressBarValueDelegate progress_value,
			out DataGridViewRow selected_row)
		{
			selected_row = null;
			try
			{
				// Get attribute dict for columns
				Dictionary<string, int> dict = GetUsedAttributes(list, is_cart);

				List<DataGridViewRow> res = new List<DataGridViewRow>(list.Count);

				// No string search filter if checkbox is empty
				int count = checkedListBoxColumns.Items.Count;
				// Only checked columns are searched; their ids are the attribute keys ContainsText
				// looks up.
				Dictionary<string, bool> search_filter = new Dictionary<string, bool>(count);
				for (int i = 0; i < count; ++i)
				{
					if (checkedListBoxColumns.GetItemChecked(i))
					{
						ColumnItem id = (ColumnItem)checkedListBoxColumns.Items[i];
						if (!search_filter.ContainsKey(id.id))
						{
							search_filter.Add(id.id, true);
						}
					}
				}

				// Split the search text into words
				List<string[]> list_text = new List<string[]>();
				List<string[]> list_textNR = new List<string[]>();
				// Fuzzy mode needs the box checked and more than two characters, so "AB" is always
				// matched exactly.
				bool fuzzy = checkBoxFuzzy.Checked && search_text != null && search_text.Length > 2;
				// A null text adds one null word, but ranking is skipped for null text, so the
				// word is never compared.
				if (search_text == null)
				{
					list_text.Add(new string[] { null });
				}
				else
				{
					List<string> search_words = new List<string>();

					// Matching is done on the trimmed, upper-case text.
					search_text = search_text.Trim().ToUpperInvariant();

					// Fuzzy mode splits the text into unique words, and list_textNR keeps the
					// whole text as one word, which is tried first.
					if (fuzzy)
					{
						// Split the search text into words
						foreach (string s in search_text.Split(new char[] { ' ', ';', ',', '\t', '-', '.', '/' },
							StringSplitOptions.RemoveEmptyEntries))
						{
							if (s.Length > 0 && !search_words.Contains(s))
							{
								search_words.Add(s);
							}
						}
						list_textNR.Add(new string[] { search_text });
					}
					else
					{
						// Without fuzzy mode the whole text is one word, and list_textNR stays
						// empty, so that first pass gives NoMatch.
						search_words.Add(search_text);
					}

					string[][] fuzzy_words = null;

					// Alternatives come from the word file for the database in use, up to 100 per
					// word, in the same order as search_words.
					if (spellFiles[dbIndex] != null && fuzzy)
					{
						fuzzy_words = fuzzySearch._f174e_(spellFiles[dbIndex], search_words.ToArray(), 100, worker);
					}

					int word_index = 0;
					foreach (string search_word in search_words)
					{
						if (search_word.Length > 0)
						{
							List<string> search_list = new List<string>();
							// Add base word to search list
							search_list.Add(search_word);

							// The base word stays first in each group; ContainsText compares the
							// fixed fields with that first entry only.
							if (fuzzy_words != null && fuzzy_words[word_index] != null && fuzzy_words[word_index].Length > 0)
							{
								// Add fuzzy words to search list
								foreach (string fw in fuzzy_words[word_index])
								{
									// Each returned entry has four characters in front of the word
									// itself; alternatives equal to the base word are dropped.
									string fuzzact = fw.Substring(4);
									if (fuzzact != search_word)
									{
										search_list.Add(fuzzact);
									}
								}
							}
							list_text.Add(search_list.ToArray());
						}
						word_index++;
					}
				}

				try
				{
					// Exceptions from sorting are ignored, and the unsorted order is kept.
					list_text.Sort(new LengthComparer());
				}
				catch
				{
				}

				int counter = 0;
				// When the symbol-only box is off, the accessory, symbol and missing-symbol
				// filters below are skipped.
				bool show_all = !checkBoxSymbolOnly.Checked;
				// Keys and indices are copied into arrays once, so the loop over records does not
				// enumerate the dictionary again.
				string[] attr_names = new string[dict.Count];
				int[] attr_indices = new int[dict.Count];
				int attr_count;
				attr_count = 0;
				foreach (string key in dict.Keys)
				{
					attr_names[attr_count] = key;
					attr_indices[attr_count] = dict[key];
					attr_count++;
				}
				DataGridViewTextBoxCell[] cells = new DataGridViewTextBoxCell[dict.Count];
				foreach (DkiDbStruct rdkIn in list)
				{
					DkiDbStruct rdk = rdkIn;

					// Reports about every 100 records. With 1000 records, counter is 1, 101, 201
					// at those points, so progress runs 0, 10, 20 and so on.
					if (counter++ % 100 == 0 && progress_value != null)
					{
						progress_value(counter * 100 / list.Count);
					}

					// Accessory filter: with a non-empty accessory set, only listed part numbers
					// pass.
					if (!show_all && (acc_pns != null && acc_pns.Count > 0) && !acc_pns.ContainsKey(rdk.partno))
					{
						continue;
					}
					// A record whose symbol text contains sym_name is cloned and narrowed to that
					// one symbol, so the shared record in dbList stays as it was and the row shows
					// the requested symbol.
					if (sym_name != null && rdk.GetSym(useDkiSymbol) != null && rdk.GetSym(useDkiSymbol).Contains(sym_name))
					{
						// Show the symbol that belongs to this module when filtering.
						rdk = rdk.Clone();
						if (useDkiSymbol)
						{
							rdk.sym = sym_name;
						}
						else
						{
							rdk.AltSym = sym_name;
						}
					}
					// Symbol filter: the record passes when its symbol equals sym_name, when
					// sym_name is "*" and the record has a non-empty symbol, or when the valve or
					// cylinder helper accepts it.
					if (!show_all && sym_name != null && sym_name.Length > 0 &&
						sym_name != rdk.GetSym(useDkiSymbol) &&
						(rdk.GetSym(useDkiSymbol) == null || sym_name != "*" || rdk.GetSym(useDkiSymbol).Length <= 0) &&
						!IsMatchingValve(sym_name, rdk.GetSym(useDkiSymbol), pinCount, connectionCount) &&
						!IsMatchingCylinder(sym_name, rdk.GetSym(useDkiSymbol), pinCount))
					{
						continue;
					}
					// With both a part number and a symbol requested, records with neither symbol
					// field set are dropped.
					if (!show_all && part_nr != null && sym_name != null && sym_name.Length > 0 &&
						string.IsNullOrEmpty(rdk.sym) && string.IsNullOrEmpty(rdk.AltSym))
					{
						// The Dki part has no symbol defined.
						continue;
					}
					// Records with a _f49cb_ list show only when that list contains
					// options._f235f_.
					if (rdk._f49cb_ != null && !rdk._f49cb_.Contains(options._f235f_))
					{
						continue;
					}

					// Cancellation is checked only after the cheap filters, and it ends the whole
					// loop.
					if (worker != null && worker.CancellationPending)
					{
						break;
					}

					int best_rank = 0;
					// Whole-text match first, word-by-word second; a record that fails both is
					// skipped. With no text every record scores 0.
					if (search_text != null && search_text.Length >= 1)
					{
						// Searching for non-fuzzy part number matches with '-' and '/' replaced.
						if ((best_rank = ContainsText(list_textNR, rdk, search_filter, fuzzy)) >= NoMatch)
						{
							// No match at all. Searching with fuzzy words active.
							if ((best_rank = ContainsText(list_text, rdk, search_filter, fuzzy)) >= NoMatch)
							{
								continue;
							}
						}
					}
					// Compares before decrementing, so max_items 2 lets three rows through (2, 1,
					// 0) and stops at -1.
					if (max_items-- < 0)
					{
						// This search will generate too much results in DataGridView and application will be slow.
						// Stop searching and return best result in this case.
						break;
					}
					// The score is stored on the record itself, which may be shared with dbList,
					// for RankComparer to read.
					rdk._f49ca_ = best_rank;

					DataGridViewRow dgr = new DataGridViewRow();

					dgr.Tag = rdk;
					for (int i = 0; i < attr_count; ++i)
					{
						string attr = attr_names[i];
						int cell_index = attr_indices[i];
						DataGridViewTextBoxCell dgvr = new DataGridViewTextBoxCell();
						// The cells array is reused for every row, but each slot gets a new cell,
						// so rows never share cell objects.
						cells[cell_index] = dgvr;
						if (attr == "~DKIAmountOfItems")
						{
							// The cart shows the chosen count; results show the record's _f49c8_.
							dgvr.Value = is_cart ? rdk.count.ToString() : rdk._f49c8_.ToString();
						}
						else if (attr == FTConst.DKIPartNumber)
						{
							dgvr.Value = rdk.partno;
						}
						else if (attr == FTConst.DKICustomPartNumber)
						{
							// Several custom part numbers are joined with "/".
							if (rdk._f1733_ != null)
							{
								StringBuilder sb = new StringBuilder();
								foreach (DkiDbStruct.CustomPartNumberEntry ddi in rdk._f1733_)
								{
									if (sb.Length > 0) sb.Append("/");
									sb.Append(ddi._f49a0_);
								}
								dgvr.Value = sb.ToString();
							}
							else
							{
								dgvr.Value = "";
							}
						}
						else if (attr == FTConst.DKISymbolName)
						{
							dgvr.Value = rdk.GetSym(useDkiSymbol);
						}
						else if (attr == FTConst.DKIListPriceUnitEUR)
						{
							dgvr.Value = NumberText.Price(rdk.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false));
						}
						else if (attr == FTConst.DKIType)
						{
							dgvr.Value = rdk.type;
						}
						else if (attr == FTConst.DKIPackagingUnit)
						{
							dgvr.Value = rdk._f1f2c_;
						}
						else if (attr == FTConst._f3fd1_)
						{
							dgvr.Value = rdk._f1f2a_;
						}
						else if (attr == FTConst.DKIOther)
						{
							dgvr.Value = rdk._f1f2b_;
						}
						else if (attr == FTConst.DKIUnit)
						{
							dgvr.Value = rdk._f1f2d_;
						}
						else if (attr == "~InfoCol")
						{
							dgvr.Value = rdk.info_id_s;
							if (!FTCompare.AreColorsSame(rdk.color_s, Color.Transparent))
							{
								dgvr.Style.ForeColor = rdk.color_s;
							}
							if (!FTCompare.AreColorsSame(rdk.bg_color_s, Color.Transparent))
							{
								dgvr.Style.BackColor = rdk.bg_color_s;
							}
						}
						else if (rdk._f1f2e_ != null)
						{
							// Optional attributes
							foreach (string[] s in rdk._f1f2e_)
							{
								if (s[0] == attr)
								{
									string text = s[1];
									try
									{
										// Values found in the circuit translation table are shown
										// translated, on the Info background colour.
										if (!string.IsNullOrEmpty(text) && translations != null && translations.id_texts.ContainsKey(text))
										{
											text = translations.id_texts[text];
											dgvr.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
										}
									}
									catch
									{
									}
									dgvr.Value = text;
									break;
								}
							}
						}
					}
					// Uses the row-level colours of the record when they are not transparent.
					dgr.Cells.AddRange(cells);

					if (!FTCompare.AreColorsSame(rdk.color, Color.Transparent))
					{
						dgr.DefaultCellStyle.ForeColor = rdk.color;
					}
					if (!FTCompare.AreColorsSame(rdk._f2e82_, Color.Transparent))
					{
						dgr.DefaultCellStyle.BackColor = rdk._f2e82_;
					}
					// If several records carry part_nr, the last one becomes the selected row.
					if (part_nr != null && part_nr == rdk.partno)
					{
						selected_row = dgr;
					}

					res.Add(dgr);
				}

				// Sorting needs search text; without it, rows keep the list order.
				if (worker == null || !worker.CancellationPending)
				{
					try
					{
						if (!string.IsNullOrEmpty(search_text))
						{
							res.Sort(new RankComparer());
						}
					}
					catch
					{
					}

					DataGridViewRow[] rows = res.ToArray();

					if (progress_value != null)	progress_value(100);

					return rows;
				}
			}
			catch
			{
			}

			// Reached on cancel or on an exception; progress is still closed at 100.
			if (progress_value != null)	progress_value(100);

			return null;
		}

		/// <summary>
		/// A cancelled build stores null, which turns off fuzzy expansion for that database until a
		/// file is made.
		/// </summary>
		private void spellWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!e.Cancelled)
			{
				spellFiles[dbIndex] = (string)e.Result;
			}
			else
			{
				spellFiles[dbIndex] = null;
			}
		}

		/// <summary>
		/// Runs on the UI thread after each background search. A cancellation, requested by
		/// StartSearch, immediately starts a new search with the text now in the box; an error
		/// clears the grid; otherwise the rows are shown.
		/// </summary>
		private void searchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				string search_text = (textBoxSearch.Text.Length > 0) ? textBoxSearch.Text : null;
				SetProgressBarValue(0);
				SearchArgument arg;
				arg.text = search_text;
				searchWorker.RunWorkerAsync(arg);
				return;
			}
			else if (e.Error != null)
			{
				// An exception raised by DoWork leaves an empty grid.
				dataGridViewResults.Rows.Clear();
				return;
			}
			else
			{
				try
				{
					if (e.Result != null)
					{
						DataGridViewRow[] rows = (DataGridViewRow[])e.Result;
						if (rows.Length < 1)
						{
							// An empty filtered result unchecks and disables the box.
							// CheckedChanged then calls StartSearch, and since the worker is no
							// longer busy, an unfiltered search starts.
							if (checkBoxSymbolOnly.Checked)
							{
								// Nothing was found using accessory filter!
								checkBoxSymbolOnly.Checked = false;
								checkBoxSymbolOnly.Enabled = false;
							}
						}
						else if (checkBoxSymbolOnly.Visible)
						{
							checkBoxSymbolOnly.Enabled = true;
						}
						labelCount.Text = rows.Length.ToString();
						dataGridViewResults.SuspendLayout();
						dataGridViewResults.Rows.Clear();
						dataGridViewResults.Rows.AddRange(rows);
						// Selects the first row when nothing is selected, so the preview has a
						// current part.
						if (rows.Length != 0 && dataGridViewResults.SelectedRows.Count < 1)
						{
							rows[0].Selected = true;
						}
						buttonAdd.Enabled = dataGridViewResults.SelectedRows.Count > 0;
						dataGridViewResults.ResumeLayout();
						UpdatePreview();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Ignored until Dialog_Load finishes and while locked. If a search is running, it is only
		/// cancelled, and the completion handler restarts it with the newest text. Fast typing
		/// therefore replaces the search in progress instead of queueing more.
		/// </summary>
		private void StartSearch()
		{
			// Changing this dropdown box before the inital symbol/part nr search 
			// has finished can cause a invalid cast exception.
			if (!initialized || this.locked)
			{
				return;
			}

			// The current search is cancelled first; searchWorker_RunWorkerCompleted starts the
			// new one.
			if (searchWorker.IsBusy)
			{
				searchWorker.CancelAsync();
			}
			else
			{
				dataGridViewResults.Rows.Clear();
				UpdatePreview();
				// An empty box becomes null, which means no text filter.
				string search_text = (textBoxSearch.Text.Length > 0) ? textBoxSearch.Text : null;
				SetProgressBarValue(0);
				SearchArgument arg;
				arg.text = search_text;
				searchWorker.RunWorkerAsync(arg);
			}
		}

		/// <summary>
		/// Fills res_list from the cart in cart mode, or from the selected result in single-pick
		/// mode, then saves the fuzzy option, window state, position, size and database index.
		/// ButtonOK's DialogResult closes the dialog afterwards.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			res_list.Clear();
			try
			{
				// Cart mode: each row's quantity is read from cell 0 again, since the user may
				// have edited it.
				if (sym_name == null)
				{
					foreach (DataGridViewRow dgvr in dataGridViewCart.Rows)
					{
						DkiDbStruct dbs = (DkiDbStruct)dgvr.Tag;
						try
						{
							dbs.count = uint.Parse((string)dgvr.Cells[0].Value);
						}
						catch
						{
							dbs.count = 0;
						}

						// Records with _f1f26_ set are added once per unit, capped at 100; for
						// example, a count of 250 adds 100 copies. Other records are added once.
						if (dbs._f1f26_)
						{
							if (dbs.count > 100)
							{
								dbs.count = 100;
							}
							for (int i = 0; i < dbs.count; ++i)
							{
								res_list.Add(dbs);
							}
						}
						else
						{
							res_list.Add(dbs);
						}
					}
				}
				else
				{
					// Single-pick mode takes only the first selected row that is handled without
					// error.
					foreach (DataGridViewRow dgvr in dataGridViewResults.SelectedRows)
					{
						try
						{
							DkiDbStruct dbs = (DkiDbStruct)dgvr.Tag;
							// Narrowed to the requested symbol on a clone, as in CreateRows.
							if (!string.IsNullOrEmpty(dbs.GetSym(useDkiSymbol)) && dbs.GetSym(useDkiSymbol).Contains(sym_name))
							{
								// Option for multiple symbols. Show the symbol that was selected.
								dbs = dbs.Clone();
								if (useDkiSymbol)
								{
									dbs.sym = sym_name;
								}
								else
								{
									dbs.AltSym = sym_name;
								}
							}
							// Parts with a length range or several custom numbers need
							// EditPartDialog first; EditPart returns the edited clone.
							if (dbs._f49b3_ > 0 || (dbs._f1733_ != null && dbs._f1733_.Count > 1))
							{
								uint amount = 1;
								dbs = EditPart(dbs, false, ref amount, null);
							}
							res_list.Add(dbs);
							break;
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
				res_list.Clear();
			}

			if (options != null)
			{
				options._f147e_ = checkBoxFuzzy.Checked;
				options._f232b_ = (WindowState == FormWindowState.Maximized);
				options._f232c_ = (WindowState == FormWindowState.Minimized);
				options._f2329_ = Location;
				options._f232a_ = Size;
			}
			// Remembers the chosen database for the next time the dialog opens.
			if (comboBoxDatabase.SelectedIndex >= 0)
			{
				mainFrame._f1a96_ = comboBoxDatabase.SelectedIndex;
			}
		}

		/// <summary>
		/// Shows EditPartDialog for one part and returns it, or an edited clone when anything
		/// changed, so shared records stay untouched. With a list given, changed clones are added
		/// to it and removed again when the amount is below 1. Amount is read back from the dialog
		/// and becomes the part's count. On any exception the part passed in is returned.
		/// </summary>
		private DkiDbStruct EditPart(DkiDbStruct dbs, bool show_amount, ref uint amount, List<DkiDbStruct> list)
		{
			try
			{
				EditPartDialog dialog = new EditPartDialog(dbs, null);
				// Amount fields are shown only in cart use; single-pick mode hides them.
				if (!show_amount)
				{
					dialog.textBoxAmount.Visible = dialog.labelAmount.Visible = false;
				}
				else
				{
					dialog.textBoxAmount.Text = amount.ToString();
				}
				// Parts with a length range (value3 to _f49b3_) get the length input, and their
				// first ident code is read-only.
				if (dbs._f49b3_ > 0)
				{
					dialog.minimum = dbs.value3;
					dialog.maximum = dbs._f49b3_;
					dialog.textBoxLength.Text = dbs.value3.ToString();
					dialog.labelLengthRange.Text = dbs.value3 + ".." + dbs._f49b3_ + " " + dbs.text3;
					dialog.labelLength.Text = SharedResources._f343d_(dbs.text2, lang, false);
					dialog.textBoxIdentCode1.ReadOnly = true;
					dialog.labelIdentCode2.Visible = dialog.textBoxIdentCode2.Visible = false;
				}
				else
				{
					dialog.textBoxLength.Visible = false;
					dialog.labelLengthRange.Visible = false;
					dialog.labelLength.Visible = false;
					if (!dbs._f49c7_)
					{
						dialog.textBoxIdentCode1.ReadOnly = true;
						dialog.labelIdentCode2.Visible = dialog.textBoxIdentCode2.Visible = false;
					}
				}
				dialog.labelPartNumber.Text = dbs.partno;
				dialog.labelType.Text = dbs.type;
				if (dbs.ident1 != null)
				{
					dialog.textBoxIdentCode1.Text = dbs.ident1;
				}
				if (dbs.ident2 != null)
				{
					dialog.textBoxIdentCode2.Text = dbs.ident2;
				}
				// Cancel returns the part unchanged.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if (dbs._f49b3_ > 0 || dialog._f1733_ != null)
					{
						dbs = dbs.Clone();
						dbs.ident1 = dialog.textBoxIdentCode1.Text;
						dbs.ident2 = dialog.identcode2;
						if (dialog._f1733_ != null)
						{
							dbs._f1733_ = new List<DkiDbStruct.CustomPartNumberEntry>(1);
							dbs._f1733_.Add(dialog._f1733_.Clone());
						}
						else
						{
							dbs._f1733_ = null;
							if (dbs._f49b3_ > 0)
							{
								// Puts the length into the type after "- ", for example "ABC- "
								// with 250 gives "ABC-250". Each of the four Replace calls below
								// removes one space in front of a hyphen.
								string type = dbs.type.Replace("- ", "-" + dialog.textBoxLength.Text);
								type = type.Replace(" -", "-");
								type = type.Replace(" -", "-");
								type = type.Replace(" -", "-");
								type = type.Replace(" -", "-");
								dbs.ident1 = type;
								dialog.textBoxIdentCode1.Text = type;
							}
						}
						// Text that does not parse falls back to the range minimum value3.
						if (dbs._f49b3_ > 0)
						{
							double len = dbs.value3;
							try
							{
								// Commas are turned into dots so both decimal separators parse
								// with the en-US format. Unparsable text falls back to the range
								// minimum value3.
								len = double.Parse(dialog.textBoxLength.Text.Replace(',', '.'), numberFormat);
							}
							catch
							{
								len = dbs.value3;
							}
							dbs._f1918_ = len.ToString();
							if (dbs.value1 > 0)
							{
								// The price grows by value2 per 1000 length units, rounded. For
								// example, value1 50, value2 200, length 500 gives 50 + round(0.2
								// × 500) = 150.
								dbs.value1 += Math.Round((dbs.value2 / 1000) * len);
							}
						}
						dbs.count = dbs._f49c8_;
						if (list != null)
						{
							list.Add(dbs);
						}
					}
					else if (dbs._f1733_ != null)
					{
						// Several custom numbers but none chosen: the clone keeps the new ident
						// codes and drops the custom number list.
						dbs = dbs.Clone();
						dbs.ident1 = dialog.textBoxIdentCode1.Text;
						dbs.ident2 = dialog.identcode2;
						dbs.count = dbs._f49c8_;
						dbs._f1733_ = null;
					}
					else if ((!string.IsNullOrEmpty(dialog.textBoxIdentCode1.Text) && dialog.textBoxIdentCode1.Text != dbs.ident1) || !string.IsNullOrEmpty(dialog.identcode2))
					{
						// Otherwise a clone is made only when the ident codes changed.
						dbs = dbs.Clone();
						dbs.ident1 = dialog.textBoxIdentCode1.Text;
						dbs.ident2 = dialog.identcode2;
					}
					try
					{
						// Text that is not a number gives 0, which takes the part out of the list
						// below.
						amount = uint.Parse(dialog.textBoxAmount.Text);
					}
					catch
					{
						amount = 0;
					}
					if (amount < 0)
					{
						amount = 0;
					}
					dbs.count = amount;
					if (amount < 1 && list != null)
					{
						list.Remove(dbs);
					}
				}
			}
			catch
			{
			}
			return (dbs);
		}

		/// <summary>
		/// Add works for 1 to 99 selected rows. The preview is refreshed, and the web link menu is
		/// rebuilt from the current row's attribute list.
		/// </summary>
		private void dataGridViewResults_SelectionChanged(object sender, EventArgs e)
		{
			buttonAdd.Enabled = (dataGridViewResults.SelectedRows.Count > 0 && dataGridViewResults.SelectedRows.Count < 100);

			UpdatePreview();

			// A new WebLinksControl is made each time; if reading the current row fails, it is
			// left without links.
			webLinks = new WebLinksControl(lang, "", "", "");
			try
			{
				DkiDbStruct current = (DkiDbStruct)dataGridViewResults.CurrentRow.Tag;
				if (current != null && current._f1f2e_ != null && current._f1f2e_.Count > 0)
				{
					webLinks.WebLinks = current._f1f2e_;
				}
			}
			catch
			{
				webLinks.WebLinks = null;
			}

			contextMenuStripWeb.Items.Clear();
			contextMenuStripWeb.Items.AddRange(webLinks.GetWebLinksContextmenu());
			SharedResources.TranslateControls(contextMenuStripWeb.Items);
		}

		/// <summary>
		/// Finds a part's photo in imageDb and returns a copy of it as a Bitmap, or null. The
		/// header is 2 skipped bytes, then the end position of the index as an Int32, then entries
		/// (BinaryReader string name, Int32 offset, Int32 length) up to that position. The name
		/// without extension must equal part_no exactly, case included.
		/// </summary>
		private Bitmap GetPartImage(string part_no)
		{
			try
			{
				// Held for the whole parse, since imageDbWorker's completion handler replaces the
				// array under the same lock.
				lock (imageDbLock)
				{
					if (imageDb == null)
					{
						return null;
					}

					byte[] b = null;
					if (imageDb != null)
					{
						using (MemoryStream db = new MemoryStream(imageDb))
						{
							using (BinaryReader br = new BinaryReader(db))
							{
								br.ReadBytes(2);
								int headerendpos = br.ReadInt32();

								// Search for the file in database.
								while (db.Position < headerendpos)
								{
									string fn = br.ReadString();
									int index = br.ReadInt32();
									int length = br.ReadInt32();
									if (Path.GetFileNameWithoutExtension(fn) == part_no)
									{
										// An entry with a zero or negative offset or length counts
										// as "no image".
										if (index <= 0 || length <= 0)
										{
											return null;
										}

										// Get the file and return
										db.Position = index;
										// A short read means a truncated file, and the result is
										// null.
										b = new byte[length];
										if (db.Read(b, 0, length) != length)
										{
											return null;
										}
										break;
									}
								}
							}

							if (b != null) // File is found
							{
								// A Bitmap made from a stream needs that stream open, so a copy
								// independent of the disposed MemoryStream is returned.
								using (MemoryStream ms = new MemoryStream(b))
								{
									using (Bitmap src = new Bitmap(ms))
									{
										return new Bitmap(src);
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Shows the current row's photo and both symbol previews, and chooses a radio button.
		/// Nothing happens without a symbol library; any failure clears all three pictures.
		/// </summary>
		private void UpdatePreview()
		{
			if (symbolLibrary != null)
			{
				try
				{
					if (dataGridViewResults.CurrentRow != null)
					{
						DkiDbStruct part = (DkiDbStruct)dataGridViewResults.CurrentRow.Tag;
						try
						{
							Bitmap pic = null;
							using (Bitmap png = GetPartImage(part.partno))
							{
								if (png != null)
								{
									float w = this.pictureBoxPhoto.ClientSize.Width;
									float h = this.pictureBoxPhoto.ClientSize.Height;

									// Fits the photo into the box and keeps its aspect ratio. For
									// example, a 400×200 image in a 168×168 box gives height 200 ×
									// 168 / 400 = 84, drawn 42 pixels from the top on white.
									if (png.Width / w > png.Height / h)
									{
										h = png.Height * w / png.Width;
									}
									else
									{
										w = png.Width * h / png.Height;
									}

									pic = new Bitmap(this.pictureBoxPhoto.ClientSize.Width, this.pictureBoxPhoto.ClientSize.Height);
									using (Graphics g = Graphics.FromImage(pic))
									{
										g.Clear(Color.White);
										g.DrawImage(png, (this.pictureBoxPhoto.ClientSize.Width - w) / 2, (this.pictureBoxPhoto.ClientSize.Height - h) / 2, w, h);
									}

									pictureBoxPhoto.Image = pic;
								}
								else
								{
									pictureBoxPhoto.Image = null;
								}
							}
						}
						catch
						{
							pictureBoxPhoto.Image = null;
						}

						// ShowSymbol returns whether a picture was produced for the DKI and for
						// the alternative symbol.
						bool has_dki = ShowSymbol(part, true, pictureBoxDkiSymbol);
						bool has_alt = ShowSymbol(part, false, pictureBoxAltSymbol);

						// Checks the only available symbol; when both exist, useDkiSymbol decides;
						// when neither exists, the alternative is checked.
						if (has_dki && !has_alt)
						{
							radioButtonDkiSymbol.Checked = true;
						}
						else if (!has_dki && has_alt)
						{
							radioButtonAltSymbol.Checked = true;
						}
						else if (has_dki && has_alt && useDkiSymbol)
						{
							radioButtonDkiSymbol.Checked = true;
						}
						else
						{
							radioButtonAltSymbol.Checked = true;
						}

						radioButtonDkiSymbol.Enabled = has_dki;
						radioButtonAltSymbol.Enabled = has_alt;
					}
					else
					{
						pictureBoxPhoto.Image = null;
						pictureBoxDkiSymbol.Image = null;
						pictureBoxAltSymbol.Image = null;
					}
				}
				catch
				{
					pictureBoxPhoto.Image = null;
					pictureBoxDkiSymbol.Image = null;
					pictureBoxAltSymbol.Image = null;
				}
			}
		}

		/// <summary>
		/// Draws a part's symbol into pic_box and returns whether an image was set. sym or AltSym
		/// is split at ';', and only symbol names equal to sym_name are used when it is set. The
		/// symbols come from the library and are placed side by side. For the alternative symbol, a
		/// circuit built from the type code can take their place.
		/// </summary>
		private bool ShowSymbol(DkiDbStruct part, bool dki, PictureBox pic_box)
		{
			try
			{
				FTCircuit circuit = new FTCircuit(mainFrame._f132f_);
				string symbols = dki ? part.sym : part.AltSym;

				// Add all symbols in sym
				try
				{
					// Records with _f49c7_ set show no library symbols.
					if (!string.IsNullOrEmpty(symbols) && !part._f49c7_)
					{
						foreach (string symbol in symbols.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
						{
							if (string.IsNullOrEmpty(sym_name) || sym_name == symbol)
							{
								FTCircuit c = symbolLibrary.GetSymbolBySymName(symbol, null);
								if (c != null)
								{
									if (circuit == null)
									{
										circuit.Components = c.Clone(true, true, true);
									}
									else
									{
										FTCircuit tmp = new FTCircuit(mainFrame._f132f_);
										tmp.Components = c.Clone(true, true, true);
										// Each further symbol is shifted right of the current
										// extent by 16 units, so symbols do not overlap.
										GalriVia.RectangleD sz = circuit.GetRealExtent();
										foreach (FTComponent comp in tmp.Components)
										{
											comp.GraphProps.origin.X += sz.Right + 16;
										}
										circuit.Components.AddRange(tmp.Components);
									}
								}
							}
						}
					}
				}
				catch
				{
					circuit = null;
				}

				try
				{
					// The alternative symbol is built from the type code only when ident2 is empty
					// and ident1 is empty or equal to the type; the result replaces any library
					// symbols.
					if (!dki)
					{
						if (!string.IsNullOrEmpty(part.type) && string.IsNullOrEmpty(part.ident2))
						{
							if (string.IsNullOrEmpty(part.ident1) || part.ident1 == part.type)
							{
								string ident_info;
								FTCircuit.ComponentList<FTComponent> components = mainFrame.libraryWindow.AssembleIdentCode(
									part.type, false, false, 1, null, out ident_info, true);
								if (components != null)
								{
									circuit = new FTCircuit(mainFrame._f132f_, components);
								}
							}
						}
					}
				}
				catch
				{
					circuit = null;
				}

				if (circuit != null)
				{
					using (Graphics g = pic_box.CreateGraphics())
					{
						Bitmap bmp = circuit.GetBitmap(g, pic_box.ClientSize.Width, pic_box.ClientSize.Height, 0, true);

						pic_box.Image = bmp;
					}
				}
				else
				{
					pic_box.Image = null;
				}
			}
			catch
			{
				pic_box.Image = null;
			}

			return pic_box.Image != null;
		}

		/// <summary>
		/// A double click on a data row adds it to the cart in cart mode. In single-pick mode it
		/// accepts the row and closes the dialog, with the same result handling as OK.
		/// </summary>
		private void dataGridViewResults_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				// Cart mode: works like the Add button.
				if (sym_name == null)
				{
					// No modal behaviour. Add this row item.
					this.buttonAdd_Click(sender, e);
				}
				else
				{
					// Modal behaviour.
					this.DialogResult = DialogResult.OK;
					buttonOK_Click(sender, e);
					this.Close();
				}
			}
		}

		/// <summary>
		/// The results grid follows the form in both directions; the cart follows only in width.
		/// This is skipped until Dialog_Load has taken the margins.
		/// </summary>
		private void Dialog_Resize(object sender, EventArgs e)
		{
			if (resultGridMargin.Height > 0 && cartGridMargin.Height > 0)
			{
				dataGridViewResults.Size = Size - resultGridMargin;
				dataGridViewCart.Size = new Size(Size.Width - cartGridMargin.Width, dataGridViewCart.Size.Height);
			}
		}

		/// <summary>
		/// Cancels running workers. Temporary word files are deleted only when spellWorker is idle,
		/// since a running build may still be writing one.
		/// </summary>
		private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Check to make sure the thread isn't busy running
			// since we're about to exit
			if (searchWorker.IsBusy)
			{
				searchWorker.CancelAsync();
			}
			if (dbLoadWorker.IsBusy)
			{
				dbLoadWorker.CancelAsync();
			}
			if (spellWorker.IsBusy)
			{
				spellWorker.CancelAsync();
			}
			else
			{
				// Delete any temporary fuzzy files
				for (int i = 0; i < dbLists.Length; ++i)
				{
					if (spellFileIsTemp[i] && spellFiles[i] != null)
					{
						try
						{
							File.Delete(spellFiles[i]);
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the selected results to cart_list, then rebuilds the cart grid from it. Each added
		/// record remembers which symbol radio was checked.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataGridViewRow dgvr in dataGridViewResults.SelectedRows)
				{
					DkiDbStruct dbs = (DkiDbStruct)dgvr.Tag;
					dbs._f13ec_ = this.radioButtonDkiSymbol.Checked;
					// Simple parts (no length range, at most one custom number, _f49c7_ not set,
					// not yet in the cart) go straight in with count _f49c8_.
					if (!cart_list.Contains(dbs) && dbs._f49b3_ <= 0 &&
						(dbs._f1733_ == null || dbs._f1733_.Count < 2) && !dbs._f49c7_)
					{
						dbs.count = dbs._f49c8_;
						cart_list.Add(dbs);
						continue;
					}
					// Other parts open EditPart with the current count plus _f49c8_; for example,
					// count 2 and 1 give 3.
					uint amount = dbs.count + dbs._f49c8_;
					dbs = EditPart(dbs, true, ref amount, cart_list);
					if (!cart_list.Contains(dbs) && dbs.count > 0)
					{
						cart_list.Add(dbs);
					}
				}
			}
			catch
			{
			}

			// Locked so the RowsRemoved events from the rebuild do not read cart_list back from
			// the half-filled grid.
			locked = true;
			try
			{
				dataGridViewCart.SuspendLayout();

				// The cart's columns are rebuilt from the cart's own records, so attributes only
				// those parts carry become columns.
				SetupGridColumns(dataGridViewCart, cart_list);

				DataGridViewRow selected_row;
				DataGridViewRow[] r = CreateRows(null, null, cart_list, translations,
					true, +maxResults, null, out selected_row);
				dataGridViewCart.Rows.Clear();
				dataGridViewCart.Rows.AddRange(r);
				dataGridViewCart.ResumeLayout();
			}
			catch
			{
			}
			locked = false;
		}

		/// <summary>
		/// After the user deletes cart rows, rebuilds cart_list from the remaining rows with the
		/// quantities in cell 0, and resets the count of every dbList record no longer in the cart
		/// to 0. Ignored while locked.
		/// </summary>
		private void dataGridViewCart_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			try
			{
				if (!locked)
				{
					cart_list.Clear();
					foreach (DataGridViewRow dgvr in dataGridViewCart.Rows)
					{
						DkiDbStruct dbs = (DkiDbStruct)dgvr.Tag;
						try
						{
							dbs.count = uint.Parse((string)dgvr.Cells[0].Value);
						}
						catch
						{
							dbs.count = 0;
						}
						cart_list.Add(dbs);
					}
					foreach (DkiDbStruct dbs in dbList)
					{
						if (!cart_list.Contains(dbs))
						{
							dbs.count = 0;
						}
					}
					ButtonOK.Enabled = dataGridViewCart.Rows.Count > 0;
					DataGridViewRow[] rows = new DataGridViewRow[dataGridViewCart.Rows.Count];
					dataGridViewCart.Rows.CopyTo(rows, 0);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Validates edits to the cart's amount column. An amount of 0 or an empty cell removes the
		/// row and the part; a valid number updates count. Text that is not a number marks the cell
		/// with an error and sets error.
		/// </summary>
		private void dataGridViewCart_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			error = false;
			if (e.RowIndex >= 0)
			{
				if (e.ColumnIndex == 0)
				{
					DataGridViewCell dgvc = ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex];
					try
					{
						uint amount = dgvc.Value == null ? 0 : uint.Parse(dgvc.Value.ToString());
						if (amount < 1)
						{
							((DkiDbStruct)((DataGridView)sender).Rows[e.RowIndex].Tag).count = 0;
							cart_list.Remove((DkiDbStruct)((DataGridView)sender).Rows[e.RowIndex].Tag);
							dataGridViewCart.Rows.RemoveAt(e.RowIndex);
						}
						else
						{
							((DkiDbStruct)((DataGridView)sender).Rows[e.RowIndex].Tag).count = amount;
						}
						dgvc.ErrorText = null;
					}
					catch
					{
						dgvc.ErrorText = "Error";
						error = true;
					}
				}
			}
		}

		private void textBoxSearch_TextChanged(object sender, EventArgs e)
		{
			StartSearch();
		}

		/// <summary>
		/// The checked state has not changed yet when this runs, so e.NewValue gives the new state.
		/// The saved list of searched columns is updated, and the search is repeated only when
		/// there is search text, since column filters only affect text matching.
		/// </summary>
		private void checkedListBoxColumns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!locked)
			{
				try
				{
					string id = ((ColumnItem)checkedListBoxColumns.Items[e.Index]).id;
					if (e.NewValue == CheckState.Checked)
					{
						if (!options._f2331_.Contains(id))
						{
							options._f2331_.Add(id);
						}
					}
					else
					{
						if (options._f2331_.Contains(id))
						{
							options._f2331_.Remove(id);
						}
					}
				}
				catch
				{
				}

				// Changing a filter without text would give the same rows, so no search is
				// started.
				if (textBoxSearch.Text != null && textBoxSearch.Text.Length > 0)
				{
					StartSearch();
				}
			}
		}

		private void checkBoxFuzzy_CheckedChanged(object sender, EventArgs e)
		{
			if (textBoxSearch.Text != null && textBoxSearch.Text.Length > 0)
			{
				StartSearch();
			}
		}

		/// <summary>
		/// The first activation after Dialog_Load closes the loading progress form.
		/// </summary>
		private void Dialog_Activated(object sender, EventArgs e)
		{
			try
			{
				if (progress != null)
				{
					progress.Hide();
					progress.Dispose();
					progress = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Custom sorting for both grids. Amount and part number compare as integers when both
		/// cells parse, so "9" comes before "10". Price compares numerically, and any text
		/// containing one of the listed characters counts as -1. Everything else compares as
		/// strings, with null as "".
		/// </summary>
		private void dataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			string tag = (string)e.Column.Tag;
			if (tag == "~DKIAmountOfItems" || tag == FTConst.DKIPartNumber)
			{
				try
				{
					int i1, i2;
					if (int.TryParse((string)e.CellValue1, out i1) && int.TryParse((string)e.CellValue2, out i2))
					{
						e.SortResult = i1 - i2;
						e.Handled = true;
					}
				}
				catch
				{
				}
			}
			else if (tag == FTConst.DKIListPriceUnitEUR)
			{
				try
				{
					char[] chars = "~abcdfghijklmnopqrstuvwxyzABCDFGHIJKLMNOPQRSTUVWXYZ/*".ToCharArray();
					double d1 = -1;
					double d2 = -1;
					if (((string)e.CellValue1).IndexOfAny(chars) < 0)
					{
						d1 = double.Parse(((string)e.CellValue1).Replace(',', '.'), numberFormat);
					}
					if (((string)e.CellValue2).IndexOfAny(chars) < 0)
					{
						d2 = double.Parse(((string)e.CellValue2).Replace(',', '.'), numberFormat);
					}
					// The difference is scaled by 100 before truncation, so prices 1.25 and 1.20
					// give 5 and not 0.
					e.SortResult = (int)((d1 - d2) * 100);
					e.Handled = true;
				}
				catch
				{
				}
			}
			else if (tag == FTConst.DKIPackagingUnit)
			{
				// Sort on X/Y
				try
				{
					e.SortResult = (int)(((double)e.CellValue1 * 100) - ((double)e.CellValue2 * 100));
					e.Handled = true;
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					String first = e.CellValue1 == null ? "" : e.CellValue1.ToString();
					String second = e.CellValue2 == null ? "" : e.CellValue2.ToString();
					e.SortResult = String.Compare(first, second);
					e.Handled = true;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Saves the widths and display orders of all results columns whenever one changes. Skipped
		/// while locked, and while only one column exists.
		/// </summary>
		private void dataGridViewResults_ColumnChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (!locked)
			{
				try
				{
					if (dataGridViewResults.ColumnCount > 1)
					{
						options._f232d_.Clear();
						options._f232e_.Clear();
						foreach (DataGridViewColumn dgvc in dataGridViewResults.Columns)
						{
							options._f232d_.Add((string)dgvc.Tag, dgvc.Width);
							options._f232e_.Add((string)dgvc.Tag, dgvc.DisplayIndex);
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Same as for the results grid, using the cart's own saved layout.
		/// </summary>
		private void dataGridViewCart_ColumnChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (!locked)
			{
				try
				{
					if (dataGridViewCart.ColumnCount > 1)
					{
						options._f232f_.Clear();
						options._f2330_.Clear();
						foreach (DataGridViewColumn dgvc in dataGridViewCart.Columns)
						{
							options._f232f_.Add((string)dgvc.Tag, dgvc.Width);
							options._f2330_.Add((string)dgvc.Tag, dgvc.DisplayIndex);
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Removes the selected cart rows, then rebuilds cart_list and resets counts, as
		/// dataGridViewCart_RowsRemoved does.
		/// </summary>
		private void buttonRemove_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataGridViewRow dgvr in dataGridViewCart.SelectedRows)
				{
					dataGridViewCart.Rows.Remove(dgvr);
				}
				if (!locked)
				{
					cart_list.Clear();
					foreach (DataGridViewRow dgvr in dataGridViewCart.Rows)
					{
						DkiDbStruct dbs = (DkiDbStruct)dgvr.Tag;
						try
						{
							dbs.count = uint.Parse((string)dgvr.Cells[0].Value);
						}
						catch
						{
							dbs.count = 0;
						}
						cart_list.Add(dbs);
					}
					foreach (DkiDbStruct dbs in dbList)
					{
						if (!cart_list.Contains(dbs))
						{
							dbs.count = 0;
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Remove is enabled only while cart rows are selected.
		/// </summary>
		private void dataGridViewCart_SelectionChanged(object sender, EventArgs e)
		{
			buttonRemove.Enabled = dataGridViewCart.SelectedRows.Count > 0;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			SharedResources.OpenHelp(this, "dialog-insert-dki-sym");
		}

		/// <summary>
		/// Cancelling stops the title-bar help action, and the dialog's own help opens instead.
		/// </summary>
		private void HelpButtonClicked(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		/// <summary>
		/// Any rows in the cart enable OK.
		/// </summary>
		private void dataGridViewCart_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			ButtonOK.Enabled = dataGridViewCart.Rows.Count > 0;
		}

		/// <summary>
		/// Toggling the symbol or accessory filter searches again.
		/// </summary>
		private void checkBoxSymbolOnly_CheckedChanged(object sender, EventArgs e)
		{
			StartSearch();
		}

		/// <summary>
		/// Switches the search to another database. It is ignored before setup ends and while the
		/// spelling file is being built. A database not loaded yet is loaded synchronously;
		/// columns, spelling file and filter list are rebuilt, then a new search starts.
		/// </summary>
		private void comboBoxDatabase_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!initialized || spellWorker.IsBusy)
			{
				// Wait for previous action to end
				return;
			}
			// A running search is cancelled; StartSearch below restarts it.
			if (searchWorker.IsBusy)
			{
				searchWorker.CancelAsync();
			}
			checkBoxSymbolOnly.Enabled = true;
			try
			{
				// The symbol field is chosen again, since any database after index 0 always uses
				// the DKI symbol.
				dbIndex = comboBoxDatabase.SelectedIndex;
				useDkiSymbol = (dbIndex > 0) || !mainFrame._f1aa9_._f25ce_;
				// Loads synchronously on the UI thread and cancels the background loader; its
				// completion handler then leaves this list as it is.
				if (dbLists[dbIndex].list == null)
				{
					if (dbLoadWorker.IsBusy)
					{
						dbLoadWorker.CancelAsync();
					}
					dbLists[dbIndex].list = mainFrame.LoadCustomDb(dbLists[dbIndex].file_name, null);
				}
				if (!(dbLists[dbIndex].list == null))
				{
					// Selecting the list already in use changes nothing.
					if (dbList == dbLists[dbIndex].list)
					{
						return;
					}

					dbList = dbLists[dbIndex].list;
					SetupGridColumns(dataGridViewResults, dbList);

					// A missing word file is built synchronously so fuzzy search works right away.
					if (spellFiles[dbIndex] == null)
					{
						spellFiles[dbIndex] = CreateSpellFile(dbIndex);
					}

					FillColumnFilterList();
					StartSearch();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Releases the fuzzy search helper once the form has closed.
		/// </summary>
		private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			fuzzySearch.Dispose();
		}

		/// <summary>
		/// The sender is either the context menu or one of its items. SourceControl gives the grid
		/// that opened the menu, since results and cart share contextMenuStripWeb. Returns that
		/// grid's current record, or null.
		/// </summary>
		private DkiDbStruct GetCurrentPart(object sender)
		{
			try
			{
				DataGridViewRow row = (sender is ContextMenuStrip ?
					((DataGridView)((ContextMenuStrip)sender).SourceControl) :
					((DataGridView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl)).CurrentRow;
				if (row != null && row.Tag != null && row.Tag is DkiDbStruct)
				{
					return (DkiDbStruct)row.Tag;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// The current record's part number, or null when there is none or it is empty.
		/// </summary>
		private string GetCurrentPartNumber(object sender)
		{
			try
			{
				DkiDbStruct dbs = GetCurrentPart(sender);
				if (dbs != null && !string.IsNullOrEmpty(dbs.partno))
				{
					return (dbs.partno);
				}
			}
			catch { }
			return null;
		}

		/// <summary>
		/// The current record's optional attribute list, which also carries its web links.
		/// </summary>
		private List<string[]> GetCurrentWebLinks(object sender)
		{
			try
			{
				DkiDbStruct dbs = GetCurrentPart(sender);
				if (dbs != null && dbs._f1f2e_ != null)
				{
					return dbs._f1f2e_;
				}
			}
			catch { }
			return null;
		}

		/// <summary>
		/// Value of the first optional attribute whose key is FTConst.DKISupplier, or null.
		/// </summary>
		private string GetCurrentManufacturer(object sender)
		{
			try
			{
				DkiDbStruct dbs = GetCurrentPart(sender);
				if (dbs != null && dbs._f1f2e_ != null)
				{
					foreach (string[] attr in dbs._f1f2e_)
					{
						if (attr.Length > 1 && attr[0] == FTConst.DKISupplier)
						{
							return attr[1];
						}
					}
				}
			}
			catch { }
			return null;
		}

		/// <summary>
		/// Resets the web link control, then fills it from the current row. Admin mode is on when
		/// the supplier attribute is missing or equals one fixed name, case-insensitive. Without a
		/// part number the menu is disabled.
		/// </summary>
		private void contextMenuStripWeb_Opening(object sender, CancelEventArgs e)
		{
			webLinks.PartNumber = ("");
			webLinks.WebLinks = null;

			string part_no = this.GetCurrentPartNumber(sender);
			if (part_no != null)
			{
				webLinks.PartNumber = part_no;
				webLinks.WebLinks = GetCurrentWebLinks(sender);
				string manufacturer = this.GetCurrentManufacturer(sender);
				webLinks._AdminMode = string.IsNullOrEmpty(manufacturer) || manufacturer.ToUpper() == "ZALLEVIA";
			}

			contextMenuStripWeb.Enabled = !string.IsNullOrEmpty(part_no);
		}

		private void pictureBoxDkiSymbol_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Refreshes the preview after any event wired to this handler.
		/// </summary>
		private void RefreshPreview(object sender, EventArgs e)
		{
			UpdatePreview();
		}

		/// <summary>
		/// The symbol copy menu is enabled only when the DKI symbol picture has an image.
		/// </summary>
		private void contextMenuStripSymbolPic_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				contextMenuStripSymbolPic.Enabled = (pictureBoxDkiSymbol.Image != null);
			}
			catch
			{
				contextMenuStripSymbolPic.Enabled = false;
			}
		}

		private void contextMenuStripPhoto_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				contextMenuStripPhoto.Enabled = (pictureBoxPhoto.Image != null);
			}
			catch
			{
				contextMenuStripPhoto.Enabled = false;
			}
		}

		/// <summary>
		/// Chooses the picture box by the menu item that fired and puts its image on the clipboard,
		/// where it stays after the application exits.
		/// </summary>
		private void toolStripMenuItemCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				PictureBox pb = null;
				if (sender == toolStripMenuItemCopySymbol)
				{
					pb = this.pictureBoxDkiSymbol;
				}
				if (sender == toolStripMenuItemCopyPhoto)
				{
					pb = this.pictureBoxPhoto;
				}
				if (pb != null && pb.Image != null)
				{
					DataObject data = new DataObject();
					data.SetImage(pb.Image);
					Clipboard.Clear();
					Clipboard.SetDataObject(data, true);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Up and Down arrow keys, codes 38 and 40, move the results selection while focus stays in
		/// the search box. Handled stops the caret from reacting to those keys.
		/// </summary>
		private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Up
				if (e.KeyValue == 38)
				{
					// Moves up one row when the selection is not already on the first row.
					if (this.dataGridViewResults.SelectedRows.Count > 0)
					{
						int index = this.dataGridViewResults.SelectedRows[0].Index;
						if (index > 0)
						{
							this.dataGridViewResults.ClearSelection();
							this.dataGridViewResults.Rows[index - 1].Selected = true;
							this.dataGridViewResults.CurrentCell = this.dataGridViewResults.Rows[index - 1].Cells[0];
						}
					}
					// Handled is set even when there was no row to move to.
					e.Handled = true;
					this.Update();
				}
				else if (e.KeyValue == 40)
				{
					if (this.dataGridViewResults.SelectedRows.Count > 0)
					{
						int index = this.dataGridViewResults.SelectedRows[0].Index;
						if (index < dataGridViewResults.RowCount - 1)
						{
							this.dataGridViewResults.ClearSelection();
							this.dataGridViewResults.Rows[index + 1].Selected = true;
							this.dataGridViewResults.CurrentCell = this.dataGridViewResults.Rows[index + 1].Cells[0];
						}
					}
					e.Handled = true;
					this.Update();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the three context menus.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Column1 and Column2 are placeholders that SetupGridColumns replaces.
		/// Texts starting with "~" are translation keys that SharedResources.TranslateControls
		/// replaces in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxSymbolOnly = new System.Windows.Forms.CheckBox();
			this.checkBoxFuzzy = new System.Windows.Forms.CheckBox();
			this.checkedListBoxColumns = new System.Windows.Forms.CheckedListBox();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.dataGridViewResults = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStripWeb = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemDocuments = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDataSheet = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAccessories = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCad = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPartImagePhoto = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPartImageSymbol = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPartImageLineDraw = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSpareParts = new System.Windows.Forms.ToolStripMenuItem();
			this.dataGridViewCart = new System.Windows.Forms.DataGridView();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pictureBoxDkiSymbol = new System.Windows.Forms.PictureBox();
			this.contextMenuStripSymbolPic = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCopySymbol = new System.Windows.Forms.ToolStripMenuItem();
			this.labelCount = new System.Windows.Forms.Label();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.pictureBoxPhoto = new System.Windows.Forms.PictureBox();
			this.contextMenuStripPhoto = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCopyPhoto = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBoxAltSymbol = new System.Windows.Forms.PictureBox();
			this.radioButtonDkiSymbol = new System.Windows.Forms.RadioButton();
			this.radioButtonAltSymbol = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
			this.contextMenuStripWeb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDkiSymbol)).BeginInit();
			this.contextMenuStripSymbolPic.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).BeginInit();
			this.contextMenuStripPhoto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAltSymbol)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(834, 571);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 10;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(753, 571);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 9;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxSymbolOnly);
			this.groupBox1.Controls.Add(this.checkBoxFuzzy);
			this.groupBox1.Controls.Add(this.checkedListBoxColumns);
			this.groupBox1.Controls.Add(this.textBoxSearch);
			this.groupBox1.Location = new System.Drawing.Point(440, 33);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 149);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~LabelSearchItem";
			// 
			// checkBoxSymbolOnly
			// 
			this.checkBoxSymbolOnly.AutoSize = true;
			this.checkBoxSymbolOnly.Location = new System.Drawing.Point(6, 130);
			this.checkBoxSymbolOnly.Name = "checkBoxSymbolOnly";
			this.checkBoxSymbolOnly.Size = new System.Drawing.Size(214, 17);
			this.checkBoxSymbolOnly.TabIndex = 3;
			this.checkBoxSymbolOnly.Text = "~OptionShowPartsMatchingSymbolOnly";
			this.checkBoxSymbolOnly.UseVisualStyleBackColor = true;
			this.checkBoxSymbolOnly.CheckedChanged += new System.EventHandler(this.checkBoxSymbolOnly_CheckedChanged);
			// 
			// checkBoxFuzzy
			// 
			this.checkBoxFuzzy.AutoSize = true;
			this.checkBoxFuzzy.Location = new System.Drawing.Point(206, 21);
			this.checkBoxFuzzy.Name = "checkBoxFuzzy";
			this.checkBoxFuzzy.Size = new System.Drawing.Size(120, 17);
			this.checkBoxFuzzy.TabIndex = 1;
			this.checkBoxFuzzy.Text = "~LabelFuzzySearch";
			this.checkBoxFuzzy.UseVisualStyleBackColor = true;
			this.checkBoxFuzzy.CheckedChanged += new System.EventHandler(this.checkBoxFuzzy_CheckedChanged);
			// 
			// checkedListBoxColumns
			// 
			this.checkedListBoxColumns.CheckOnClick = true;
			this.checkedListBoxColumns.FormattingEnabled = true;
			this.checkedListBoxColumns.Location = new System.Drawing.Point(6, 45);
			this.checkedListBoxColumns.Name = "checkedListBoxColumns";
			this.checkedListBoxColumns.Size = new System.Drawing.Size(364, 79);
			this.checkedListBoxColumns.TabIndex = 2;
			this.checkedListBoxColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxColumns_ItemCheck);
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Location = new System.Drawing.Point(6, 19);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(194, 20);
			this.textBoxSearch.TabIndex = 0;
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonAdd.Location = new System.Drawing.Point(365, 388);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(272, 23);
			this.buttonAdd.TabIndex = 4;
			this.buttonAdd.Text = "~ButtonAddToSelection";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(106, 571);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(643, 23);
			this.progressBar.TabIndex = 8;
			// 
			// dataGridViewResults
			// 
			this.dataGridViewResults.AllowUserToAddRows = false;
			this.dataGridViewResults.AllowUserToDeleteRows = false;
			this.dataGridViewResults.AllowUserToOrderColumns = true;
			this.dataGridViewResults.AllowUserToResizeRows = false;
			this.dataGridViewResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column1});
			this.dataGridViewResults.ContextMenuStrip = this.contextMenuStripWeb;
			this.dataGridViewResults.Location = new System.Drawing.Point(12, 186);
			this.dataGridViewResults.Name = "dataGridViewResults";
			this.dataGridViewResults.ReadOnly = true;
			this.dataGridViewResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewResults.Size = new System.Drawing.Size(978, 192);
			this.dataGridViewResults.TabIndex = 3;
			this.dataGridViewResults.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewResults_CellMouseDoubleClick);
			this.dataGridViewResults.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewResults_ColumnChanged);
			this.dataGridViewResults.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewResults_ColumnChanged);
			this.dataGridViewResults.SelectionChanged += new System.EventHandler(this.dataGridViewResults_SelectionChanged);
			this.dataGridViewResults.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_SortCompare);
			// 
			// Column1
			// 
			this.Column1.HeaderText = "Column1";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Width = 625;
			// 
			// contextMenuStripWeb
			// 
			this.contextMenuStripWeb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemDocuments,
			this.toolStripMenuItemDataSheet,
			this.toolStripMenuItemAccessories,
			this.toolStripMenuItemCad,
			this.toolStripMenuItemPartImagePhoto,
			this.toolStripMenuItemPartImageSymbol,
			this.toolStripMenuItemPartImageLineDraw,
			this.toolStripMenuItemSpareParts});
			this.contextMenuStripWeb.Name = "contextMenuStripWeb";
			this.contextMenuStripWeb.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripWeb.Size = new System.Drawing.Size(228, 180);
			this.contextMenuStripWeb.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripWeb_Opening);
			// 
			// toolStripMenuItemDocuments
			// 
			this.toolStripMenuItemDocuments.Name = "toolStripMenuItemDocuments";
			this.toolStripMenuItemDocuments.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemDocuments.Text = "~DKIWebDocuments";
			// 
			// toolStripMenuItemDataSheet
			// 
			this.toolStripMenuItemDataSheet.Name = "toolStripMenuItemDataSheet";
			this.toolStripMenuItemDataSheet.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemDataSheet.Text = "~DKIWebDataSheet";
			// 
			// toolStripMenuItemAccessories
			// 
			this.toolStripMenuItemAccessories.Name = "toolStripMenuItemAccessories";
			this.toolStripMenuItemAccessories.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemAccessories.Text = "~DKIWebAccessories";
			// 
			// toolStripMenuItemCad
			// 
			this.toolStripMenuItemCad.Name = "toolStripMenuItemCad";
			this.toolStripMenuItemCad.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemCad.Text = "~DKIWebCAD";
			// 
			// toolStripMenuItemPartImagePhoto
			// 
			this.toolStripMenuItemPartImagePhoto.Name = "toolStripMenuItemPartImagePhoto";
			this.toolStripMenuItemPartImagePhoto.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemPartImagePhoto.Text = "~DKIWebPartImagePhoto";
			// 
			// toolStripMenuItemPartImageSymbol
			// 
			this.toolStripMenuItemPartImageSymbol.Name = "toolStripMenuItemPartImageSymbol";
			this.toolStripMenuItemPartImageSymbol.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemPartImageSymbol.Text = "~DKIWebPartImageSymbol";
			// 
			// toolStripMenuItemPartImageLineDraw
			// 
			this.toolStripMenuItemPartImageLineDraw.Name = "toolStripMenuItemPartImageLineDraw";
			this.toolStripMenuItemPartImageLineDraw.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemPartImageLineDraw.Text = "~DKIWebPartImageLineDraw";
			// 
			// toolStripMenuItemSpareParts
			// 
			this.toolStripMenuItemSpareParts.Name = "toolStripMenuItemSpareParts";
			this.toolStripMenuItemSpareParts.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItemSpareParts.Text = "~DKIWebSpareParts";
			// 
			// dataGridViewCart
			// 
			this.dataGridViewCart.AllowUserToAddRows = false;
			this.dataGridViewCart.AllowUserToOrderColumns = true;
			this.dataGridViewCart.AllowUserToResizeRows = false;
			this.dataGridViewCart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewCart.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewCart.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column2});
			this.dataGridViewCart.ContextMenuStrip = this.contextMenuStripWeb;
			this.dataGridViewCart.Location = new System.Drawing.Point(12, 415);
			this.dataGridViewCart.Name = "dataGridViewCart";
			this.dataGridViewCart.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewCart.Size = new System.Drawing.Size(978, 150);
			this.dataGridViewCart.TabIndex = 6;
			this.dataGridViewCart.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCart_CellValueChanged);
			this.dataGridViewCart.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewCart_ColumnChanged);
			this.dataGridViewCart.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewCart_ColumnChanged);
			this.dataGridViewCart.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewCart_RowsAdded);
			this.dataGridViewCart.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewCart_RowsRemoved);
			this.dataGridViewCart.SelectionChanged += new System.EventHandler(this.dataGridViewCart_SelectionChanged);
			this.dataGridViewCart.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_SortCompare);
			// 
			// Column2
			// 
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			this.Column2.Width = 625;
			// 
			// pictureBoxDkiSymbol
			// 
			this.pictureBoxDkiSymbol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxDkiSymbol.ContextMenuStrip = this.contextMenuStripSymbolPic;
			this.pictureBoxDkiSymbol.Location = new System.Drawing.Point(12, 12);
			this.pictureBoxDkiSymbol.Name = "pictureBoxDkiSymbol";
			this.pictureBoxDkiSymbol.Size = new System.Drawing.Size(208, 145);
			this.pictureBoxDkiSymbol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxDkiSymbol.TabIndex = 19;
			this.pictureBoxDkiSymbol.TabStop = false;
			this.pictureBoxDkiSymbol.Click += new System.EventHandler(this.pictureBoxDkiSymbol_Click);
			// 
			// contextMenuStripSymbolPic
			// 
			this.contextMenuStripSymbolPic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemCopySymbol});
			this.contextMenuStripSymbolPic.Name = "contextMenuStripPic";
			this.contextMenuStripSymbolPic.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripSymbolPic.Size = new System.Drawing.Size(166, 26);
			this.contextMenuStripSymbolPic.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripSymbolPic_Opening);
			// 
			// toolStripMenuItemCopySymbol
			// 
			this.toolStripMenuItemCopySymbol.Image = global::FluidTools.Properties.Resources.MenuItemCopy_Image;
			this.toolStripMenuItemCopySymbol.Name = "toolStripMenuItemCopySymbol";
			this.toolStripMenuItemCopySymbol.Size = new System.Drawing.Size(165, 22);
			this.toolStripMenuItemCopySymbol.Text = "~MenuItemCopy";
			this.toolStripMenuItemCopySymbol.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// labelCount
			// 
			this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCount.Location = new System.Drawing.Point(891, 393);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(99, 13);
			this.labelCount.TabIndex = 5;
			this.labelCount.Text = "0";
			this.labelCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonRemove.Location = new System.Drawing.Point(12, 571);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(88, 23);
			this.buttonRemove.TabIndex = 7;
			this.buttonRemove.Text = "~ButtonRemove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(915, 571);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 11;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(443, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(124, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "~LabelProductDataBase";
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabase.FormattingEnabled = true;
			this.comboBoxDatabase.Location = new System.Drawing.Point(607, 6);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(209, 21);
			this.comboBoxDatabase.TabIndex = 2;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			// 
			// pictureBoxPhoto
			// 
			this.pictureBoxPhoto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxPhoto.ContextMenuStrip = this.contextMenuStripPhoto;
			this.pictureBoxPhoto.Location = new System.Drawing.Point(822, 12);
			this.pictureBoxPhoto.Name = "pictureBoxPhoto";
			this.pictureBoxPhoto.Size = new System.Drawing.Size(168, 168);
			this.pictureBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxPhoto.TabIndex = 21;
			this.pictureBoxPhoto.TabStop = false;
			// 
			// contextMenuStripPhoto
			// 
			this.contextMenuStripPhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemCopyPhoto});
			this.contextMenuStripPhoto.Name = "contextMenuStripPic";
			this.contextMenuStripPhoto.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripPhoto.Size = new System.Drawing.Size(166, 26);
			this.contextMenuStripPhoto.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPhoto_Opening);
			// 
			// toolStripMenuItemCopyPhoto
			// 
			this.toolStripMenuItemCopyPhoto.Image = global::FluidTools.Properties.Resources.MenuItemCopy_Image;
			this.toolStripMenuItemCopyPhoto.Name = "toolStripMenuItemCopyPhoto";
			this.toolStripMenuItemCopyPhoto.Size = new System.Drawing.Size(165, 22);
			this.toolStripMenuItemCopyPhoto.Text = "~MenuItemCopy";
			this.toolStripMenuItemCopyPhoto.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// pictureBoxAltSymbol
			// 
			this.pictureBoxAltSymbol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxAltSymbol.ContextMenuStrip = this.contextMenuStripSymbolPic;
			this.pictureBoxAltSymbol.Location = new System.Drawing.Point(226, 12);
			this.pictureBoxAltSymbol.Name = "pictureBoxAltSymbol";
			this.pictureBoxAltSymbol.Size = new System.Drawing.Size(208, 145);
			this.pictureBoxAltSymbol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxAltSymbol.TabIndex = 22;
			this.pictureBoxAltSymbol.TabStop = false;
			// 
			// radioButtonDkiSymbol
			// 
			this.radioButtonDkiSymbol.AutoSize = true;
			this.radioButtonDkiSymbol.Location = new System.Drawing.Point(23, 163);
			this.radioButtonDkiSymbol.Name = "radioButtonDkiSymbol";
			this.radioButtonDkiSymbol.Size = new System.Drawing.Size(147, 17);
			this.radioButtonDkiSymbol.TabIndex = 12;
			this.radioButtonDkiSymbol.TabStop = true;
			this.radioButtonDkiSymbol.Text = "~OptionSelectThisSymbol";
			this.radioButtonDkiSymbol.UseVisualStyleBackColor = true;
			// 
			// radioButtonAltSymbol
			// 
			this.radioButtonAltSymbol.AutoSize = true;
			this.radioButtonAltSymbol.Location = new System.Drawing.Point(234, 163);
			this.radioButtonAltSymbol.Name = "radioButtonAltSymbol";
			this.radioButtonAltSymbol.Size = new System.Drawing.Size(147, 17);
			this.radioButtonAltSymbol.TabIndex = 13;
			this.radioButtonAltSymbol.TabStop = true;
			this.radioButtonAltSymbol.Text = "~OptionSelectThisSymbol";
			this.radioButtonAltSymbol.UseVisualStyleBackColor = true;
			// 
			// InsertFromDkiDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(1002, 606);
			this.Controls.Add(this.radioButtonAltSymbol);
			this.Controls.Add(this.radioButtonDkiSymbol);
			this.Controls.Add(this.pictureBoxAltSymbol);
			this.Controls.Add(this.pictureBoxPhoto);
			this.Controls.Add(this.comboBoxDatabase);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.labelCount);
			this.Controls.Add(this.dataGridViewCart);
			this.Controls.Add(this.dataGridViewResults);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pictureBoxDkiSymbol);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(650, 500);
			this.Name = "InsertFromDkiDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleInsertFromxDKI";
			this.Activated += new System.EventHandler(this.Dialog_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dialog_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_FormClosed);
			this.Load += new System.EventHandler(this.Dialog_Load);
			this.Resize += new System.EventHandler(this.Dialog_Resize);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
			this.contextMenuStripWeb.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDkiSymbol)).EndInit();
			this.contextMenuStripSymbolPic.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).EndInit();
			this.contextMenuStripPhoto.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAltSymbol)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
