/*
 * Collects shopping baskets from an offline basket reader, an online shopping-cart reader, or
 * both, merges them into CartInfo items sorted by their date text, and lists them in a combo box.
 * Picking a basket shows its lines either in a DataGridView with a checkbox per row or, when the
 * FluidDrawV7 check holds, in a ListView without checkboxes. Online baskets arrive with headers
 * only, and their lines are fetched the first time the basket is picked. On OK the chosen lines
 * are put into SelectedLines, and the window geometry, date filter and column layout are written
 * back into the UserOptions object passed to the constructor. Reader errors go to an error dialog,
 * and any HTML error response is written to one temporary file that is deleted when the form
 * closes.
 */
namespace FluidTools
{
    using ValdeVan.Common.Controls;
    using ValdeVan.FluidTools;
    using ValdeVan.FluidTools.Network;
    using ValdeVan.FluidTools.ProductDataProvider;
    using CompCtrls;
    using GalriVia;
    using static GalriVia.XMLInOut;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using static MainFrame;
    using PritaTo;
    using Options = GalriVia.Options;

    public class InsertDKICartDlg : Form
    {
        private LibraryWindow mainWindow;
        /// <summary>
        /// True while FillGrid or FillListView rebuilds columns, so the column-changed and
        /// column-reordered handlers do not overwrite the saved layout with half-built columns.
        /// </summary>
        private bool fillingGrid;
        /// <summary>
        /// loadingCart blocks re-entry into comboBoxCart_SelectedIndexChanged while it awaits
        /// network calls. reloadPending records that the selection changed during that time, so the
        /// handler loops once more.
        /// </summary>
        private bool loadingCart;
        private bool reloadPending;
        private UserOptions options;
        private string lang;
        private bool online;
        private bool offline;
        /// <summary>
        /// Fixed en-US number format with '.' as decimal separator, used by
        /// dataGridView_SortCompare after it replaces ',' with '.'.
        /// </summary>
        private static NumberFormatInfo numberFormat = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Filled by buttonOK_Click with DkiDbStruct values. It is set to null if anything there
        /// throws, and it stays unassigned if no basket is selected.
        /// </summary>
        public ArrayList SelectedLines;
        private string regKeyOptionsProf;
        private bool resetLogin;
        /// <summary>
        /// The merged, date-sorted baskets from the last successful SetupCarts. It is null when
        /// that run found none. Load and the refresh button copy it into the combo box.
        /// </summary>
        private CartInfo[] carts;
        /// <summary>
        /// Path of the temporary .html file that ShowError reuses for every error.
        /// InsertDKICartDlg_FormClosed deletes it.
        /// </summary>
        private string errorHtmlFile;
        /// <summary>
        /// These indexes must match the cell order FillGrid builds: amount 0, part number 1, unit
        /// price 10, total price 11, checkbox 12. amountColumn keeps its default of 0.
        /// </summary>
        private int amountColumn;
        private int partNoColumn = 1;
        private int priceColumn = 10;
        private int totalPriceColumn = 11;
        private int selectionColumn = 12;
        /// <summary>
        /// Attached to listView only in FluidDrawV7 mode. listView_ColumnClick changes its column
        /// and direction.
        /// </summary>
        private ListViewColumnSorter listViewSorter = new ListViewColumnSorter();
        private IContainer components;
        private DataGridView dataGridView;
        public Button ButtonCancel;
        public Button ButtonOK;
        private ComboBox comboBoxCart;
        private Label label1;
        private Label label2;
        private TextBox textBoxDate;
        private Button buttonSelectAll;
        private Button buttonInvertSelection;
        public Button buttonHelp;
        private GroupBox groupBox1;
        private Button buttonRefresh;
        private CheckBox checkBoxShared;
        private Label labelEndDate;
        private Label labelStartDate;
        private DateTimePicker dateTimePickerEnd;
        private DateTimePicker dateTimePickerStart;
        private TextBox textBoxCreator;
        private Label labelCreator;
        private TextBox textBoxName;
        private Label label3;
        private GroupBox groupBoxUser;
        private Button buttonLogout;
        private TextBox textBoxUser;
        private TextBox textBoxCartCreator;
        private Label labelCartCreator;
        private CheckBox checkBoxTimeSpan;
        private ListView listView;
        private LinkLabel linkLabelLoginProblems;
        private TextBox textBoxComment;

        /// <summary>
        /// One basket as shown in the combo box. For online baskets, lines starts empty and
        /// comboBoxCart_SelectedIndexChanged fills it. Because List is a reference type, lines
        /// added through a copy of the struct also show up in the copy held by the combo box.
        /// </summary>
        public struct CartInfo
        {
            public string id;
            public string date;
            public string descr;
            public string creator;
            public string comment;
            public List<DkiDbStruct> lines;
            /// <summary>
            /// The combo box shows each item through ToString, so the basket name is the visible
            /// text.
            /// </summary>
            public override string ToString() { return descr; }
        }

        /// <summary>
        /// online and offline are independent flags. SetupCarts queries each source whose flag is
        /// set and merges the results, so both can be true.
        /// </summary>
        public InsertDKICartDlg(bool _online, bool _offline, LibraryWindow frame, string language, UserOptions opts, string RegKeyOptionsProf)
        {
            this.InitializeComponent();
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, this.buttonHelp, this.dialog_HelpButtonClicked);
            this.online = _online;
            this.offline = _offline;
            this.mainWindow = frame;
            this.options = opts;
            this.lang = language;
            this.regKeyOptionsProf = RegKeyOptionsProf;
        }

        /// <summary>
        /// converts a pd to the corresponding system internal DKI structure
        /// </summary>
        /// <param name="pd">product data</param>
        /// <returns>corresponding DKI</returns>
        private static DkiDbStruct ToDki(ProductData pd)
        {
            // Copies product fields into a new DkiDbStruct. If any property access throws, the
            // empty catch returns whatever fields were set before the failure. The quantity is
            // cast to uint, and an IdentCode2 of null or "undefined" becomes an empty string.
            var dki = new DkiDbStruct();
            try
            {
                dki.count = (uint)pd.Quantity;
                dki.partno = pd.PartNumber;
                dki._f1f2d_ = pd.SalesUnit;
                dki.sym = pd.SymbolName;
                dki.ident1 = pd.IdentCode1;
                dki.ident2 = pd.IdentCode2 == null || pd.IdentCode2 == "undefined" ? "" : pd.IdentCode2;
                dki.type = pd.Type;
                dki._f1918_ = pd.Manufacturer;
                dki._f1f2a_ = pd.Description;
                // _f1733_ stays null unless ProductUrl has text. Both fill methods accept null there.
                if (!string.IsNullOrEmpty(pd.ProductUrl))
                {
                    dki._f1733_ = new List<DkiDbStruct.CustomPartNumberEntry>(1)
                    {
                        new DkiDbStruct.CustomPartNumberEntry() { _f49a0_ = pd.ProductUrl }
                    };
                }
            }
            catch
            {
            }
            return dki;
        }

