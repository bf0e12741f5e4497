using GalriVia;
using Options = GalriVia.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;


namespace CompCtrls
{
    public partial class AdvancedAttributes : UserControl
    {
        /// <summary>
        /// Occurs before the browse variables dialog is displayed.
        /// </summary>
        [Description("Occurs right before the browse variables dialog is opened.")]
        public event EventHandler BeforeBrowseVariables;

        /// <summary>
        /// Raises the <see cref="BeforeBrowseVariables"/> event.
        /// </summary>
        protected virtual void OnBeforeBrowseVariables()
        {
            // With no subscribers nothing happens.
            BeforeBrowseVariables?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when an event occurs, that probably opens a custom dialog over the parent dialog.
        /// This callback is used to lock/unlock the parent dialog.
        /// </summary>
        [Description("Callback to lock/unlock the parent dialog.")]
        public Action<bool> LockDialog { get; set; }

        /// <summary>
        /// Gets a variable reference.
        /// </summary>
        /// <returns></returns>
        private bool _OPC_GetVariable()
        {
            // Any exception, including one raised by a browse dialog, is swallowed so the caller
            // can always unlock the parent dialog.
            try
            {
                FTComponent[] comps = null;
                if (Node != null)
                {
                    comps = Node.Cast<FTCircuit>().SelectMany(circ => circ.Components).ToArray();
                }
                else
                {
                    comps = Circuit.Components.ToArray();
                }

                List<long> componentsIds = new List<long>();

                if (comps != null)
                {
                    foreach (var c in comps)
                    {
                        // A selection id of zero or less means every component is offered; a
                        // positive id offers only that component.
                        if (ComponentIdForVariableSelection <= 0 || c.ID == ComponentIdForVariableSelection)
                        {
                            // A row with a positive selection id may offer a text component;
                            // otherwise text components are skipped.
                            if (!string.IsNullOrWhiteSpace(c.designation) && // Ensure a designation is set.
                                (ComponentIdForVariableSelection > 0 || c.type != FTObject.ObjectType.Text) && // Ensure visible components get a designation.
                                c.compDef != null &&
                                !string.IsNullOrEmpty(c.compDef.MoName) && c.compDef.Parameter != null)
                            {
                                // The inner break means each component id is added at most once,
                                // however many of its parameters can be measured.
                                foreach (var item in c.compDef.Parameter.Values)
                                {
                                    if (item.CanBeMeasured)
                                    {
                                        componentsIds.Add(c.ID);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                string name = null;
                // The current text is passed to the browser as its starting selection.
                name = _textBoxVar.Text;
                {
                    FTCircuit browseCirc = Circuit;
                    {
                        // Try to find the circuit to work on as referenced by the component designation.
                        FTCircuit compCirc;
                        // The circuit that holds the stored ComponentId wins over Circuit, so a
                        // variable chosen earlier is browsed in its own circuit.
                        if (Project != null && (Project.FindComponent(ComponentId, out compCirc) != null))
                        {
                            browseCirc = compCirc;
                        }

                        // Find the first circuit.
                        if (browseCirc == null)
                        {
                            foreach (FTCircuit c1 in Node)
                            {
                                browseCirc = c1;
                                break;
                            }
                        }
                    }

                    if (browseCirc != null)
                    {
                        // No eligible component: show a hint instead of opening the browser. The
                        // message depends on whether a single component was requested, and "|" in
                        // the translated text becomes a line break.
                        if ((componentsIds.Count < 1))
                        {
                            if (ComponentIdForVariableSelection > 0)
                            {
                                MessageBox.Show(SharedResources.TransProg("~MessageNoOPCVariablesAvailable").Replace("|", Environment.NewLine), "FluidDraw", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                MessageBox.Show(SharedResources.TransProg("~NoValidReferenceDesignationsForOPC").Replace("|", Environment.NewLine), "FluidDraw", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            BrowseObjectsCtrl.BrowseAttribs _f1 = new BrowseObjectsCtrl.BrowseAttribs(Project,
                                                                        browseCirc,
                                                                        Options.Languages.LanguageProductCatalogue.Value,
                                                                        true,
                                                                        false,
                                                                        false,
                                                                        false,
                                                                        false,
                                                                        name,
                                                                        -1,
                                                                        componentsIds.ToArray(),
                                                                        null,
                                                                        (ComponentIdForVariableSelection > 0)
                            );
                            _f1.BrowseMode = true;

                            if (_f1.ShowDialog() == DialogResult.OK)
                            {
                                if (_f1.Attrib != null)
                                {
                                    FTComponent comp = null;
                                    // Look in Circuit first, then the whole project, since the
                                    // chosen component may sit in another circuit.
                                    if (Circuit != null)
                                    {
                                        comp = Circuit.FindComponent(_f1.ComponentId);
                                    }
                                    if ((comp == null) && (Project != null))
                                    {
                                        FTCircuit outCirc;
                                        comp = Project.FindComponent(_f1.ComponentId, out outCirc);
                                    }
                                    if (comp != null)
                                    {
                                        // Stored as "designation.attribute", e.g. designation "A1"
                                        // and attribute "p" give "A1.p", the same form the
                                        // constructor writes.
                                        _textBoxVar.Text = comp.designation + "." + _f1.Attrib;
                                        // Choosing a variable turns the connection on.
                                        _checkBoxActive.Checked = true;
                                        ComponentId = _f1.ComponentId;
                                        return true;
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
            return false;
        }

        /// <summary>
        /// Browses through the OPC namespace.
        /// </summary>
        /// <returns></returns>
        private bool _OPC_BrowseNodes()
        {
            try
            {
                // The current server, URL and node are handed in as the starting point. On OK all
                // three fields are replaced together.
                BrowseOPC_UA_Server.UaServerForm _f1 = new BrowseOPC_UA_Server.UaServerForm(_textBoxServer.Text, _textBoxUrl.Text, _textBoxNode.Text);
                if (_f1.ShowDialog() == DialogResult.OK)
                {
                    _textBoxServer.Text = _f1.ServerName;
                    _textBoxUrl.Text = _f1.URL;
                    _textBoxNode.Text = _f1.NodePath;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        private void _buttonAttribs_Click(object sender, EventArgs e)
        {
            // Raised before the lock and the browse, so handlers can still change Project, Circuit
            // or the selection ids that the browse reads.
            OnBeforeBrowseVariables();

            // The parent stays locked while the modal browser is open. The unlock below is reached
            // because _OPC_GetVariable catches its own exceptions.
            if (LockDialog != null) LockDialog(true);


            _OPC_GetVariable();

            if (LockDialog != null) LockDialog(false);
        }

        private void _buttonUrl_Click(object sender, EventArgs e)
        {
            if (LockDialog != null) LockDialog(true);

            // The URL and node buttons open the same browser.
            _OPC_BrowseNodes();

            if (LockDialog != null) LockDialog(false);
        }

        private void _buttonNodes_Click(object sender, EventArgs e)
        {
            if (LockDialog != null) LockDialog(true);

            _OPC_BrowseNodes();

            if (LockDialog != null) LockDialog(false);
        }

        /// <summary>
        /// Occurs whenever the remove button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The owner supplies Remove and decides what happens to the row; the control only
            // reports itself.
            Remove(this);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="_var_name"></param>
        /// <param name="props"></param>
        public AdvancedAttributes(FTComponent comp, string _var_name, FTKB.KBClass.FTParameter.OpcBinding props)
        {
            InitializeComponent();
            if (comp != null && _var_name != null)
            {
                ComponentId = comp.ID;
                _textBoxVar.Text = comp.designation + "." + _var_name;
            }
            // ToString uses the current culture, which may write a decimal comma. It is changed to
            // a point, e.g. "0,5" becomes "0.5", the form the Factor and Offset getters read back.
            _textBoxFactor.Text = props.factor.ToString().Replace(",", ".");
            _textBoxOffset.Text = props.offset.ToString().Replace(",", ".");
            // Null strings from props are shown as empty boxes.
            _textBoxServer.Text = (props.server_name == null) ? "" : props.server_name;
            _textBoxUrl.Text = (props.server_url == null) ? "" : props.server_url;
            _textBoxNode.Text = (props.variable == null) ? "" : props.variable;
            _checkBoxActive.Checked = props.active;
        }

        public delegate void RemoveDelegate(AdvancedAttributes ctrl);

        /// <summary>
        /// Gets or sets the event called when the user wishes to remove an entity row.
        /// </summary>
        public RemoveDelegate Remove { get; set; }

        /// <summary>
        /// Gets or sets the current project.
        /// </summary>
        public FTProject Project { get; set; }

        /// <summary>
        /// Gets or sets the node this control is associated with.
        /// </summary>
        public FTTreeNode Node { get; set; }

        /// <summary>
        /// Gets or sets the circuit this control is associated with.
        /// </summary>
        public FTCircuit Circuit { get; set; }

        /// <summary>
        /// Gets or sets a component id that is used, when you want to select from a custom set of variables.
        /// </summary>
        public Int64 ComponentIdForVariableSelection { get; set; }

        /// <summary>
        /// Gets or sets the id of the component the selected variable belongs to.
        /// </summary>
        public Int64 ComponentId { get; set; }

        /// <summary>
        /// Gets the server URL.
        /// </summary>
        public string Url
        {
            get
            {
                // Raw text, not validated; it may be empty.
                return _textBoxUrl.Text;
            }
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public string ServerName
        {
            get
            {
                return _textBoxServer.Text;
            }
        }

        /// <summary>
        /// Gets the node name.
        /// </summary>
        public string NodeName
        {
            get
            {
                return _textBoxNode.Text;
            }
        }

        /// <summary>
        /// Gets the variable name.
        /// </summary>
        public string VariableName
        {
            get
            {
                return _textBoxVar.Text;
            }
        }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        public double Factor
        {
            get
            {
                // Without text the factor is 1, so the value passes through unscaled.
                double result = 1;
                if (_textBoxFactor.Text != null)
                {
                    // A comma typed by the user becomes a point, so "1,5" and "1.5" are read the
                    // same way.
                    if (!double.TryParse(_textBoxFactor.Text.ToString().Replace(",", "."),
                    System.Globalization.NumberStyles.Float,
                    GalriVia.SharedResources.MyCultureInfo,
                    out result))
                    {
                        result = 1;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the offset.
        /// </summary>
        public double Offset
        {
            get
            {
                // Without text the offset is 0, so the value is not shifted.
                double result = 0;
                if (_textBoxOffset.Text != null)
                {
                    double.TryParse(_textBoxOffset.Text.ToString().Replace(",", "."),
                    System.Globalization.NumberStyles.Float,
                    GalriVia.SharedResources.MyCultureInfo,
                    out result);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets if it is active
        /// </summary>
        public bool Active
        {
            get
            {
                return _checkBoxActive.Checked;
            }
        }

        private List<FTCircuit> circList = new List<FTCircuit>();

        private List<FTCircuit> circLista = new List<FTCircuit>();

        private void AdvancedAttributes_Load(object sender, EventArgs e)
        {
            SharedResources.TranslateControls(this);
        }
    }
}
