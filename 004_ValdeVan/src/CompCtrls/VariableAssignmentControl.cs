/*
 * Sets up two stacked group boxes, one for variables and one for parameters, each filled by an
 * auto-scrolling panel that starts empty. Group titles are tilde-prefixed keys.
 */
using System.Windows.Forms;

namespace CompCtrls
{
  public class VariableAssignmentControl : UserControl 
  {
    public VariableAssignmentControl()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      variableGroupBox = new System.Windows.Forms.GroupBox();
      variablePanel = new System.Windows.Forms.Panel();
      parameterGroupBox = new System.Windows.Forms.GroupBox();
      parameterPanel = new System.Windows.Forms.Panel();
      variableGroupBox.SuspendLayout();
      parameterGroupBox.SuspendLayout();
      SuspendLayout();
      variableGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      variableGroupBox.Controls.Add(variablePanel);
      variableGroupBox.Location = new System.Drawing.Point(3, 3);
      variableGroupBox.Name = "variableGroupBox";
      variableGroupBox.Size = new System.Drawing.Size(414, 218);
      variableGroupBox.TabIndex = 0;
      variableGroupBox.TabStop = false;
      variableGroupBox.Text = "~TitleVariableAssignment";
      variablePanel.AutoScroll = true;
      variablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      variablePanel.Location = new System.Drawing.Point(3, 16);
      variablePanel.Name = "variablePanel";
      variablePanel.Size = new System.Drawing.Size(408, 199);
      variablePanel.TabIndex = 6;
      parameterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      parameterGroupBox.Controls.Add(parameterPanel);
      parameterGroupBox.Location = new System.Drawing.Point(3, 227);
      parameterGroupBox.Name = "parameterGroupBox";
      parameterGroupBox.Size = new System.Drawing.Size(414, 134);
      parameterGroupBox.TabIndex = 1;
      parameterGroupBox.TabStop = false;
      parameterGroupBox.Text = "~ColumnHeaderParameter";
      parameterPanel.AutoScroll = true;
      parameterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      parameterPanel.Location = new System.Drawing.Point(3, 16);
      parameterPanel.Name = "parameterPanel";
      parameterPanel.Size = new System.Drawing.Size(408, 115);
      parameterPanel.TabIndex = 7;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(parameterGroupBox);
      Controls.Add(variableGroupBox);
      Name = "VariableAssignmentControl";
      Size = new System.Drawing.Size(420, 364);
      variableGroupBox.ResumeLayout(false);
      parameterGroupBox.ResumeLayout(false);
      ResumeLayout(false);

    }

    /// <summary>
    /// Never assigned here, so Dispose only calls the base.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private GroupBox variableGroupBox;
    private GroupBox parameterGroupBox;
    private Panel variablePanel;
    private Panel parameterPanel;
  }
}
