/*
 * Lets the user place a drawing frame's title block at one of eight positions and keeps that
 * choice in step with DrawingFrame.TitleBlockLocation. UpdateView reads HAlign and VAlign and
 * checks the matching radio button, while UpdateData writes the checked button back as an
 * HAlign/VAlign pair. Once the Load handler has wired the events, a button change runs UpdateData
 * and then UpdateView. _isUpdating stops the Checked writes made by UpdateView from feeding back
 * into UpdateData. Both directions do nothing while DrawingFrame is null, and both swallow any
 * exception.
 */
using System;
using System.Windows.Forms;
using ValdeVan.Common;
using ValdeVan.FluidTools.DrawingFrame.Base;
using GalriVia;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public class TabTitleBlockLocationControl : UserControl
    {
        /// <summary>
        /// True only while UpdateView is writing Checked values; OnControlValueChanged ignores
        /// every event raised during that time.
        /// </summary>
        private bool _isUpdating; // to prevent recursive event calls
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxLocation;
        private RadioButton radioButtonBottomRight;
        private RadioButton radioButtonMiddleRight;
        private RadioButton radioButtonTopRight;
        private RadioButton radioButtonBottomCenter;
        private RadioButton radioButtonTopCenter;
        private RadioButton radioButtonBottomLeft;
        private RadioButton radioButtonMiddleLeft;
        private RadioButton radioButtonTopLeft;

        /// <summary>
        /// Frame that UpdateView and UpdateData read and write; both return at once while it is
        /// null, so it must be set before either has any effect.
        /// </summary>
        public DrawingFrame.Base.FTDrawingFrame DrawingFrame { get; set; }

        public TabTitleBlockLocationControl()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);

            InitializeControls();
        }

        private void InitializeControls()
        {
        }

        /// <summary>
        /// All eight buttons share one handler. A click raises CheckedChanged on both the button
        /// being unchecked and the one being checked, so the handler can run twice per click.
        /// </summary>
        private void AttachEventHandlers()
        {
            radioButtonTopLeft.CheckedChanged += OnControlValueChanged;
            radioButtonTopCenter.CheckedChanged += OnControlValueChanged;
            radioButtonTopRight.CheckedChanged += OnControlValueChanged;
            radioButtonMiddleLeft.CheckedChanged += OnControlValueChanged;
            radioButtonMiddleRight.CheckedChanged += OnControlValueChanged;
            radioButtonBottomLeft.CheckedChanged += OnControlValueChanged;
            radioButtonBottomCenter.CheckedChanged += OnControlValueChanged;
            radioButtonBottomRight.CheckedChanged += OnControlValueChanged;
        }

        /// <summary>
        /// Handlers are attached here rather than in the constructor, so Checked changes made
        /// before the control loads, such as the designer default, do not call UpdateData.
        /// </summary>
        private void TabTitleBlockLocationControl_Load(object sender, EventArgs e)
        {
            AttachEventHandlers();
        }
        
        private void OnControlValueChanged(object sender, EventArgs e)
        {
            // Skips events raised by UpdateView's own Checked writes, so the view does not push
            // its in-progress state back into the frame.
            if(!_isUpdating)
            {

                // Writes the selection into the frame first, then redraws from the frame so the
                // buttons show what was actually stored.
                UpdateData();
                UpdateView();
            }
        }

        /// <summary>
        /// Updates GUI from DrawingFrame-Data
        /// </summary>
        public void UpdateView()
        {
            try
            {
                if(DrawingFrame == null)
                {
                    return;
                }
                // Set after the null check: the early return leaves the flag untouched, and every
                // other exit reaches the reset below the catch.
                _isUpdating = true;


                // Center has no middle button, so any VAlign other than Top shows BottomCenter;
                // for Left and Right, any value other than Top or Middle shows the bottom button.
                // Example: HAlign Right with VAlign Middle fails the Top test, passes the Middle
                // test and checks radioButtonMiddleRight.
                switch(DrawingFrame.TitleBlockLocation.HAlign)
                {
                    case HorizontalAlign.Left:
                        if(string.Equals(DrawingFrame.TitleBlockLocation.VAlign, VerticalAlign.Top))
                        {
                            radioButtonTopLeft.Checked = true;
                            break;
                        }
                        if(string.Equals(DrawingFrame.TitleBlockLocation.VAlign, VerticalAlign.Middle))
                        {
                            radioButtonMiddleLeft.Checked = true;
                        }
                        else
                        {
                            radioButtonBottomLeft.Checked = true;
                        }
                        break;
                    case HorizontalAlign.Center:
                        if(!string.Equals(DrawingFrame.TitleBlockLocation.VAlign, VerticalAlign.Top))
                        {
                            radioButtonBottomCenter.Checked = true;
                        }
                        else
                        {
                            radioButtonTopCenter.Checked = true;
                        }
                        break;
                    case HorizontalAlign.Right:
                        if(!string.Equals(DrawingFrame.TitleBlockLocation.VAlign, VerticalAlign.Top))
                        {
                            if(string.Equals(DrawingFrame.TitleBlockLocation.VAlign, VerticalAlign.Middle))
                            {
                                radioButtonMiddleRight.Checked = true;
                            }
                            else
                            {
                                radioButtonBottomRight.Checked = true;
                            }
                        }
                        else
                        {
                            radioButtonTopRight.Checked = true;
                        }
                        break;
                    // Any HAlign not matched above falls back to BottomRight, the same button the
                    // designer checks at start.
                    default:
                        radioButtonBottomRight.Checked = true;
                        break;
                }
            }
            catch(Exception)
            {
                // silent return, even when exception
            }
            // Also reached after a caught exception, so a failed update cannot leave later events
            // ignored.
            _isUpdating = false;
        }

        /// <summary>
        /// Updates DrawingFrame-Object from GUI.
        /// </summary>
        public void UpdateData()
        {
            try
            {
                if(DrawingFrame == null)
                {
                    return;
                }
                // Each button is tested in turn with no else. If none is checked, the frame keeps
                // its location; if several were checked, the last match here wins.
                if(radioButtonTopLeft.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Left;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Top;
                }
                if(radioButtonTopCenter.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Center;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Top;
                }
                if(radioButtonTopRight.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Right;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Top;
                }
                if(radioButtonMiddleLeft.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Left;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Middle;
                }
                if(radioButtonMiddleRight.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Right;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Middle;
                }
                if(radioButtonBottomLeft.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Left;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Bottom;
                }
                if(radioButtonBottomCenter.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Center;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Bottom;
                }
                if(radioButtonBottomRight.Checked)
                {
                    DrawingFrame.TitleBlockLocation.HAlign = HorizontalAlign.Right;
                    DrawingFrame.TitleBlockLocation.VAlign = VerticalAlign.Bottom;
                }
            }
            catch(Exception)
            {
                // silent return, even when exception
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the buttons on a 3x3 grid at x 18, 144 and 276 and y 29, 91 and 163, with the
        /// centre cell empty. BottomRight starts checked, and the texts start with ~ until the
        /// constructor calls TranslateControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this.radioButtonBottomRight = new System.Windows.Forms.RadioButton();
            this.radioButtonMiddleRight = new System.Windows.Forms.RadioButton();
            this.radioButtonTopRight = new System.Windows.Forms.RadioButton();
            this.radioButtonBottomCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonTopCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonBottomLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonMiddleLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonTopLeft = new System.Windows.Forms.RadioButton();
            this.groupBoxLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLocation
            // 
            this.groupBoxLocation.AutoSize = true;
            this.groupBoxLocation.Controls.Add(this.radioButtonBottomRight);
            this.groupBoxLocation.Controls.Add(this.radioButtonMiddleRight);
            this.groupBoxLocation.Controls.Add(this.radioButtonTopRight);
            this.groupBoxLocation.Controls.Add(this.radioButtonBottomCenter);
            this.groupBoxLocation.Controls.Add(this.radioButtonTopCenter);
            this.groupBoxLocation.Controls.Add(this.radioButtonBottomLeft);
            this.groupBoxLocation.Controls.Add(this.radioButtonMiddleLeft);
            this.groupBoxLocation.Controls.Add(this.radioButtonTopLeft);
            this.groupBoxLocation.Location = new System.Drawing.Point(3, 3);
            this.groupBoxLocation.Name = "groupBoxLocation";
            this.groupBoxLocation.Size = new System.Drawing.Size(403, 199);
            this.groupBoxLocation.TabIndex = 31;
            this.groupBoxLocation.TabStop = false;
            this.groupBoxLocation.Text = "~LocationInsideTheDrawingFrame";
            // 
            // radioButtonBottomRight
            // 
            this.radioButtonBottomRight.AutoSize = true;
            this.radioButtonBottomRight.Checked = true;
            this.radioButtonBottomRight.Location = new System.Drawing.Point(276, 163);
            this.radioButtonBottomRight.Name = "radioButtonBottomRight";
            this.radioButtonBottomRight.Size = new System.Drawing.Size(121, 17);
            this.radioButtonBottomRight.TabIndex = 7;
            this.radioButtonBottomRight.TabStop = true;
            this.radioButtonBottomRight.Text = "~OptionBottomRight";
            this.radioButtonBottomRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonMiddleRight
            // 
            this.radioButtonMiddleRight.AutoSize = true;
            this.radioButtonMiddleRight.Location = new System.Drawing.Point(276, 91);
            this.radioButtonMiddleRight.Name = "radioButtonMiddleRight";
            this.radioButtonMiddleRight.Size = new System.Drawing.Size(119, 17);
            this.radioButtonMiddleRight.TabIndex = 6;
            this.radioButtonMiddleRight.Text = "~OptionMiddleRight";
            this.radioButtonMiddleRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonTopRight
            // 
            this.radioButtonTopRight.AutoSize = true;
            this.radioButtonTopRight.Location = new System.Drawing.Point(276, 29);
            this.radioButtonTopRight.Name = "radioButtonTopRight";
            this.radioButtonTopRight.Size = new System.Drawing.Size(107, 17);
            this.radioButtonTopRight.TabIndex = 5;
            this.radioButtonTopRight.Text = "~OptionTopRight";
            this.radioButtonTopRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonBottomCenter
            // 
            this.radioButtonBottomCenter.AutoSize = true;
            this.radioButtonBottomCenter.Location = new System.Drawing.Point(144, 163);
            this.radioButtonBottomCenter.Name = "radioButtonBottomCenter";
            this.radioButtonBottomCenter.Size = new System.Drawing.Size(127, 17);
            this.radioButtonBottomCenter.TabIndex = 4;
            this.radioButtonBottomCenter.Text = "~OptionBottomCenter";
            this.radioButtonBottomCenter.UseVisualStyleBackColor = true;
            // 
            // radioButtonTopCenter
            // 
            this.radioButtonTopCenter.AutoSize = true;
            this.radioButtonTopCenter.Location = new System.Drawing.Point(144, 29);
            this.radioButtonTopCenter.Name = "radioButtonTopCenter";
            this.radioButtonTopCenter.Size = new System.Drawing.Size(113, 17);
            this.radioButtonTopCenter.TabIndex = 3;
            this.radioButtonTopCenter.Text = "~OptionTopCenter";
            this.radioButtonTopCenter.UseVisualStyleBackColor = true;
            // 
            // radioButtonBottomLeft
            // 
            this.radioButtonBottomLeft.AutoSize = true;
            this.radioButtonBottomLeft.Location = new System.Drawing.Point(18, 163);
            this.radioButtonBottomLeft.Name = "radioButtonBottomLeft";
            this.radioButtonBottomLeft.Size = new System.Drawing.Size(114, 17);
            this.radioButtonBottomLeft.TabIndex = 2;
            this.radioButtonBottomLeft.Text = "~OptionBottomLeft";
            this.radioButtonBottomLeft.UseVisualStyleBackColor = true;
            // 
            // radioButtonMiddleLeft
            // 
            this.radioButtonMiddleLeft.AutoSize = true;
            this.radioButtonMiddleLeft.Location = new System.Drawing.Point(18, 91);
            this.radioButtonMiddleLeft.Name = "radioButtonMiddleLeft";
            this.radioButtonMiddleLeft.Size = new System.Drawing.Size(112, 17);
            this.radioButtonMiddleLeft.TabIndex = 1;
            this.radioButtonMiddleLeft.Text = "~OptionMiddleLeft";
            this.radioButtonMiddleLeft.UseVisualStyleBackColor = true;
            // 
            // radioButtonTopLeft
            // 
            this.radioButtonTopLeft.AutoSize = true;
            this.radioButtonTopLeft.Location = new System.Drawing.Point(18, 29);
            this.radioButtonTopLeft.Name = "radioButtonTopLeft";
            this.radioButtonTopLeft.Size = new System.Drawing.Size(100, 17);
            this.radioButtonTopLeft.TabIndex = 0;
            this.radioButtonTopLeft.Text = "~OptionTopLeft";
            this.radioButtonTopLeft.UseVisualStyleBackColor = true;
            // 
            // TabTitleBlockLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLocation);
            this.Name = "TabTitleBlockLocationControl";
            this.Size = new System.Drawing.Size(410, 206);
            this.Load += new System.EventHandler(this.TabTitleBlockLocationControl_Load);
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxLocation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
