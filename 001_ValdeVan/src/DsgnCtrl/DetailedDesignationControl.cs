/*
 * Edits a component's detailed designation and previews the resulting full tag. The designation
 * covers the designating system, the prefix and postfix, and the installation, location and
 * circuit parts, each with an inherit toggle. Setup clones the incoming designation, fills the
 * combo box and fields with _preventchanging_ raised, then refreshes. Nearly every handler ends by
 * calling OnModuleSettingsChanged, which sets enable states and pulls inherited parts from the
 * circuit or a container component, and UpdateFullComponentIDPreview, which computes the tag into
 * full_tag, the result boxes and the UpdatePreviewDel callback. Members that read circ or
 * detailed_designation_original need Setup to have run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using TelriBex;
using sdtclass = TelriBex.LongKeyboard;

namespace DsgnCtrl
{
	public partial class DetailedDesignationControl :UserControl
	{
		private FTProject prj=null;
		private FTCircuit circ = null;
		/// <summary>
		/// Clone of the designation passed to Setup. The selection handler writes the designating
		/// system and inherited parts into it, and may replace it with a parsed designation.
		/// </summary>
		private FTComponent.DetailedDesignation detailed_designation_original = null;
		/// <summary>
		/// When greater than 0, OnModuleSettingsChanged looks this id up after _f14d8_, so its
		/// component's tags win over the ones found through _f14d8_.
		/// </summary>
		private long container_module_id_original = 0;
		/// <summary>
		/// Last tag computed by UpdateFullComponentIDPreview. While it is null, neither the
		/// callback nor textBoxCID is updated.
		/// </summary>
		public string full_tag = null;

		private TextBox textBoxFullId=null;
		/// <summary>
		/// Text box owned by the caller that holds the component's own designation text. Setup
		/// hooks its TextChanged so that edits there refresh the preview.
		/// </summary>
		public TextBox textBoxPostInstallation=null;

		/// <summary>
		/// Set through tagset. When non-null, the three inherit checkboxes are forced checked and
		/// disabled, and OnModuleSettingsChanged keeps them disabled.
		/// </summary>
		private string tag_when_readonly=null;

		/// <summary>
		/// True only when the caller asks for it and the circuit's designation format IsUniform.
		/// The combo box then holds two entries (free, user defined) instead of four (free,
		/// fluidics, electric, user defined).
		/// </summary>
		private bool _hide_fluidics_and_electrics_if_common=false;
		/// <summary>
		/// System last passed to the DesignatingSystem setter or loaded in Setup. In the two-item
		/// layout the getter returns it for index 1 until the user changes the selection.
		/// </summary>
		private FTComponent.DesignatingSystem designat_sys = FTComponent.DesignatingSystem.None;
		/// <summary>
		/// Set by the first selection change that gets past the _preventchanging_ guard. From then
		/// on the getter reports UserDefined for index 1 in the two-item layout.
		/// </summary>
		private bool changed = false;
		/// <summary>
		/// Set by set_as_toggle_only. A trailing empty combo item then stands for the indeterminate
		/// state.
		/// </summary>
		private bool is_toggle_only=false;

		private OpenDesgOptsCallBackDelegate OpenDesgOptsCallBack;
		private UpdateFullComponentIDPreviewDelegate UpdatePreviewDel;
		private DesignationSystemChangedCallbackDelegate DesignationSystemChangedDel;

		/// <summary>
		/// Raised during Setup so that its SelectedIndex assignments skip
		/// comboBoxDsgSys_SelectedIndexChanged, with its parsing and callback.
		/// </summary>
		private bool _preventchanging_=false;

		/// <summary>
		/// Optional line from Setup. Together with toggle_only it makes the preview come from the
		/// line's own designation instead of a temporary component.
		/// </summary>
		private FTLine line;

		public bool toggle_only=false;

		public bool Indeterminate
		{
			get
			{
				// True only in toggle mode with the appended empty item selected. For example, in
				// the four-item layout plus the empty item, that is index 4.
				return is_toggle_only && comboBoxDsgSys.SelectedIndex == comboBoxDsgSys.Items.Count - 1;

			}
			set
			{
				// Any exception is swallowed. With no items, the setter does nothing.
				try
				{
					if (comboBoxDsgSys.Items.Count>0)
					{
						if (value)
						{
							if (!is_toggle_only)
							{
								// Appends the empty item on first use, so the last index becomes
								// the indeterminate entry.
								set_as_toggle_only();
							}
							comboBoxDsgSys.SelectedIndex = comboBoxDsgSys.Items.Count - 1;
						}
						else
						{
							// Clearing the state selects Free (index 0), not the earlier
							// selection.
							comboBoxDsgSys.SelectedIndex = 0;
						}
					}
				}
				catch { }
			}
		}

		public string tagset
		{
			set
			{
				tag_when_readonly = value;

				// Read-only mode: the given text is translated and shown on all three inherit
				// checkboxes, which are checked and locked, and the designating system can't be
				// changed.
				if (tag_when_readonly != null)
				{
					checkBoxIPid.Text = SharedResources.TransProg(tag_when_readonly);
					checkBoxIPlc.Text = SharedResources.TransProg(tag_when_readonly);
					checkBoxIIns.Text = SharedResources.TransProg(tag_when_readonly);
					checkBoxIPid.Enabled = false;
					checkBoxIPlc.Enabled = false;
					checkBoxIIns.Enabled = false;
					checkBoxIPid.Checked = true;
					checkBoxIPlc.Checked = true;
					checkBoxIIns.Checked = true;
					comboBoxDsgSys.Enabled = false;
				}
				else
				{
					// prj._f2e71_(circ) chooses between the project and the circuit inherit
					// captions. Without a project, the circuit caption is used.
					if (prj != null && prj._f2e71_(circ))
					{
						checkBoxIPid.Text = SharedResources.TransProg("~OptionInheritFromProject");
						checkBoxIPlc.Text = SharedResources.TransProg("~OptionInheritFromProject");
						checkBoxIIns.Text = SharedResources.TransProg("~OptionInheritFromProject");
					}
					else
					{
						checkBoxIPid.Text = SharedResources.TransProg("~OptionInheritFromCircuit");
						checkBoxIPlc.Text = SharedResources.TransProg("~OptionInheritFromCircuit");
						checkBoxIIns.Text = SharedResources.TransProg("~OptionInheritFromCircuit");
					}
					checkBoxIPid.Enabled = true;
					checkBoxIPlc.Enabled = true;
					checkBoxIIns.Enabled = true;
					comboBoxDsgSys.Enabled = true;
				}
			}
		}

		public long _id_of_container_
		{
			set
			{
				// Ignored before Setup has cloned a designation. Otherwise the id goes into the
				// working copy's _f14d8_, which OnModuleSettingsChanged uses to look up a
				// container component.
				if (detailed_designation_original == null) return;
				detailed_designation_original._f14d8_ = value;
				OnModuleSettingsChanged();
				UpdateFullComponentIDPreview();
			}
		}

		public long container_module_id
		{
			set
			{
				// Kept apart from the designation. It serves as the second container lookup and is
				// copied into the preview component's _f9de_.
				container_module_id_original = value;
				OnModuleSettingsChanged();
				UpdateFullComponentIDPreview();
			}
		}

		/// <summary>
		/// Selection seen at the end of the previous selection change. Setup resets it to -1, so
		/// the first switch to a non-free system counts as leaving Free.
		/// </summary>
		private int prev_selected_index=-1;
		public DetailedDesignationControl()
		{
			InitializeComponent();
		}

		public FTComponent.DesignatingSystem DesignatingSystem
		{
			get
			{
				try
				{
					// Four-item layout: 1 is fluidic, 2 electric, 3 user defined. Index 0, the
					// toggle-mode empty item, -1, or an exception all fall through to None.
					if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1) return FTComponent.DesignatingSystem.FluidicCircuits;
					if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 2) return FTComponent.DesignatingSystem.Electric;
					if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 3) return FTComponent.DesignatingSystem.UserDefined;
					// In the two-item layout, index 1 covers every non-free system. It reports the
					// stored system until the user changes the selection, then UserDefined, which
					// matches what the selection handler writes.
					if (_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
					{
						if (changed)
						{
							return FTComponent.DesignatingSystem.UserDefined;
						}
						return designat_sys;
					}
				}
				catch { }
				return FTComponent.DesignatingSystem.None;
			}
			set
			{
				try
				{
					// Stored even when the combo box is empty, so the getter's two-item branch can
					// return it later.
					designat_sys = value;
					// Assigning SelectedIndex raises SelectedIndexChanged. Outside Setup this runs
					// the selection handler, which sets changed and may parse text.
					if (comboBoxDsgSys.Items.Count>0)
					{
						if (!_hide_fluidics_and_electrics_if_common && value == FTComponent.DesignatingSystem.FluidicCircuits)
						{

							comboBoxDsgSys.SelectedIndex = 1;
						}
						else if (!_hide_fluidics_and_electrics_if_common && value == FTComponent.DesignatingSystem.Electric)
						{

							comboBoxDsgSys.SelectedIndex = 2;
						}
						else if (!_hide_fluidics_and_electrics_if_common && value == FTComponent.DesignatingSystem.UserDefined)
						{

							comboBoxDsgSys.SelectedIndex = 3;
						}
						else if (_hide_fluidics_and_electrics_if_common && value!= FTComponent.DesignatingSystem.None)
						{
							comboBoxDsgSys.SelectedIndex = 1;
						}
						else
						{

							comboBoxDsgSys.SelectedIndex = 0;
						}
					}
				}
				catch{}
			}
		}

		public void set_as_toggle_only()
		{
			comboBoxDsgSys.Items.Add("");
			is_toggle_only = true;
			// Hides both result rows, leaving the designation fields and the combo box.
			labelResult.Visible = textBoxIResult.Visible = labelFullId.Visible = textBoxCID.Visible = false;
		}

		public void Setup(FTComponent.DetailedDesignation c_dsg, string c_designation, 
			long component_id, FTCircuit circuit, FTProject project, 
			UpdateFullComponentIDPreviewDelegate updatePreview, TextBox textBoxFullId, TextBox postInstallationTextBox,
			sdtclass lkb, OpenDesgOptsCallBackDelegate OpenDesgOptsCallBack, DesignationSystemChangedCallbackDelegate DesignationSystemChanged, bool hide_fluidics_and_electrics_if_common, FTLine l=null)
		{
			// Blocks the selection handler while the combo box is refilled and selected below. The
			// guard is cleared before the final refresh.
			_preventchanging_ = true;
			line = l;
			circ = circuit;
			prj = project;
			UpdatePreviewDel = updatePreview;
			this.textBoxFullId = textBoxFullId;
			this.textBoxPostInstallation = postInstallationTextBox;
			if (textBoxPostInstallation != null)
			{
				textBoxPostInstallation.TextChanged += new System.EventHandler(textBoxPostInstallation_TextChanged);
			}
			this.OpenDesgOptsCallBack = OpenDesgOptsCallBack;
			this.DesignationSystemChangedDel = DesignationSystemChanged;

			buttonDesignationOptions.Enabled = true;

			prev_selected_index = -1;

			// circuit is dereferenced here, so Setup needs a non-null circuit.
			_hide_fluidics_and_electrics_if_common = hide_fluidics_and_electrics_if_common && circuit.GetDesignationFormat(project).IsUniform;

			detailed_designation_original = c_dsg.Clone();
			designat_sys = detailed_designation_original.designating_system;

			// The item order (Free, then Fluidics and Electric only in the long layout, then
			// UserDefined) is what every index mapping in this class relies on.
			comboBoxDsgSys.Items.Clear();
			comboBoxDsgSys.Items.Add(SharedResources.TransProg("~OptionFree"));

			if (!_hide_fluidics_and_electrics_if_common)
			{
				comboBoxDsgSys.Items.Add(SharedResources.TransProg("~OptionFluidics"));
				comboBoxDsgSys.Items.Add(SharedResources.TransProg("~OptionElectric"));
			}

			comboBoxDsgSys.Items.Add(SharedResources.TransProg("~OptionUserDefined"));

			// _f39ce_ decides whether the stored system, prefix and postfix are loaded, and
			// whether the post-installation text comes from _f39c9_ or from c_designation.
			if (detailed_designation_original._f39ce_)
			{
				if (!_hide_fluidics_and_electrics_if_common && detailed_designation_original.designating_system == FTComponent.DesignatingSystem.FluidicCircuits)
				{
					
					comboBoxDsgSys.SelectedIndex = 1;						
				}
				else if (!_hide_fluidics_and_electrics_if_common && detailed_designation_original.designating_system == FTComponent.DesignatingSystem.Electric)
				{
					
					comboBoxDsgSys.SelectedIndex = 2;						
				}
				else if (!_hide_fluidics_and_electrics_if_common && detailed_designation_original.designating_system == FTComponent.DesignatingSystem.UserDefined)
				{
					
					comboBoxDsgSys.SelectedIndex = 3;						
				}
				else if (_hide_fluidics_and_electrics_if_common && detailed_designation_original.designating_system!= FTComponent.DesignatingSystem.None)
				{
					comboBoxDsgSys.SelectedIndex = 1;
				}
				else
				{
					
					comboBoxDsgSys.SelectedIndex = 0;
				}
				// A prefix or postfix equal to "\0" is the marker for the default. The checkbox is
				// checked only when both carry it, and a text box keeps its prior contents for a
				// part that carries it.
				checkBoxDefaultPrefixPostfix.Checked = detailed_designation_original.PrefixText == "\0" && detailed_designation_original._f39ca_ == "\0";
				if (detailed_designation_original.PrefixText !=  "\0")
				{
					textBoxPrefix.Text = detailed_designation_original.PrefixText;

				}
				if (detailed_designation_original._f39ca_ != "\0")
				{
					textBoxPostfix.Text = detailed_designation_original._f39ca_;
				}
				

				
			}
			else
			{
				comboBoxDsgSys.SelectedIndex = 0;
				checkBoxDefaultPrefixPostfix.Checked = true;
			}
			// These assignments raise TextChanged, which refreshes the preview. _preventchanging_
			// does not block that.
			textBoxIInst.Text = detailed_designation_original._f1292_;
			textBoxIPid.Text = detailed_designation_original._f1294_;
			if (textBoxPostInstallation!=null)
			{
				if (detailed_designation_original._f39ce_)
				{
					textBoxPostInstallation.Text = detailed_designation_original._f39c9_;
				}
				else
				{
					textBoxPostInstallation.Text = c_designation;
				}
				
			}
			if (textBoxIPlc !=  null)
			{
				textBoxIPlc.Text = detailed_designation_original._f1293_;
			}
			  
			// Changing these raises checkBoxIPlc_CheckedChanged, which is not guarded. If a box
			// ends up unchecked, the handler reloads its text from the working copy.
			checkBoxIIns.Checked = detailed_designation_original._f39cb_;
			checkBoxIPid.Checked = detailed_designation_original._f39cd_;
			checkBoxIPlc.Checked = detailed_designation_original._f39cc_;
			checkBoxSuppressIht.Checked = detailed_designation_original._f3257_;
			if (OpenDesgOptsCallBack == null)
			{
				buttonDesignationOptions.Visible = false;
			}
			_preventchanging_ = false;
			
				
						// Runs once everything is loaded. OnModuleSettingsChanged fills the
						// inherited texts first, and the preview then reads them.
						OnModuleSettingsChanged();						

						UpdateFullComponentIDPreview();
			
		}

		private void buttonDesignationOptions_Click(object sender, EventArgs e)
		{
			// The callback receives the hosting form. The refresh runs whether or not a callback
			// exists.
			if (OpenDesgOptsCallBack != null)
			{
				OpenDesgOptsCallBack(FindForm());
			}

					OnModuleSettingsChanged();
								
					UpdateFullComponentIDPreview();
				
			
		}

		private bool OnModuleSettingsChanged()
		{
			// True for any non-free selection, and it is then used as the enabled state. With Free
			// or no selection (-1), nearly every control is disabled. The method always returns
			// true.
			bool not_changeable = comboBoxDsgSys.SelectedIndex > 0;


			string extraprefix = "";

			foreach (Control c in Controls)
			{
				// The combo box, the post-installation box and the suppress checkbox keep their
				// own state.
				if (c != comboBoxDsgSys && c != textBoxPostInstallation && c!=checkBoxSuppressIht)
				{
					if (c == checkBoxIPid && tag_when_readonly != null)
					{
						c.Enabled = false;
					}
					else if (c == checkBoxIPlc && tag_when_readonly != null)
					{
						c.Enabled = false;
					}
					else if (c == checkBoxIIns && tag_when_readonly != null)
					{
						c.Enabled = false;
					}
					else
					{
						c.Enabled = not_changeable;
					}
				}
			}

			if (not_changeable)
			{
				// The circuit supplies the defaults, which a container component found below
				// replaces.
				string inherited_platf = circ._f2eff_(prj);
				string inherited_process = circ._f2f00_(prj);
				string inherited_location = circ._f2f01_(prj);

				// The lookup tries the circuit first, then the whole project, which also returns
				// the circuit that holds the component. Tags are read relative to that circuit. If
				// nothing is found, the circuit values stay.
				if (detailed_designation_original._f14d8_ > 0)
				{
					FTCircuit container = circ;
					FTComponent container_cmp = circ.FindComponent(detailed_designation_original._f14d8_);
					if (container_cmp == null && prj != null)
					{
						container_cmp = prj.FindComponent(detailed_designation_original._f14d8_, out container);
					}
					if (container_cmp != null)
					{
						inherited_platf = container_cmp.GetPlantTag(container, prj);
						inherited_process = container_cmp.GetProcessTag(container, prj);
						inherited_location = container_cmp.GetLocationTag(container, prj);
					}					
				}
				// Checked second, so it wins. For example, with _f14d8_ = 5 and
				// container_module_id_original = 9, the tags of component 9 are used.
				if (container_module_id_original > 0)
				{
					FTCircuit container = circ;
					FTComponent container_cmp = circ.FindComponent(container_module_id_original);
					if (container_cmp == null && prj != null)
					{
						container_cmp = prj.FindComponent(container_module_id_original, out container);
					}
					if (container_cmp != null)
					{
						inherited_platf = container_cmp.GetPlantTag(container, prj);
						inherited_process = container_cmp.GetProcessTag(container, prj);
						inherited_location = container_cmp.GetLocationTag(container, prj);
					}
				}

				// The value returned by circ._f2f44_(false) decides whether circ._f2f46_() is
				// called at the end of this block.
				bool saved_iepw = circ._f2f44_(false);
				// Only parts whose inherit box is checked are overwritten. Unchecked parts keep
				// the user's text.
				if (checkBoxIIns.Checked)
				{
					textBoxIInst.Text = inherited_platf;
				}
				if (checkBoxIPid.Checked)
				{
					textBoxIPid.Text = inherited_process;
				}
				if (checkBoxIPlc.Checked)
				{
					textBoxIPlc.Text = inherited_location;
				}

				DesignationFormat frm = circ.GetDesignationFormat(prj);
				if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
				{
					extraprefix = frm.fluidic;
				}
				if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 2)
				{
					extraprefix = frm.electric;
				}
				else if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 3)
				{
					extraprefix = frm.general;
				}
				else if (_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
				{
					extraprefix = frm.general;
				}
				if (!saved_iepw)
				{
					circ._f2f46_();
				}
				
				// Runs after the loop above and overrides its blanket enable. A part box is
				// editable only when it does not inherit, and prefix and postfix only when the
				// defaults are off.
				textBoxIInst.Enabled = !checkBoxIIns.Checked;
				textBoxIPid.Enabled = !checkBoxIPid.Checked;
				textBoxIPlc.Enabled = !checkBoxIPlc.Checked;
				textBoxPrefix.Enabled = textBoxPostfix.Enabled = !checkBoxDefaultPrefixPostfix.Checked;
				try
				{
					extraprefix = extraprefix.ToUpper();
				}
				catch
				{
					extraprefix = "";
				}
			}
			// All three part rows are shown whatever the selection.
			checkBoxIPlc.Visible = true;
			labelPlc.Visible = true;
			textBoxIPlc.Visible = true;
			checkBoxIPid.Visible = true;
			labelPid.Visible = true;
			textBoxIPid.Visible = true;
			checkBoxIIns.Visible = true;
			labelInstallation.Visible = true;
			textBoxIInst.Visible = true;

			return true;
			
		}

		private void textBoxPostInstallation_TextChanged(object sender, EventArgs e)
		{

					// Shared by the prefix, postfix and three part boxes, and by the caller's
					// post-installation box.
					UpdateFullComponentIDPreview();
			
		}

		/// <summary>
		/// Three cases: a non-free selection builds a throwaway component; toggle mode with a line
		/// computes from the line; otherwise the post-installation text passes through unchanged.
		/// Any exception returns false and leaves earlier outputs in place.
		/// </summary>
		private bool UpdateFullComponentIDPreview()
		{
			try
			{
				string tag;
				if (comboBoxDsgSys.SelectedIndex > 0)
				{
					string extraprefix="";
					DesignationFormat frm = circ.GetDesignationFormat(prj);
					if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
					{
						extraprefix = frm.fluidic;
					}
					if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 2)
					{
						extraprefix = frm.electric;
					}
					else if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 3)
					{
						extraprefix = frm.general;
					}
					else if (_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
					{
						extraprefix = frm.general;
					}

					// textBoxTag mirrors the post-installation text, which must be non-null in
					// this branch.
					textBoxTag.Text = tag = textBoxPostInstallation.Text;

					string up = tag;
					string pfx = textBoxPrefix.Text;
					string pfy = textBoxPostfix.Text;
					if (checkBoxDefaultPrefixPostfix.Checked)
					{
						// Both become the "\0" marker, the same one Setup reads back as the
						// default.
						pfx = pfy = "\0";
					}
					// The temporary component mirrors the current field values. Its system comes
					// from the working copy, not from the DesignatingSystem getter.
					GalriVia.FTComponent _cmp_ = new GalriVia.FTComponent(FTObject.ObjectType.Component);
					_cmp_.detailed_designation._f39ce_ = true;

					_cmp_.detailed_designation.designating_system = detailed_designation_original.designating_system;
					_cmp_.detailed_designation._f39c9_ = up;
					_cmp_.detailed_designation.PrefixText = pfx;
					_cmp_.detailed_designation._f39ca_ = pfy;
					_cmp_._f9de_ = container_module_id_original;
					_cmp_.detailed_designation._f14d8_ = detailed_designation_original._f14d8_;
					_cmp_.detailed_designation._f1293_ = textBoxIPlc.Text;
					_cmp_.detailed_designation._f1294_ = textBoxIPid.Text;
					_cmp_.detailed_designation._f1292_ = textBoxIInst.Text;
					_cmp_.detailed_designation._f39cb_ = checkBoxIIns.Checked;
					_cmp_.detailed_designation._f39cc_ = checkBoxIPlc.Checked;
					_cmp_.detailed_designation._f39cd_ = checkBoxIPid.Checked;
					_cmp_.detailed_designation._f3257_ = checkBoxSuppressIht.Checked;


					bool needreset;
					// A one-element list, so only the temporary component is processed against
					// circ and prj.
					FTCircuit.UpdateDesignations(new FTCircuit.ComponentList<FTComponent>(new GalriVia.FTComponent[] { _cmp_ }), circ, prj, out needreset, null);

					bool pwi;
					// The first argument is false for full_tag but the suppress flag for the
					// displayed boxes. With suppress checked, the boxes can therefore show a
					// different tag than full_tag, the callback and textBoxCID.
					full_tag = _cmp_.GetFullTag(false,circ, circ, prj, out pwi);
					tag = textBoxFullId.Text = textBoxIResult.Text = _cmp_.GetFullTag(_cmp_.detailed_designation._f3257_, circ, circ, prj, out pwi);
				}
				else if (line!=null && toggle_only)
				{
					// Re-fetches the line by ID and patches its designation. It then runs
					// UpdateDesignations over all circuit components, reads the tag, and restores
					// the saved clone. full_tag is not set here, so the callback gets its previous
					// value.
					line = circ._ff5a_(line.ID);
					
					FTComponent.DetailedDesignation save = line._f34d7_.Clone();
					
					line._f34d7_._f39ce_ = true;

					line._f34d7_.designating_system = detailed_designation_original.designating_system;
					line._f34d7_._f3257_ = checkBoxSuppressIht.Checked;
					bool ep = false;
					FTCircuit.UpdateDesignations(circ.Components, circ, prj, out ep, null);
					tag = textBoxFullId.Text = textBoxIResult.Text = line.GetFullTag();

					line._f34d7_ = save;
				}
				else if (textBoxFullId!=null && textBoxIResult!=null && textBoxPostInstallation != null)
				{

					// Free text passes through verbatim. For example, "M1" becomes the full tag
					// "M1".
					textBoxFullId.Text = tag = textBoxIResult.Text = textBoxPostInstallation.Text;
					this.full_tag = tag;
				}


				// Only runs once some branch has ever set full_tag.
				if (UpdatePreviewDel != null && full_tag != null)
				{
					UpdatePreviewDel(full_tag);
				}
				if (full_tag!=null)
				{
					textBoxCID.Text = full_tag;
				}
				
				return true;
			}
			catch { }
			return false;
			
		}

		private void CheckSyncFullId(object sender, EventArgs e)
		{
			UpdateFullComponentIDPreview();
		}

		/// <summary>
		/// Shared by all four checkboxes, including suppress. Unchecking an inherit box restores
		/// the working copy's own part (null becomes ""). Checking one leaves the text for
		/// OnModuleSettingsChanged to overwrite with the inherited value.
		/// </summary>
		private void checkBoxIPlc_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == checkBoxIIns)
			{
				if (!checkBoxIIns.Checked)
				{
					textBoxIInst.Text = detailed_designation_original._f1292_ == null ? "" : detailed_designation_original._f1292_;
				}
			}
			else if (sender == checkBoxIPid)
			{
				if (!checkBoxIPid.Checked)
				{
					textBoxIPid.Text = detailed_designation_original._f1294_ == null ? "" : detailed_designation_original._f1294_;
				}
			}
			else if (sender == checkBoxIPlc)
			{
				if (!checkBoxIPlc.Checked)
				{
					textBoxIPlc.Text = detailed_designation_original._f1293_ == null ? "" : detailed_designation_original._f1293_;
				}
			}
			OnModuleSettingsChanged();
			UpdateFullComponentIDPreview();
		}

		private void comboBoxDsgSys_SelectedIndexChanged(object sender, EventArgs e)
		{

			// Skipped while Setup fills the combo box.
			if (_preventchanging_) return;
			
			
			changed = true;
			// Same index mapping as the getter. Free also copies the last full_tag into the
			// post-installation box, so free text starts from the computed tag.
			if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
			{
				detailed_designation_original.designating_system = FTComponent.DesignatingSystem.FluidicCircuits;
			}
			else if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 2)
			{
				detailed_designation_original.designating_system = FTComponent.DesignatingSystem.Electric;
			}
			else if (!_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 3)
			{
				detailed_designation_original.designating_system = FTComponent.DesignatingSystem.UserDefined;
			}
			else if (_hide_fluidics_and_electrics_if_common && comboBoxDsgSys.SelectedIndex == 1)
			{
				detailed_designation_original.designating_system = FTComponent.DesignatingSystem.UserDefined;
			}
			else
			{
				detailed_designation_original.designating_system = FTComponent.DesignatingSystem.None;
				if (textBoxPostInstallation != null)
				{
					textBoxPostInstallation.Text = full_tag;
				}
			}

			if (DesignationSystemChangedDel != null)
			{
				DesignationSystemChangedDel(detailed_designation_original.designating_system);
			}

			// Only a move from Free or no selection (prev_selected_index < 1) to a non-free system
			// lands here. It loads inherited parts into the boxes and the working copy, then
			// parses the text. Any other move re-checks all three inherit boxes. Only _f14d8_ is
			// consulted here, not container_module_id_original.
			if (prev_selected_index < 1 && comboBoxDsgSys.SelectedIndex > 0)
			{


				string inherited_platf = circ._f2eff_(prj);
				string inherited_process = circ._f2f00_(prj);
				string inherited_location = circ._f2f01_(prj);

				if (detailed_designation_original._f14d8_ > 0)
				{
					FTCircuit container = circ;
					FTComponent container_cmp = circ.FindComponent(detailed_designation_original._f14d8_);
					if (container_cmp == null && prj != null)
					{
						container_cmp = prj.FindComponent(detailed_designation_original._f14d8_, out container);
					}
					if (container_cmp != null)
					{
						inherited_platf = container_cmp.GetPlantTag(container, prj);
						inherited_process = container_cmp.GetProcessTag(container, prj);
						inherited_location = container_cmp.GetLocationTag(container, prj);
					}
				}
				if (checkBoxIIns.Checked)
				{
					textBoxIInst.Text = detailed_designation_original._f1292_ = inherited_platf;
				}
				if (checkBoxIPid.Checked)
				{
					textBoxIPid.Text = detailed_designation_original._f1294_ = inherited_process;
				}
				if (checkBoxIPlc.Checked)
				{
					textBoxIPlc.Text = detailed_designation_original._f1293_ = inherited_location;
				}


				if (line == null)
				{
					// A non-null result replaces the working copy. Each inherit box is unchecked
					// when it was checked and its text differs from the parsed part; otherwise it
					// is checked. For example, inherited location "L1", parsed "L2", box checked:
					// the box is unchecked and the text set to "L2".
					FTComponent.DetailedDesignation parsed = FTComponent.DetailedDesignation.Parse(textBoxPostInstallation.Text, prj, circ, detailed_designation_original, false);
					if (parsed != null)
					{
						detailed_designation_original = parsed;

						if (textBoxIInst.Text != parsed._f1292_ && checkBoxIIns.Checked)
						{
							checkBoxIIns.Checked = false;
						}
						else
						{
							checkBoxIIns.Checked = true;
						}
						if (textBoxIPid.Text != parsed._f1294_ && checkBoxIPid.Checked)
						{
							checkBoxIPid.Checked = false;
						}
						else
						{
							checkBoxIPid.Checked = true;
						}
						if (textBoxIPlc.Text != parsed._f1293_ && checkBoxIPlc.Checked)
						{
							checkBoxIPlc.Checked = false;
						}
						else
						{
							checkBoxIPlc.Checked = true;
						}
						textBoxIInst.Text = parsed._f1292_;
						textBoxIPid.Text = parsed._f1294_;
						if (comboBoxDsgSys.SelectedIndex > 0)
						{
							textBoxPostInstallation.Text = parsed._f39c9_;
						}
						textBoxIPlc.Text = parsed._f1293_;								

					}
				}
			}
			else
			{
				checkBoxIIns.Checked = true;
				checkBoxIPid.Checked = true;
				checkBoxIPlc.Checked = true;
			}

			// Recorded before the refresh. Here the preview runs before OnModuleSettingsChanged,
			// the reverse of the other handlers.
			prev_selected_index = comboBoxDsgSys.SelectedIndex;

			UpdateFullComponentIDPreview();
			OnModuleSettingsChanged();
		}

		private void OnPrefixPostfixSettingsChanged(object sender, EventArgs e)
		{
			// The default toggle flips the prefix and postfix boxes' enable state, and the preview
			// then uses either the marker or their text.
			OnModuleSettingsChanged();
			UpdateFullComponentIDPreview();
		}
	}
}