        /// <summary>
        /// Appends one CartInfo per ProductList to carts_online. Each cart's lines are converted at
        /// once through ToDki, which suits the offline reader and any online result that already
        /// carries products.
        /// </summary>
        private void AddCarts(List<CartInfo> carts_online, ProductList[] result)
        {
            foreach (var cart in result)
            {
                CartInfo newitem = new CartInfo();
                newitem.date = cart.DateTime.ToShortDateString();
                newitem.descr = cart.Name;
                newitem.id = cart.ID;
                newitem.creator = cart.Creator;
                newitem.comment = cart.Description;
                newitem.lines = new List<DkiDbStruct>(cart.Products.Count);

                // The struct is added before its lines are filled. This works because the copy in
                // the list shares the same List instance as newitem.lines.
                carts_online.Add(newitem);

                foreach (var entry in cart.Products)
                {
                    var newline = ToDki(entry);
                    // When option _f257b_ is set, ident1 and type are made equal. If ident1 is
                    // empty and type is "X", ident1 becomes "X". If ident1 is "Y", type becomes
                    // "Y" whatever it held. If both are empty, nothing changes.
                    if (options._f257b_)
                    {
                        if (string.IsNullOrEmpty(newline.ident1) && !string.IsNullOrEmpty(newline.type))
                        {
                            newline.ident1 = newline.type;
                        }
                        else if (!string.IsNullOrEmpty(newline.ident1))
                        {
                            newline.type = newline.ident1;
                        }
                    }

                    newitem.lines.Add(newline);
                }
            }
        }

