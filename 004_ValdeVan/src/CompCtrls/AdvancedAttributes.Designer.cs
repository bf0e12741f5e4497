namespace CompCtrls
{
    partial class AdvancedAttributes
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._label4 = new System.Windows.Forms.Label();
            this._textBoxUrl = new System.Windows.Forms.TextBox();
            this._checkBoxActive = new System.Windows.Forms.CheckBox();
            this._label9 = new System.Windows.Forms.Label();
            this._label8 = new System.Windows.Forms.Label();
            this._buttonNodes = new System.Windows.Forms.Button();
            this._buttonUrl = new System.Windows.Forms.Button();
            this._textBoxOffset = new System.Windows.Forms.TextBox();
            this._buttonOffset = new System.Windows.Forms.Button();
            this._textBoxFactor = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._textBoxNode = new System.Windows.Forms.TextBox();
            this._textBoxServer = new System.Windows.Forms.TextBox();
            this._textBoxVar = new System.Windows.Forms.TextBox();
            this._buttonRemove = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label4
            // 
            this._label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._label4.AutoSize = true;
            this._label4.Location = new System.Drawing.Point(185, 50);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(29, 13);
            this._label4.TabIndex = 15;
            this._label4.Text = "URL";
            this._label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _textBoxUrl
            // 
            this._textBoxUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxUrl.Location = new System.Drawing.Point(220, 47);
            this._textBoxUrl.Name = "_textBoxUrl";
            this._textBoxUrl.Size = new System.Drawing.Size(171, 20);
            this._textBoxUrl.TabIndex = 14;
            // 
            // _checkBoxActive
            // 
            this._checkBoxActive.AutoSize = true;
            this._checkBoxActive.Location = new System.Drawing.Point(2, 1);
            this._checkBoxActive.Name = "_checkBoxActive";
            this._checkBoxActive.Size = new System.Drawing.Size(125, 17);
            this._checkBoxActive.TabIndex = 0;
            this._checkBoxActive.Text = "~ConnectionIsActive";
            // 
            // _label9
            // 
            this._label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._label9.AutoSize = true;
            this._label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label9.Location = new System.Drawing.Point(325, 19);
            this._label9.Name = "_label9";
            this._label9.Size = new System.Drawing.Size(18, 20);
            this._label9.TabIndex = 5;
            this._label9.Text = "+";
            // 
            // _label8
            // 
            this._label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._label8.AutoSize = true;
            this._label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label8.Location = new System.Drawing.Point(256, 22);
            this._label8.Name = "_label8";
            this._label8.Size = new System.Drawing.Size(15, 20);
            this._label8.TabIndex = 3;
            this._label8.Text = "*";
            // 
            // _buttonNodes
            // 
            this._buttonNodes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonNodes.Location = new System.Drawing.Point(397, 71);
            this._buttonNodes.Name = "_buttonNodes";
            this._buttonNodes.Size = new System.Drawing.Size(27, 23);
            this._buttonNodes.TabIndex = 13;
            this._buttonNodes.Text = "...";
            this._buttonNodes.UseVisualStyleBackColor = true;
            this._buttonNodes.Click += new System.EventHandler(this._buttonNodes_Click);
            // 
            // _buttonUrl
            // 
            this._buttonUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonUrl.Location = new System.Drawing.Point(397, 45);
            this._buttonUrl.Name = "_buttonUrl";
            this._buttonUrl.Size = new System.Drawing.Size(27, 23);
            this._buttonUrl.TabIndex = 10;
            this._buttonUrl.Text = "...";
            this._buttonUrl.UseVisualStyleBackColor = true;
            this._buttonUrl.Click += new System.EventHandler(this._buttonUrl_Click);
            // 
            // _textBoxOffset
            // 
            this._textBoxOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxOffset.Location = new System.Drawing.Point(349, 21);
            this._textBoxOffset.Name = "_textBoxOffset";
            this._textBoxOffset.Size = new System.Drawing.Size(42, 20);
            this._textBoxOffset.TabIndex = 6;
            // 
            // _buttonOffset
            // 
            this._buttonOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOffset.Location = new System.Drawing.Point(397, 19);
            this._buttonOffset.Name = "_buttonOffset";
            this._buttonOffset.Size = new System.Drawing.Size(26, 23);
            this._buttonOffset.TabIndex = 7;
            this._buttonOffset.Text = "...";
            this._buttonOffset.UseVisualStyleBackColor = true;
            this._buttonOffset.Click += new System.EventHandler(this._buttonAttribs_Click);
            // 
            // _textBoxFactor
            // 
            this._textBoxFactor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxFactor.Location = new System.Drawing.Point(277, 21);
            this._textBoxFactor.Name = "_textBoxFactor";
            this._textBoxFactor.Size = new System.Drawing.Size(42, 20);
            this._textBoxFactor.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "OPC Variable";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "OPC Server";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "FluidSIM Variable";
            // 
            // _textBoxNode
            // 
            this._textBoxNode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxNode.Location = new System.Drawing.Point(117, 73);
            this._textBoxNode.Name = "_textBoxNode";
            this._textBoxNode.Size = new System.Drawing.Size(274, 20);
            this._textBoxNode.TabIndex = 12;
            // 
            // _textBoxServer
            // 
            this._textBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxServer.Location = new System.Drawing.Point(117, 47);
            this._textBoxServer.Name = "_textBoxServer";
            this._textBoxServer.Size = new System.Drawing.Size(62, 20);
            this._textBoxServer.TabIndex = 9;
            // 
            // _textBoxVar
            // 
            this._textBoxVar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxVar.Location = new System.Drawing.Point(117, 21);
            this._textBoxVar.Name = "_textBoxVar";
            this._textBoxVar.Size = new System.Drawing.Size(133, 20);
            this._textBoxVar.TabIndex = 2;
            // 
            // _buttonRemove
            // 
            this._buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonRemove.Image = global::CompCtrls.Properties.Resources.close;
            this._buttonRemove.Location = new System.Drawing.Point(411, 1);
            this._buttonRemove.Margin = new System.Windows.Forms.Padding(0);
            this._buttonRemove.Name = "_buttonRemove";
            this._buttonRemove.Size = new System.Drawing.Size(14, 14);
            this._buttonRemove.TabIndex = 12;
            this._buttonRemove.UseVisualStyleBackColor = true;
            this._buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this._label4);
            this.panel1.Controls.Add(this._buttonRemove);
            this.panel1.Controls.Add(this._textBoxUrl);
            this.panel1.Controls.Add(this._checkBoxActive);
            this.panel1.Controls.Add(this._label9);
            this.panel1.Controls.Add(this._buttonOffset);
            this.panel1.Controls.Add(this._label8);
            this.panel1.Controls.Add(this._textBoxVar);
            this.panel1.Controls.Add(this._buttonNodes);
            this.panel1.Controls.Add(this._textBoxServer);
            this.panel1.Controls.Add(this._buttonUrl);
            this.panel1.Controls.Add(this._textBoxNode);
            this.panel1.Controls.Add(this._textBoxOffset);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this._textBoxFactor);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(428, 102);
            this.panel1.TabIndex = 16;
            // 
            // AdvancedAttributes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "AdvancedAttributes";
            this.Size = new System.Drawing.Size(434, 108);
            this.Load += new System.EventHandler(this.AdvancedAttributes_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _textBoxVar;
        private System.Windows.Forms.TextBox _textBoxNode;
        private System.Windows.Forms.Button _buttonUrl;
        private System.Windows.Forms.TextBox _textBoxServer;
        private System.Windows.Forms.TextBox _textBoxOffset;
        private System.Windows.Forms.Button _buttonOffset;
        private System.Windows.Forms.TextBox _textBoxFactor;
        private System.Windows.Forms.Label _label9;
        private System.Windows.Forms.Label _label8;
        private System.Windows.Forms.Button _buttonNodes;
        private System.Windows.Forms.CheckBox _checkBoxActive;
        private System.Windows.Forms.TextBox _textBoxUrl;
        private System.Windows.Forms.Label _label4;
        private System.Windows.Forms.Button _buttonRemove;
        private System.Windows.Forms.Panel panel1;
    }
}
