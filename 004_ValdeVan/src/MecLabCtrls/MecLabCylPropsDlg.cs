/*
 * Dialog for a circuit component's properties, found by the id passed to the constructor; the
 * shown code reads the component but never writes to it. The name box enables or disables the
 * display checkbox. OK runs the Apply handler, returns focus to the parent form and then closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CompCtrls;
using GalriVia;
namespace MecLabCtrls
{
public partial class MecLabCylPropsDlg : Form
{
	public MecLabCylPropsDlg(FTCircuit ref_circ, FTKB.ClassID cls, FTKB kb, long id, string cap, Form parent_wnd)
	{
		this.InitializeComponent();
		SharedResources.TranslateControls(this);
		SharedResources.ReplaceHelpButton(this, this.buttonHelpX, new System.ComponentModel.CancelEventHandler(this.buttonHelp_ClickY));
		this.parentForm = parent_wnd;
		this.circ = ref_circ;
		this.field_value = cap;
		this.componentId = id;
		this.m_class_id = cls;
		this.kb = kb;
	}
	private void textBoxComponentName_TextChanged(object sender, EventArgs e)
	{
		// The component is looked up again on each edit, so if it has been removed from the
		// circuit the dialog closes instead of failing.
		FTComponent ftcomponent = this.circ.FindComponent(this.componentId);
		if (ftcomponent == null)
		{
			base.Close();
			return;
		}
		try
		{
			if (this.textBoxComponentName.Text.Length > 0)
			{
				this.checkBoxDisplay.Enabled = true;
				// Display is ticked automatically only when the component has no usable
				// designation yet: null, empty or starting with "?". An existing designation
				// leaves the user's choice alone.
				if (ftcomponent.designation == null || ftcomponent.designation.Length < 1 || ftcomponent.designation.StartsWith("?"))
				{
					this.checkBoxDisplay.Checked = true;
				}
			}
			else
			{
				this.checkBoxDisplay.Checked = false;
				this.checkBoxDisplay.Enabled = false;
			}
		}
		catch
		{
		}
	}
	private void buttonHelp_Click(object sender, EventArgs e)
	{
		SharedResources.OpenHelp(this, "dialog-cyl-props");
	}
	/// <summary>
	/// Adapter with the CancelEventHandler signature that ReplaceHelpButton expects; it marks the
	/// event cancelled and opens the same help topic as a plain click.
	/// </summary>
	private void buttonHelp_ClickY(object sender, CancelEventArgs e)
	{
		e.Cancel = true;
		this.buttonHelp_Click(sender, new EventArgs());
	}
	/// <summary>
	/// Returns the circuit's position sensor labels with duplicates dropped, in first-seen order;
	/// an exception returns whatever was collected so far, possibly an empty array.
	/// </summary>
	private string[] GetPositionSensorLabels()
	{
		List<string> list = new List<string>();
		try
		{
			foreach (string text in this.circ.GetPositionSensorLabels())
			{
				if (!list.Contains(text))
				{
					list.Add(text);
				}
			}
		}
		catch
		{
		}
		return list.ToArray();
	}
	private void MecLabCylPropsDlg_Load(object sender, EventArgs e)
	{
	}
	private void ButtonApply_Click(object sender, EventArgs e)
	{
	}
	private void ButtonOK_Click(object sender, EventArgs e)
	{
		// Apply runs before Close, so OK commits exactly what Apply would.
		this.ButtonApply_Click(sender, e);
		this.parentForm.Activate();
		base.Close();
	}
	private Form parentForm;
	private FTCircuit circ;
	private long componentId;
	private FTKB.ClassID m_class_id;
	private FTKB kb;
	private string field_value;
	public Button buttonHelpX;
	public Button ButtonApply;
	public Button ButtonCancel;
	public Button ButtonOK;
	private PosSensorCtrl posSensorCtrl;
}
}