        /// <summary>
        /// Sets up the carts data from the ProductDataReader (offline) and from the fox shopping cart
        /// (online)
        /// </summary>
        private async Task<bool> SetupCarts()
        {
            // All sources feed this one list. An early return false leaves the carts field as it
            // was.
            List<CartInfo> carts_online = new List<CartInfo>();

            if (offline)
            {
                // Shared baskets and the login box do not apply to the offline reader. If online
                // is also set, the block below turns them back on.
                checkBoxShared.Enabled = false;
                groupBoxUser.Visible = false;

                var reader = ProductDataReaderFactory.CreateOfflineBasketReader();
                // The date range goes to the reader only when the time-span box is checked.
                // Otherwise only the name and creator text filter the results.
                if (checkBoxTimeSpan.Checked)
                {
                    reader._f6286_ = dateTimePickerStart.Value;
                    reader._f6287_ = dateTimePickerEnd.Value;
                }
                reader.BasketName = textBoxName.Text;
                reader.BasketCreator = textBoxCreator.Text;

                var queryResult = reader.Query(this, null);
                AddCarts(carts_online, queryResult);
            }

            if (online)
            {
                checkBoxShared.Enabled = true;
                groupBoxUser.Visible = true;

                string keyProd = "<ATTRIBUTE_ENCRYPTION_KEY>";
                // Registers encrypt and decrypt functions with AttributeValueService before the
                // online reader is requested. Both closures use the same keyProd value.
                AttributeValueService.Initialize((string t) => Encryptor.EncryptText(t, keyProd),
                    (string t) => Encryptor.DecryptText(t, keyProd));

                var getReaderResult = await ProductDataReaderFactory.GetFoXShoppingCartReader(false, CancellationToken.None);
                if (!getReaderResult.IsSuccess)
                {
                    ShowError("Failed to get reader", getReaderResult.ErrorMessage, getReaderResult.ErrorResponseHtml);
                    return false;
                }

                ApiResult<ProductList[]> queryResult = null;
                string user = null;

                // Runs inside the progress dialog. All control values are read before the first
                // await. After ConfigureAwait(false) the code may resume off the UI thread, so it
                // only writes the captured locals queryResult and user, which are read after the
                // dialog returns.
                Func<CancellableProgressDialog, CancellationToken, Task> func = async (dlg, token) =>
                {
                    try
                    {
                        var reader = getReaderResult.Data;

                        var queryParameter = new CartSearchCriteria();
                        if (checkBoxTimeSpan.Checked)
                        {
                            queryParameter.StartDate = dateTimePickerStart.Value;
                            queryParameter.EndDate = dateTimePickerEnd.Value;
                        }
                        queryParameter.Name = textBoxName.Text;

                        var data = await reader.QueryHeadData(this, queryParameter, resetLogin, token).ConfigureAwait(false);
                        queryResult = data;

                        if (queryResult.IsSuccess)
                        {
                            user = reader.UserName;
                        }
                    }
                    catch
                    {
                    }
                };
                try
                {
                    using (CancellableProgressDialog dlg = new CancellableProgressDialog("FluidDraw Professional",
                        SharedResources.TransProg("~ButtonCancel"), func, 100, ProgressBarStyle.Marquee))
                    {
                        dlg.OperationName = SharedResources.TransProg("~LabelDataIsBeingRetrieved");
                        dlg.InfoText = SharedResources.TransProg("~TitleWaitWhileLoading");
                        dlg.CancelDelay = TimeSpan.FromSeconds(30);
                        try
                        {
                            // A result other than OK, such as a user cancel, ends the setup
                            // without an error message.
                            if (dlg.ShowDialog(this) != DialogResult.OK)
                            {
                                return false;
                            }

                            if (queryResult == null || !queryResult.IsSuccess)
                            {
                                ShowError("Failed to get carts", queryResult?.ErrorMessage, queryResult?.ErrorResponseHtml);
                                return false;
                            }
                            else
                            {
                                // Setting this text fires textBoxUser_TextChanged, which switches
                                // the button caption to log out and hides the login-problems link.
                                textBoxUser.Text = user;
                            }

                            ProductList[] carts_new = queryResult.Data;
                            AddCarts(carts_online, carts_new);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }

            // No basket from any source clears the combo box and grid, sets carts to null,
            // disables the selection controls and warns the user.
            if (carts_online.Count < 1)
            {
                comboBoxCart.Items.Clear();
                carts = null;
                dataGridView.Rows.Clear();
                buttonSelectAll.Enabled = false;
                buttonInvertSelection.Enabled = false;
                comboBoxCart.Enabled = false;
                MessageBox.Show(SharedResources.TransProg("~MessageNoShoppingBasketAvailableForSelectedPeriod"),
                    "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                buttonSelectAll.Enabled = true;
                buttonInvertSelection.Enabled = true;
                comboBoxCart.Enabled = true;
            }

            var result = carts_online.ToArray();
            try
            {
                // CartDateComparer compares the date strings in reverse order, so the greatest
                // date text comes first. This follows string order of the short-date text, not
                // calendar order. A comparer failure leaves the unsorted merge order.
                Array.Sort(result, new CartDateComparer());
            }
            catch
            {
            }
            carts = result;
            return true;
        }

        /// <summary>
        /// Restores the saved size, position and maximized state, chooses grid or list view, sets
        /// the date filter, then loads baskets. Setting SelectedIndex to 0 at the end raises
        /// comboBoxCart_SelectedIndexChanged, which shows the first basket's lines.
        /// </summary>
        private async void InsertDKICartDlg_Load(object sender, EventArgs e)
        {
            int x = this.Location.X;
            int y = this.Location.Y;
            int width = this.Size.Width;
            int height = this.Size.Height;
            bool flag = options._f2334_;
            // -65535 or less means that coordinate was never saved, so the form keeps its own
            // value. For example, a saved X of 300 with a saved Y of -65535 moves only X.
            if (options._f2332_.X > -65535)
            {
                x = options._f2332_.X;
            }
            if (options._f2332_.Y > -65535)
            {
                y = options._f2332_.Y;
            }
            if (options._f2333_.Width > -65535)
            {
                width = options._f2333_.Width;
            }
            if (options._f2333_.Height > -65535)
            {
                height = options._f2333_.Height;
            }
            this.Size = new Size(width, height);
            // ForceToMainScreen adjusts the saved point, so a position stored on a screen that is
            // no longer there is brought back onto the main screen.
            this.Location = GalriVia.WindowPlacement.ForceToMainScreen(new Point(x, y));
            if (string.IsNullOrEmpty(textBoxUser.Text))
            {
                buttonLogout.Text = SharedResources.TransProg("~ButtonLogIn");
            }
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                buttonSelectAll.Visible = buttonInvertSelection.Visible = false;
            }

            if (flag)
            {
                WindowState = FormWindowState.Maximized;
            }
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                dataGridView.Visible = false;
                listView.Visible = true;
                listView.ListViewItemSorter = listViewSorter;
            }
            else
            {
                listView.Visible = false;
                dataGridView.Visible = true;
            }

            // If both saved dates are DateTime.MinValue, no range was stored. The start then
            // becomes the configured number of days before now and the end keeps the picker's own
            // value.
            if (options._f25ab_ == DateTime.MinValue && options._f25ac_ == DateTime.MinValue)
            {
                dateTimePickerStart.Value = DateTime.Now.AddDays(-Options.FTOptions.DefaultPeriodForShoppingBaskets.Value);
            }
            else
            {
                dateTimePickerStart.Value = options._f25ab_;
                dateTimePickerEnd.Value = options._f25ac_;
            }

            // These enable states come from the checkbox value before it is restored. If the next
            // line changes that value, checkBoxTimeSpan_CheckedChanged applies the enable states
            // again.
            dateTimePickerStart.Enabled = dateTimePickerEnd.Enabled = labelStartDate.Enabled = labelEndDate.Enabled = checkBoxTimeSpan.Checked;
            checkBoxTimeSpan.Checked = options._f25aa_;

            await SetupCarts();

            if (carts != null)
            {
                comboBoxCart.Items.Clear();
                foreach (var item in carts)
                {
                    comboBoxCart.Items.Add(item);
                }
                comboBoxCart.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds all 13 text columns, then adds one row per line with a checked checkbox in the
        /// last column. Each column's Tag holds the untranslated key used to look up saved width
        /// (_f2336_) and display order (_f2337_). Each row's Tag holds its index into list, so
        /// buttonOK_Click can map a row back to its line after the user sorts the grid.
        /// </summary>
        private void FillGrid(List<DkiDbStruct> list)
        {
            fillingGrid = true;
            dataGridView.Columns.Clear();
            int num = 13;
            DataGridViewColumn[] columns = new DataGridViewColumn[num];
            for (int i = 0; i < num; i++)
            {
                columns[i] = new DataGridViewTextBoxColumn();
            }

            // The key goes into Tag and the translated text into the header. Saved layout is keyed
            // by Tag, so it survives a change of language.
            void SetupColumn(DataGridViewColumn column, string key)
            {
                column.Tag = key;
                column.HeaderText = SharedResources._f343d_(key, this.lang, false);
            }

            int num2 = 0;
            SetupColumn(columns[num2++], "~DKIAmountOfItems");
            SetupColumn(columns[num2++], FTConst.DKIPartNumber);
            SetupColumn(columns[num2++], FTConst.DKICustomPartNumber);
            SetupColumn(columns[num2++], FTConst.DKISymbolName);
            SetupColumn(columns[num2++], FTConst.DKIType);
            SetupColumn(columns[num2++], FTConst._f3fd1_);
            SetupColumn(columns[num2++], FTConst.DKIUnit);
            SetupColumn(columns[num2++], FTConst.DKIxStroke);
            SetupColumn(columns[num2++], FTConst.DKIIdentCode1);
            SetupColumn(columns[num2++], FTConst.DKIIdentCode2);
            SetupColumn(columns[num2++], FTConst.DKIListPriceUnitEUR);
            SetupColumn(columns[num2++], "~DKITotalPriceEUR");
            SetupColumn(columns[num2++], "~DKIItemSelection");
            this.dataGridView.Columns.AddRange(columns);

            try
            {
                for (int i = 0; i < this.dataGridView.Columns.Count; i++)
                {
                    this.dataGridView.Columns[i].DefaultCellStyle.BackColor = SystemColors.ControlLight;
                    this.dataGridView.Columns[i].ReadOnly = true;
                    if (this.options._f2336_.ContainsKey((string)this.dataGridView.Columns[i].Tag))
                    {
                        this.dataGridView.Columns[i].Width = this.options._f2336_[(string)this.dataGridView.Columns[i].Tag];
                    }
                    if (this.options._f2337_.ContainsKey((string)this.dataGridView.Columns[i].Tag))
                    {
                        var displayIndex = this.options._f2337_[(string)this.dataGridView.Columns[i].Tag];
                        // A saved display index outside the current column count is ignored. Any
                        // other failure while applying the layout leaves the defaults in place.
                        if (displayIndex < this.dataGridView.Columns.Count)
                        {
                            this.dataGridView.Columns[i].DisplayIndex = displayIndex;
                        }
                    }
                }
            }
            catch
            {
            }

            // Every column was made read-only above. Only the checkbox column is made editable
            // again, so users can tick lines but not edit the data.
            dataGridView.Columns[selectionColumn].ReadOnly = false;
            dataGridView.Columns[selectionColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewRow[] rowobjs = new DataGridViewRow[list.Count];
            int j = 0;
            HashSet<int> display = new HashSet<int>();
            foreach (DkiDbStruct current in list)
            {
                DataGridViewRow dataGridViewRow = new DataGridViewRow();
                dataGridViewRow.Tag = j;
                DataGridViewCell[] array2 = new DataGridViewCell[num];
                int z = 0;
                array2[z] = AddCell(display, z++, current.count.ToString());
                array2[z] = AddCell(display, z++, current.partno);
                string val = "";
                // Custom part numbers are joined with "/". Two entries "A" and "B" give "A/B", and
                // a null list gives an empty cell.
                if (current._f1733_ != null)
                {
                    foreach (var donot in current._f1733_)
                    {
                        if (val.Length > 0)
                        {
                            val += "/";
                        }
                        val += donot._f49a0_;
                    }
                }
                array2[z] = AddCell(display, z++, val);
                array2[z] = AddCell(display, z++, current.sym);
                array2[z] = AddCell(display, z++, current.type);
                array2[z] = AddCell(display, z++, current._f1f2a_);
                array2[z] = AddCell(display, z++, current._f1f2d_);
                array2[z] = AddCell(display, z++, current._f1918_);
                array2[z] = AddCell(display, z++, current.ident1);
                array2[z] = AddCell(display, z++, current.ident2);
                // NumberText.Price receives the translated "~DKIOnRequest" text along with the
                // value. Both price columns are hidden below unless option _f22fe_ is set.
                array2[z] = AddCell(display, z++, NumberText.Price(current.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)));
                array2[z] = AddCell(display, z++, NumberText.Price(current._f49c9_, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)));
                array2[z] = new DataGridViewCheckBoxCell();
                ((DataGridViewCheckBoxCell)array2[z++]).Value = true;
                // This runs once per row. With an empty list it never runs, and the price columns
                // stay visible.
                if (!this.options._f22fe_)
                {
                    this.dataGridView.Columns[this.priceColumn].Visible = (this.dataGridView.Columns[this.totalPriceColumn].Visible = false);
                }
                dataGridViewRow.Cells.AddRange(array2);
                rowobjs[j++] = dataGridViewRow;
            }
            this.dataGridView.Rows.AddRange(rowobjs);
            // In V7 mode the grid is hidden anyway. Hiding the checkbox column matches
            // buttonOK_Click, which then takes every line.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                this.dataGridView.Columns[this.selectionColumn].Visible = false;
            }
            this.fillingGrid = false;
        }
        private void AutoSizeListViewColumns(ListView listViewToSize)
        {
            // Widths from header sizing are kept as a floor for every column except DKIUnit, which
            // instead gets at least 50 pixels. A column whose header needs 80 and content 60 ends
            // at 80. The DKIUnit column with content needing 30 ends at 50.
            listViewToSize.BeginUpdate();
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            listViewToSize.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            foreach (ColumnHeader current in listViewToSize.Columns)
            {
                if ((string)current.Tag != FTConst.DKIUnit)
                {
                    dictionary.Add(current.Index, current.Width);
                }
            }
            listViewToSize.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            foreach (ColumnHeader columnHeader in listViewToSize.Columns)
            {
                int num;
                if (dictionary.TryGetValue(columnHeader.Index, out num))
                {
                    columnHeader.Width = Math.Max(num, columnHeader.Width);
                }
                else
                {
                    columnHeader.Width = Math.Max(50, columnHeader.Width);
                }
            }
            listViewToSize.EndUpdate();
        }

        /// <summary>
        /// Builds the list view in V7 mode. It has no checkbox, so OK takes every line. Saved
        /// display indexes are applied per item inside the loop, and saved widths are not applied
        /// here. AutoSizeListViewColumns sets widths at the end.
        /// </summary>
        private void FillListView(List<DkiDbStruct> list)
        {
            fillingGrid = true;
            // The list view's column order differs from the grid: the DKIUnit column comes second
            // here. Price columns are added only with _f22fe_, and the cells below follow the same
            // condition so each item has one cell per column.
            listView.Columns.Clear();
            listView.Items.Clear();
            AddLVColumn("~DKIAmountOfItems");
            AddLVColumn(FTConst.DKIUnit);
            AddLVColumn(FTConst.DKIPartNumber);
            AddLVColumn(FTConst.DKICustomPartNumber);
            AddLVColumn(FTConst.DKIType);
            AddLVColumn(FTConst._f3fd1_);
            AddLVColumn(FTConst.DKIxStroke);
            AddLVColumn(FTConst.DKIIdentCode1);
            AddLVColumn(FTConst.DKIIdentCode2);
            if (options._f22fe_)
            {
                AddLVColumn(FTConst.DKIListPriceUnitEUR);
                AddLVColumn("~DKITotalPriceEUR");
            }

            foreach (DkiDbStruct current in list)
            {
                var cells = new List<String>();
                cells.Add(current.count.ToString());
                cells.Add(current._f1f2d_);
                cells.Add(current.partno);
                string val = "";
                if (current._f1733_ != null)
                {
                    foreach (var donot in current._f1733_)
                    {
                        if (val.Length > 0)
                        {
                            val += "/";
                        }
                        val += donot._f49a0_;
                    }
                }
                cells.Add(val);
                cells.Add(current.type);
                cells.Add(current._f1f2a_);
                cells.Add(current._f1918_);
                cells.Add(current.ident1);
                cells.Add(current.ident2);
                if (options._f22fe_)
                {
                    cells.Add(NumberText.Price(current.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)));
                    cells.Add(NumberText.Price(current._f49c9_, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)));
                }

                try
                {
                    for (int i = 0; i < listView.Columns.Count; i++)
                    {
                        if (options._f2337_.ContainsKey((string)listView.Columns[i].Tag))
                        {
                            var displayIndex = options._f2337_[(string)listView.Columns[i].Tag];
                            if (displayIndex < listView.Columns.Count)
                            {
                                listView.Columns[i].DisplayIndex = displayIndex;
                            }
                        }
                    }
                }
                catch
                {
                }
                listView.Items.Add(new ListViewItem(cells.ToArray()));
            }

            AutoSizeListViewColumns(listView);
            fillingGrid = false;
        }

        /// <summary>
        /// The translated text becomes the header, and the raw key is stored in Tag so
        /// buttonOK_Click and listView_ColumnReordered can save layout under a stable key.
        /// </summary>
        private void AddLVColumn(string text)
        {
            listView.Columns.Add(SharedResources._f343d_(text, lang, false));
            listView.Columns[listView.Columns.Count - 1].Tag = text;
        }

        /// <summary>
        /// Creates a text cell holding val and records the column index in display when val is
        /// non-empty. Null and "" both leave display unchanged.
        /// </summary>
        private static DataGridViewTextBoxCell AddCell(HashSet<int> display, int index, string val)
        {
            DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
            if (!string.IsNullOrEmpty(val))
            {
                display.Add(index);
            }
            dataGridViewTextBoxCell.Value = val;
            return dataGridViewTextBoxCell;
        }

        /// <summary>
        /// If a load is already running, it only sets reloadPending and returns, and the running
        /// call loops again after it finishes. Each pass clears the grid, fetches the selected
        /// basket's lines if it has none yet, shows its date, creator and comment, and fills the
        /// grid or list view. Any other exception is swallowed, so the view may stay empty.
        /// </summary>
        private async void comboBoxCart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingCart)
            {
                this.reloadPending = true;
                return;
            }
            while (true)
            {
                this.reloadPending = false;
                loadingCart = true;
                this.dataGridView.SuspendLayout();
                this.dataGridView.Rows.Clear();
                if (this.comboBoxCart.SelectedIndex >= 0)
                {
                    // The wait form gets this token source, so cancelling the wait box cancels the
                    // position query below.
                    CancellationTokenSource cancellation_src = new CancellationTokenSource();

                    PleaseWaitForm wait_box = new PleaseWaitForm(SharedResources.TransProg("~TitlePleaseWait"), true, cancellation_src);
                    try
                    {
                        wait_box.Show(this);
                        wait_box.Location = new Point(Location.X + this.Width / 2 - wait_box.Width / 2,
                            Location.Y + this.Height / 2 - wait_box.Height / 2);
                        CartInfo cart = (CartInfo)comboBoxCart.SelectedItem;
                        // An empty list marks a basket whose lines were not fetched yet. The
                        // fetched lines are added to the shared list, so selecting it again skips
                        // the network. A basket whose fetch returns no positions is queried again
                        // on every selection.
                        if (cart.lines.Count == 0)
                        {
                            var getReaderResult = await ProductDataReaderFactory.GetFoXShoppingCartReader(false, CancellationToken.None);
                            if (!getReaderResult.IsSuccess)
                            {
                                ShowError("Failed to get reader", getReaderResult.ErrorMessage, getReaderResult.ErrorResponseHtml, wait_box);
                                // break leaves the while loop entirely. The finally block still
                                // closes the wait box and clears loadingCart.
                                break;
                            }

                            var getPositionResult = await getReaderResult.Data.QueryPositionData(this, cart.id, resetLogin, cancellation_src.Token);
                            if (!getPositionResult.IsSuccess)
                            {
                                ShowError("Failed to get positions", getPositionResult.ErrorMessage, getPositionResult.ErrorResponseHtml, wait_box);
                                break;
                            }

                            foreach (var prodData in getPositionResult.Data.Products)
                            {
                                var newline = ToDki(prodData);
                                // Same ident1/type alignment as AddCarts, so lines loaded later
                                // follow option _f257b_ in the same way.
                                if (options._f257b_)
                                {
                                    if (string.IsNullOrEmpty(newline.ident1) && !string.IsNullOrEmpty(newline.type))
                                    {
                                        newline.ident1 = newline.type;
                                    }
                                    else if (!string.IsNullOrEmpty(newline.ident1))
                                    {
                                        newline.type = newline.ident1;
                                    }
                                }
                                cart.lines.Add(newline);
                            }
                        }

                        // An 8-character date is read as year, month and day from positions 0-3,
                        // 4-5 and 6-7 and shown in the short date format. If parsing fails, or the
                        // text has any other length, it is shown as stored.
                        if (cart.date.Length == 8)
                        {
                            try
                            {
                                int year = int.Parse(cart.date.Substring(0, 4));
                                int month = int.Parse(cart.date.Substring(4, 2));
                                int day = int.Parse(cart.date.Substring(6, 2));
                                DateTime retar = new DateTime(year, month, day);
                                textBoxDate.Text = retar.ToShortDateString();
                            }
                            catch
                            {
                                textBoxDate.Text = cart.date;
                            }
                        }
                        else
                        {
                            textBoxDate.Text = cart.date;
                        }
                        textBoxCartCreator.Text = cart.creator;
                        textBoxComment.Text = cart.comment;

                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                        {
                            FillListView(cart.lines);
                        }
                        else
                        {
                            FillGrid(cart.lines);
                        }
                    }
                    catch { }
                    finally
                    {
                        wait_box.Close();
                        loadingCart = false;
                    }
                }

                loadingCart = false;
                this.dataGridView.ResumeLayout();
                this.BringToFront();
                // Without a pending change the loop ends. Otherwise it waits 500 ms and loads the
                // now-selected basket.
                if (!this.reloadPending)
                {
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Writes the HTML response, if any, to the reused temporary file, closes the wait box so
        /// it does not sit above the modal error, and shows the error dialog with title, message
        /// and the file path, or null when there is no HTML. All failures are swallowed, so an
        /// error report never throws back into the caller.
        /// </summary>
        private void ShowError(string title, string message, string html_message, PleaseWaitForm wait_box = null)
        {
            try
            {
                if (html_message != null)
                {
                    if (this.errorHtmlFile == null)
                    {
                        // GetTempFileName returns a path and the file is deleted before the
                        // extension is changed to .html. The .html path is then used for every
                        // error until the form closes.
                        this.errorHtmlFile = SharedResources.GetTempFileName();
                        File.Delete(this.errorHtmlFile);
                        this.errorHtmlFile = Path.ChangeExtension(this.errorHtmlFile, "html");
                    }

                    try
                    {
                        if (File.Exists(this.errorHtmlFile))
                            File.Delete(this.errorHtmlFile);
                    }
                    catch { }

                    File.WriteAllText(this.errorHtmlFile, html_message);
                }

                if (wait_box != null)
                {
                    wait_box.Close();
                }

                _c28_ errorDialog = new _c28_(title, message, html_message == null ? null : this.errorHtmlFile);
                errorDialog.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Runs before the dialog closes with OK. It saves list-view column widths and order in V7
        /// mode, because that view has no width-change handler. It then builds SelectedLines and
        /// stores the window geometry and date filter in options for the next Load.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    if (listView.Columns.Count > 1)
                    {
                        this.options._f2336_.Clear();
                        this.options._f2337_.Clear();

                        for (int i = 0; i < this.listView.Columns.Count; i++)
                        {
                            options._f2336_.Add((string)this.listView.Columns[i].Tag, this.listView.Columns[i].Width);
                            options._f2337_.Add((string)this.listView.Columns[i].Tag, this.listView.Columns[i].DisplayIndex);
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                if (comboBoxCart.SelectedIndex >= 0)
                {
                    CartInfo item = (CartInfo)comboBoxCart.SelectedItem;
                    SelectedLines = new ArrayList(item.lines.Count);

                    for (int i = 0; i < item.lines.Count; i++)
                    {
                        // In V7 mode every line is taken. Otherwise row i is read in its current
                        // display order, its Tag gives the original index into lines, and that
                        // line is added only if its checkbox is ticked.
                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                        {
                            SelectedLines.Add(item.lines[i]);
                        }
                        else
                        {
                            DataGridViewRow row = dataGridView.Rows[i];

                            var index = row.Tag is int ? (int)row.Tag : i;

                            if ((bool)((DataGridViewCheckBoxCell)row.Cells[selectionColumn]).Value)
                            {
                                SelectedLines.Add(item.lines[index]);
                            }
                        }
                    }
                }

                if (options != null)
                {
                    options._f2334_ = WindowState == FormWindowState.Maximized;
                    options._f2335_ = WindowState == FormWindowState.Minimized;
                    options._f2332_ = Location;
                    options._f2333_ = Size;
                    options._f25aa_ = checkBoxTimeSpan.Checked;
                    options._f25ab_ = dateTimePickerStart.Value;
                    options._f25ac_ = dateTimePickerEnd.Value;
                }
            }
            catch
            {
                SelectedLines = null;
            }
        }

        /// <summary>
        /// Gives custom order for some grid columns. When parsing throws, Handled stays false and
        /// the grid falls back to its default comparison for that pair.
        /// </summary>
        private void dataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index == this.amountColumn || e.Column.Index == this.partNoColumn)
            {
                try
                {
                    // Amount and part number compare as integers, so "10" sorts after "9". A part
                    // number that is not an integer throws and falls back to the default order.
                    e.SortResult = int.Parse((string)e.CellValue1) - int.Parse((string)e.CellValue2);
                    e.Handled = true;
                }
                catch
                {
                }
            }
            else if (e.Column.Index == this.priceColumn || e.Column.Index == this.totalPriceColumn)
            {
                try
                {
                    // A price text containing any of these characters, such as the on-request
                    // text, counts as -1 and sorts before real prices. Numbers are scaled by 100
                    // and truncated: 12.50 against 12.00 gives 50, and a gap under 0.01 gives 0
                    // (equal).
                    char[] chars = "~abcdfghijklmnopqrstuvwxyzABCDFGHIJKLMNOPQRSTUVWXYZ/*".ToCharArray();
                    double v1 = -1.0;
                    double v2 = -1.0;
                    if (e.CellValue1.ToString().IndexOfAny(chars) < 0)
                    {
                        v1 = double.Parse(e.CellValue1.ToString().Replace(',', '.'), numberFormat);
                    }
                    if (e.CellValue2.ToString().IndexOfAny(chars) < 0)
                    {
                        v2 = double.Parse(e.CellValue2.ToString().Replace(',', '.'), numberFormat);
                    }
                    e.SortResult = (int)((v1 - v2) * 100.0);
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
                    string val1 = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string val2 = e.CellValue2 == null ? "" : e.CellValue2.ToString();

                    e.SortResult = string.Compare(val1, val2);
                    e.Handled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Wired to both width and display-index changes. Outside of a rebuild, it replaces both
        /// saved dictionaries with the grid's current widths and positions, keyed by column Tag.
        /// </summary>
        private void dataGridView_ColumnChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!fillingGrid)
            {
                try
                {
                    if (dataGridView.ColumnCount > 1)
                    {
                        this.options._f2336_.Clear();
                        this.options._f2337_.Clear();
                        foreach (DataGridViewColumn w in dataGridView.Columns)
                        {
                            options._f2336_.Add((string)w.Tag, w.Width);
                            options._f2337_.Add((string)w.Tag, w.DisplayIndex);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets every row's checkbox. The ColumnCount check skips grids that were never filled.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.ColumnCount > 1)
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        ((DataGridViewCheckBoxCell)row.Cells[selectionColumn]).Value = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flips every row's checkbox. A cell whose value is not a bool throws, and the catch stops
        /// the loop partway through.
        /// </summary>
        private void buttonInvertSelection_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.ColumnCount > 1)
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        DataGridViewCheckBoxCell dataGridViewCheckBoxCell = ((DataGridViewCheckBoxCell)row.Cells[selectionColumn]);
                        dataGridViewCheckBoxCell.Value = !((bool)dataGridViewCheckBoxCell.Value);
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-insert-dki-cart2");
        }

        /// <summary>
        /// Queries the sources again with the current filters and refills the combo box. If
        /// SetupCarts returned false early, carts still holds the previous baskets and they are
        /// listed again. Selecting index 0 loads that basket's lines.
        /// </summary>
        private async void buttonUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                await SetupCarts();
                comboBoxCart.Items.Clear();
                dataGridView.Rows.Clear();
                if (carts != null)
                {
                    foreach (var item in carts)
                    {
                        comboBoxCart.Items.Add(item);
                    }
                    comboBoxCart.SelectedIndex = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// The same button logs in or out depending on whether a user name is shown. With no user
        /// it just refreshes, and the online query runs. With a user it logs out through the reader
        /// and clears the user, basket details, list and grid.
        /// </summary>
        private async void buttonLogout_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxUser.Text))
            {
                buttonUpdate_Click(sender, e);
            }
            else
            {
                var reader = await ProductDataReaderFactory.GetFoXShoppingCartReader(false, CancellationToken.None);
                if (!reader.IsSuccess)
                {
                    MessageBox.Show(reader.ErrorMessage, "Failed to get reader", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                await reader.Data.Logout();

                textBoxUser.Text = "";
                textBoxCartCreator.Text = "";
                textBoxDate.Text = "";
                comboBoxCart.Items.Clear();
                dataGridView.Rows.Clear();
            }
        }

        private void checkBoxTimeSpan_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerStart.Enabled = dateTimePickerEnd.Enabled = labelStartDate.Enabled = labelEndDate.Enabled = checkBoxTimeSpan.Checked;
        }

        /// <summary>
        /// Keeps the button caption and login-problems link in step with the user name. This covers
        /// both login through SetupCarts and logout through buttonLogout_Click.
        /// </summary>
        private void textBoxUser_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxUser.Text))
            {
                buttonLogout.Text = SharedResources.TransProg("~ButtonLogIn");
                linkLabelLoginProblems.Visible = true;
            }
            else
            {
                buttonLogout.Text = SharedResources.TransProg("~ButtonLogOut");
                linkLabelLoginProblems.Visible = false;
            }
        }

        /// <summary>
        /// Clicking the current sort column flips its direction. Clicking a new column sorts it
        /// ascending. Exceptions leave the previous order.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == listViewSorter.SortColumn)
                {
                    if (listViewSorter.Order == SortOrder.Ascending)
                    {
                        listViewSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        listViewSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    listViewSorter.SortColumn = e.Column;
                    listViewSorter.Order = SortOrder.Ascending;
                }
                listView.Sort();
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Saves the list view's current widths and display indexes under each column's Tag.
        /// fillingGrid stops it during FillListView.
        /// </summary>
        private void listView_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            if (!fillingGrid)
            {
                try
                {
                    if (listView.Columns.Count > 1)
                    {
                        this.options._f2336_.Clear();
                        this.options._f2337_.Clear();
                        for (int w = 0; w < this.listView.Columns.Count; w++)
                        {
                            this.options._f2336_.Add((string)this.listView.Columns[w].Tag,
                                this.listView.Columns[w].Width);
                            this.options._f2337_.Add((string)this.listView.Columns[w].Tag,
                                this.listView.Columns[w].DisplayIndex);
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Sets resetLogin, which SetupCarts and comboBoxCart_SelectedIndexChanged pass to the
        /// reader queries, and then runs the log-in/log-out path. The flag stays set for the rest
        /// of the dialog's lifetime.
        /// </summary>
        private void linkLabelLoginProblems_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            resetLogin = true;
            buttonLogout_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Deletes the temporary error HTML file, if ShowError made one, and forgets its path.
        /// Failures are ignored.
        /// </summary>
        private void InsertDKICartDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (this.errorHtmlFile != null)
                {
                    if (File.Exists(this.errorHtmlFile))
                    {
                        File.Delete(this.errorHtmlFile);
                    }
                }
                this.errorHtmlFile = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancelling the event stops the title-bar help button from entering its default help mode
        /// and opens the help page instead.
        /// </summary>
        private void dialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Sorts list view items by the text of one column, case-insensitive. The default Order of
        /// None makes Compare return 0 for every pair.
        /// </summary>
        public class ListViewColumnSorter : IComparer
        {
            private int sortColumn;
            private SortOrder order;
            private CaseInsensitiveComparer comparer;

            public ListViewColumnSorter()
            {
                this.sortColumn = 0;
                this.order = SortOrder.None;
                this.comparer = new CaseInsensitiveComparer();
            }

            public int Compare(object x, object y)
            {
                System.Windows.Forms.ListViewItem listViewItem = (System.Windows.Forms.ListViewItem)x;
                System.Windows.Forms.ListViewItem listViewItem2 = (System.Windows.Forms.ListViewItem)y;
                int result;
                int num;
                int num2;
                // When both texts are integers the result is the second value minus the first.
                // With 3 and 7 the result is 4, so under Ascending the item with 7 comes before
                // the item with 3. Other texts use the case-insensitive comparer.
                if (int.TryParse(listViewItem.SubItems[this.sortColumn].Text, out num)
                    && int.TryParse(listViewItem2.SubItems[this.sortColumn].Text, out num2))
                {
                    result = num2 - num;
                }
                else
                {
                    result = this.comparer.Compare(listViewItem.SubItems[this.sortColumn].Text,
                        listViewItem2.SubItems[this.sortColumn].Text);
                }
                if (this.order == SortOrder.Ascending)
                {
                    return result;
                }
                if (this.order == SortOrder.Descending)
                {
                    return -result;
                }
                return 0;
            }

            public int SortColumn
            {
                get
                {
                    return this.sortColumn;
                }
                set
                {
                    this.sortColumn = value;
                }
            }

            public SortOrder Order
            {
                get
                {
                    return this.order;
                }
                set
                {
                    this.order = value;
                }
            }
        }

        /// <summary>
        /// Reverses the arguments so that baskets with greater date text sort first. It compares
        /// raw strings, not parsed dates.
        /// </summary>
        public class CartDateComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return string.Compare(((CartInfo)y).date, ((CartInfo)x).date);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form's AcceptButton is buttonRefresh, so Enter reruns the search. ButtonOK closes
        /// with DialogResult.OK after buttonOK_Click has run, and the form's Load and FormClosed
        /// events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.comboBoxCart = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonInvertSelection = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxTimeSpan = new System.Windows.Forms.CheckBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.checkBoxShared = new System.Windows.Forms.CheckBox();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.labelStartDate = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.textBoxCreator = new System.Windows.Forms.TextBox();
            this.labelCreator = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxUser = new System.Windows.Forms.GroupBox();
            this.linkLabelLoginProblems = new System.Windows.Forms.LinkLabel();
            this.buttonLogout = new System.Windows.Forms.Button();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.textBoxCartCreator = new System.Windows.Forms.TextBox();
            this.labelCartCreator = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(12, 221);
            this.dataGridView.MinimumSize = new System.Drawing.Size(100, 50);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(760, 326);
            this.dataGridView.TabIndex = 11;
            this.dataGridView.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnChanged);
            this.dataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnChanged);
            this.dataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_SortCompare);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(616, 553);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 13;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(535, 553);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 12;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxCart
            // 
            this.comboBoxCart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCart.FormattingEnabled = true;
            this.comboBoxCart.Location = new System.Drawing.Point(109, 119);
            this.comboBoxCart.Name = "comboBoxCart";
            this.comboBoxCart.Size = new System.Drawing.Size(419, 21);
            this.comboBoxCart.TabIndex = 4;
            this.comboBoxCart.SelectedIndexChanged += new System.EventHandler(this.comboBoxCart_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "~LabelShoppingBasket";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "~LabelDate";
            // 
            // textBoxDate
            // 
            this.textBoxDate.Location = new System.Drawing.Point(120, 150);
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.ReadOnly = true;
            this.textBoxDate.Size = new System.Drawing.Size(148, 20);
            this.textBoxDate.TabIndex = 6;
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectAll.Location = new System.Drawing.Point(546, 148);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(110, 23);
            this.buttonSelectAll.TabIndex = 9;
            this.buttonSelectAll.Text = "~ButtonSelectAll";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonInvertSelection
            // 
            this.buttonInvertSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInvertSelection.Location = new System.Drawing.Point(662, 148);
            this.buttonInvertSelection.Name = "buttonInvertSelection";
            this.buttonInvertSelection.Size = new System.Drawing.Size(110, 23);
            this.buttonInvertSelection.TabIndex = 10;
            this.buttonInvertSelection.Text = "~ButtonInvertSelection";
            this.buttonInvertSelection.UseVisualStyleBackColor = true;
            this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(697, 553);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxTimeSpan);
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Controls.Add(this.checkBoxShared);
            this.groupBox1.Controls.Add(this.labelEndDate);
            this.groupBox1.Controls.Add(this.labelStartDate);
            this.groupBox1.Controls.Add(this.dateTimePickerEnd);
            this.groupBox1.Controls.Add(this.dateTimePickerStart);
            this.groupBox1.Controls.Add(this.textBoxCreator);
            this.groupBox1.Controls.Add(this.labelCreator);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(563, 89);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~SearchParameters";
            // 
            // checkBoxTimeSpan
            // 
            this.checkBoxTimeSpan.AutoSize = true;
            this.checkBoxTimeSpan.Location = new System.Drawing.Point(340, 15);
            this.checkBoxTimeSpan.Name = "checkBoxTimeSpan";
            this.checkBoxTimeSpan.Size = new System.Drawing.Size(153, 17);
            this.checkBoxTimeSpan.TabIndex = 5;
            this.checkBoxTimeSpan.Text = "~OptionConsiderTimeSpan";
            this.checkBoxTimeSpan.UseVisualStyleBackColor = true;
            this.checkBoxTimeSpan.CheckedChanged += new System.EventHandler(this.checkBoxTimeSpan_CheckedChanged);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(448, 37);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(109, 46);
            this.buttonRefresh.TabIndex = 10;
            this.buttonRefresh.Text = "~ButtonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // checkBoxShared
            // 
            this.checkBoxShared.AutoSize = true;
            this.checkBoxShared.Location = new System.Drawing.Point(6, 66);
            this.checkBoxShared.Name = "checkBoxShared";
            this.checkBoxShared.Size = new System.Drawing.Size(158, 17);
            this.checkBoxShared.TabIndex = 4;
            this.checkBoxShared.Text = "~LabelShowSharedBaskets";
            this.checkBoxShared.UseVisualStyleBackColor = true;
            this.checkBoxShared.Visible = false;
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new System.Drawing.Point(239, 66);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new System.Drawing.Size(56, 13);
            this.labelEndDate.TabIndex = 8;
            this.labelEndDate.Text = "~EndDate";
            // 
            // labelStartDate
            // 
            this.labelStartDate.AutoSize = true;
            this.labelStartDate.Location = new System.Drawing.Point(239, 40);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new System.Drawing.Size(59, 13);
            this.labelStartDate.TabIndex = 6;
            this.labelStartDate.Text = "~StartDate";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(340, 63);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(102, 20);
            this.dateTimePickerEnd.TabIndex = 9;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(340, 37);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(102, 20);
            this.dateTimePickerStart.TabIndex = 7;
            // 
            // textBoxCreator
            // 
            this.textBoxCreator.Location = new System.Drawing.Point(122, 39);
            this.textBoxCreator.Name = "textBoxCreator";
            this.textBoxCreator.Size = new System.Drawing.Size(111, 20);
            this.textBoxCreator.TabIndex = 3;
            this.textBoxCreator.Visible = false;
            // 
            // labelCreator
            // 
            this.labelCreator.AutoSize = true;
            this.labelCreator.Location = new System.Drawing.Point(6, 42);
            this.labelCreator.Name = "labelCreator";
            this.labelCreator.Size = new System.Drawing.Size(102, 13);
            this.labelCreator.TabIndex = 2;
            this.labelCreator.Text = "~LabelCreatorName";
            this.labelCreator.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(122, 13);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(111, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(146, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "~LabelShoppingBasketName";
            // 
            // groupBoxUser
            // 
            this.groupBoxUser.Controls.Add(this.linkLabelLoginProblems);
            this.groupBoxUser.Controls.Add(this.buttonLogout);
            this.groupBoxUser.Controls.Add(this.textBoxUser);
            this.groupBoxUser.Location = new System.Drawing.Point(581, 12);
            this.groupBoxUser.Name = "groupBoxUser";
            this.groupBoxUser.Size = new System.Drawing.Size(191, 128);
            this.groupBoxUser.TabIndex = 2;
            this.groupBoxUser.TabStop = false;
            this.groupBoxUser.Text = "~UserCurrentlyLoggedOn";
            // 
            // linkLabelLoginProblems
            // 
            this.linkLabelLoginProblems.Location = new System.Drawing.Point(6, 75);
            this.linkLabelLoginProblems.Name = "linkLabelLoginProblems";
            this.linkLabelLoginProblems.Size = new System.Drawing.Size(179, 48);
            this.linkLabelLoginProblems.TabIndex = 3;
            this.linkLabelLoginProblems.TabStop = true;
            this.linkLabelLoginProblems.Text = "~LabelClickInCaseOfLoginProblems";
            this.linkLabelLoginProblems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelLoginProblems.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLoginProblems_LinkClicked);
            // 
            // buttonLogout
            // 
            this.buttonLogout.Location = new System.Drawing.Point(110, 45);
            this.buttonLogout.Name = "buttonLogout";
            this.buttonLogout.Size = new System.Drawing.Size(75, 23);
            this.buttonLogout.TabIndex = 1;
            this.buttonLogout.Text = "~ButtonLogOut";
            this.buttonLogout.UseVisualStyleBackColor = true;
            this.buttonLogout.Click += new System.EventHandler(this.buttonLogout_Click);
            // 
            // textBoxUser
            // 
            this.textBoxUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUser.Location = new System.Drawing.Point(6, 19);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.ReadOnly = true;
            this.textBoxUser.Size = new System.Drawing.Size(179, 20);
            this.textBoxUser.TabIndex = 0;
            this.textBoxUser.TextChanged += new System.EventHandler(this.textBoxUser_TextChanged);
            // 
            // textBoxCartCreator
            // 
            this.textBoxCartCreator.Location = new System.Drawing.Point(120, 179);
            this.textBoxCartCreator.Name = "textBoxCartCreator";
            this.textBoxCartCreator.ReadOnly = true;
            this.textBoxCartCreator.Size = new System.Drawing.Size(148, 20);
            this.textBoxCartCreator.TabIndex = 8;
            // 
            // labelCartCreator
            // 
            this.labelCartCreator.AutoSize = true;
            this.labelCartCreator.Location = new System.Drawing.Point(9, 182);
            this.labelCartCreator.Name = "labelCartCreator";
            this.labelCartCreator.Size = new System.Drawing.Size(102, 13);
            this.labelCartCreator.TabIndex = 7;
            this.labelCartCreator.Text = "~LabelCreatorName";
            // 
            // listView
            // 
            this.listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView.AllowColumnReorder = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(12, 221);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(760, 326);
            this.listView.TabIndex = 14;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Visible = false;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.listView_ColumnReordered);
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(274, 150);
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.ReadOnly = true;
            this.textBoxComment.Size = new System.Drawing.Size(254, 49);
            this.textBoxComment.TabIndex = 15;
            // 
            // InsertDKICartDlg
            // 
            this.AcceptButton = this.buttonRefresh;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(784, 588);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.textBoxCartCreator);
            this.Controls.Add(this.labelCartCreator);
            this.Controls.Add(this.groupBoxUser);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonInvertSelection);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.textBoxDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxCart);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = "InsertDKICartDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleInsertShoppingBasket";
            this.FormClosed += this.InsertDKICartDlg_FormClosed;
            this.Load += new System.EventHandler(this.InsertDKICartDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxUser.ResumeLayout(false);
            this.groupBoxUser.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      // the name the main window reads the chosen cart lines by
    }
}
