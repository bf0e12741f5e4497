/*
 * Edits the image, scale and drawing layer of one image component in a circuit, found by its id.
 * The handlers that read or change the component look it up again each time and close the dialog
 * if it is gone. Load fills the controls from the first primitive of graphics layer 0. Browse and
 * typing update the path, its colour and the size label. Apply writes the scale, the image and the
 * layer back between SuspendUpdate and ResumeUpdate and stores one undo step. OK applies and then
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using GalriVia;

namespace MecLabCtrls
{
	public class	MecLabBitmapPropsDlg : System.Windows.Forms.Form
	{
		private Form					form_parent;
		private GalriVia.FTCircuit			circ;
		/// <summary>
		/// Only the id is kept, not the component, so a component deleted while the dialog is open
		/// is detected on the next lookup.
		/// </summary>
		private long					loc_id;
		private bool					in_bitmap_browease;
		private GalriVia.FTKB.ComponentClass	loc_comp_class;
		private GalriVia.FTKB				loc_kb;
		/// <summary>
		/// Created in Load; buttonBrowse_Click passes its GetBitmapFromFile to the browser, so
		/// browsing depends on Load having run first.
		/// </summary>
		private XMLInOut				xml;
		private string					AppName;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.GroupBox groupBoxImage;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelFile;
		private System.Windows.Forms.CheckBox checkExternal;
		private System.Windows.Forms.TextBox textFile;
		private System.Windows.Forms.GroupBox groupBoxLocation;
		private System.Windows.Forms.RadioButton radioButtonImageForeground;
		private System.Windows.Forms.RadioButton radioButtonImageBackground;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.Label labelFull;
		private System.Windows.Forms.NumericUpDown numericScale;

		public MecLabBitmapPropsDlg( GalriVia.FTCircuit ref_circ, GalriVia.FTKB.ComponentClass cls, GalriVia.FTKB kb,long id,Form parent, string appname )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			GalriVia.SharedResources.TranslateControls( this );
			GalriVia.SharedResources.ReplaceHelpButton( this, buttonHelp, new CancelEventHandler( DialogHelpRequestedHandler ) );

			form_parent = parent;
			AppName = appname;
			circ = ref_circ;
			loc_id = id;
			loc_comp_class = cls;
			loc_kb = kb;
		}
		private void	buttonHelp_Click(object sender, System.EventArgs e)
		{
			GalriVia.SharedResources.OpenHelp( this, "dlg-img-ml" );
		}
		private void DialogHelpRequestedHandler( object sender, CancelEventArgs e )
		{
			// Cancelling stops the default help handling; the dialog's own help topic opens
			// instead.
			e.Cancel = true;
			buttonHelp_Click( sender, new EventArgs() );
		}

		private void MecLabBitmapPropsDlg_Load(object sender, System.EventArgs e)
		{
			GalriVia.FTComponent c=circ.FindComponent( loc_id );
			if ( c==null )
			{
				// Component no longer exists
				Close();
				return;
			}

			xml=new XMLInOut( loc_kb );				
			this.Text=GalriVia.SharedResources.TransProg("~Bitmap");

			// Image load bitmaps
			if ( ( c.GraphProps.Layers!=null ) && (c.GraphProps.Layers.Length>0) )
			{
				// Only an image link in the first primitive of layer 0 is read; any other content
				// leaves the file box empty.
				if ( ( c.GraphProps.Layers[0].get_prim_count>0 ) && ( c.GraphProps.Layers[0].primitive[0].__type == FTComponent.ComponentGraphics.GraphicsLayer.Primitive.PrimitiveType.ImageLink ) )
				{
					if ( c.GraphProps.Layers[0].primitive[0].image_link != null )
					{
						// An external link shows its path, which can be edited; an embedded image
						// shows the name it was loaded from, and the box is locked.
						if ( c.GraphProps.Layers[0].primitive[0].external_link )
						{
							textFile.Text = c.GraphProps.Layers[0].primitive[0].image_link;
							textFile.Enabled = true;
							checkExternal.Checked = true;
						}
						else
						{
							// No external link, can not be changed
							textFile.Text = c.GraphProps.Layers[0].primitive[0].orig_image_name;
							textFile.Enabled = false;
							checkExternal.Checked = false;
						}
						// External linking can only be toggled while the shown path exists on
						// disk.
						checkExternal.Enabled = (textFile.Text.Length>0) && ( System.IO.File.Exists( textFile.Text ) );
					}
				}
			}

			showImageSize(c, textFile.Text);

			// Shows the scale as a whole percent, taking the smaller absolute axis: for scaleX 1.5
			// and scaleY -0.8 this gives min(150, 80) = 80.
			numericScale.Value = (decimal)System.Math.Round( Math.Min( Math.Abs( c.GraphProps.scaleX*100.0 ), Math.Abs( c.GraphProps.scaleY*100.0 ) ) );

			// Foreground is checked for any nonzero location, and the next line may then check
			// Background instead. When neither is checked, Apply writes Symbols.
			radioButtonImageForeground.Checked = (c.GraphProps.z_location != 0);
			radioButtonImageBackground.Checked = (c.GraphProps.z_location == GalriVia.FTComponent.ComponentGraphics.ZLocation.Background);
		}


		/// <summary>
		/// Reads the pixel size from the file when it exists, otherwise from the component's
		/// extent; any error blanks the label.
		/// </summary>
		private void showImageSize(FTComponent c, string file)
		{
			try
			{
				int wid=0;
				int hgt=0;

				if( System.IO.File.Exists( file ) )
				{
					using( Bitmap bmp=new Bitmap( file ) )
					{
						wid=bmp.Width;
						hgt=bmp.Height;
					}
				}
				else
				{
					wid=(int)c.GraphProps.extent.Width;
					hgt=(int)c.GraphProps.extent.Height;
				}

				labelFull.Text=GalriVia.SharedResources.TransProg("~MenuItemViewNoZoom")+": "+wid.ToString()+" x "+hgt.ToString();
			}
			catch
			{
				labelFull.Text="";
			}
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				GalriVia.FTComponent c=circ.FindComponent( loc_id );
				if ( c==null )
				{
					// Component no longer exists
					Close();
					return;
				}

				in_bitmap_browease=true;

				var	dlg=new FileResourceBrowser( xml.GetBitmapFromFile, false, GalriVia.SharedResources.TransProg( "~TitleSelectFile" ) );

				dlg.Position = GalriVia.Controls.Positions.Bottom;
				dlg.fileDialog.AddExtension = true;
				dlg.fileDialog.Filter =
					GalriVia.SharedResources.TransProg( "~FileTypeImageFiles" )+"|*.jpg;*.jpeg;*.jpe;*.bmp;*.gif;*.tif;*.tiff;*.png|"+
					GalriVia.SharedResources.TransProg( "~FileTypeAllFiles" )+"|*.*";

				DialogResult rv=dlg.ShowDialog( this );
				this.BringToFront();		// Somehow the parent dialog goes to the front

				// The file name is read before Dispose and used only on OK; setting textFile.Text
				// then runs textFile_TextChanged.
				string file=dlg.fileDialog.FileName;

				dlg.Dispose();

				if ( rv == DialogResult.OK )
				{
					textFile.Text = file;
				}
			}
			catch
			{
			}

			in_bitmap_browease=false;
		}

		private void textFile_TextChanged(object sender, System.EventArgs e)
		{
			GalriVia.FTComponent c=circ.FindComponent( loc_id );
			if ( c==null )
			{
				// Component no longer exists
				Close();
				return;
			}

			try
			{
				// Paths that do not exist are drawn in red and cannot be switched to external.
				bool	bx=System.IO.File.Exists( textFile.Text );
				checkExternal.Enabled=bx;
				if ( bx )
				{
					textFile.ForeColor=Control.DefaultForeColor;
				}
				else
				{
					textFile.ForeColor=Color.Red;
				}
			}
			catch
			{
			}

			showImageSize(c, textFile.Text);
		}

		private void checkExternal_CheckedChanged(object sender, System.EventArgs e)
		{
			textFile.Enabled = checkExternal.Checked;
		}

		/// <summary>
		/// OK applies the changes, gives focus back to the parent form and closes the dialog.
		/// </summary>
		private void MecLabBitmapPropsDlg_OnCloseClicked(object sender, System.EventArgs e)
		{
			ButtonApply_Click(sender, e);
			form_parent.Activate();
			Close();
		}

		private void ButtonApply_Click(object sender, System.EventArgs e)
		{
			GalriVia.FTComponent c=circ.FindComponent( loc_id );
			if ( c==null )
			{
				// Component no longer exists
				Close();
				return;
			}

			try
			{
				circ.DeselectAll(false);
				circ.SetChangedFlag();
				circ.SuspendUpdate(true);

				// Both axes get the same positive factor from the percent, e.g. 150 becomes 1.5,
				// so any earlier sign or axis difference is dropped.
				c.GraphProps.scaleX = (float)((float)numericScale.Value/100.0f);
				c.GraphProps.scaleY = (float)((float)numericScale.Value/100.0f);

				string file=textFile.Text;

				if (file.Length>0)
				{
					bool extern_link=checkExternal.Checked;
					try
					{
						// Store the bitmap in the xml
						if ( ! extern_link )
						{
							// For an embedded image, StoreRemoteFile is tried first and its file
							// name is used if it returns a result. Otherwise an existing local
							// file is copied to a temp file, so the component gets its own copy.
							GalriVia.SharedResources.SAVE_LOAD_RESULT	slr=GalriVia.SharedResources.StoreRemoteFile( file, false );
							if ( slr!=null )
							{
								file=slr.file_name;
							}							
							else if (File.Exists(file))
							{
								string temp_file="";

								// Copy to a temporary file
								try
								{
									temp_file=GalriVia.SharedResources.GetTempFileName();
								
									try
									{
										System.IO.File.Copy(file,temp_file,true);
										file=temp_file;
									}
									catch
									{
										MessageBox.Show( temp_file+"\n"+GalriVia.SharedResources.TransProg( "~MessageFailedToSaveFile" ), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
									}
								}
								catch
								{
									MessageBox.Show( System.IO.Path.GetTempPath()+"\n"+GalriVia.SharedResources.TransProg( "~MessageFailedToCreateTemporaryFile" ), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
								}
							}
							else
							{
								// Load failed
								string	orig="";
								try
								{
									orig=c.GraphProps.Layers[0].primitive[0].orig_image_name;
								}
								catch
								{
									orig="";
								}

								// A missing file whose name matches the stored original name,
								// ignoring case, is the unchanged embedded image, so no warning is
								// shown.
								if ( orig.ToUpper() != file.ToUpper() )
								{
									MessageBox.Show( file+"\n"+GalriVia.SharedResources.TransProg( "~MessageFailedToLoadFile" ), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
								}
							}
						}

						// Set or update the image
						if( File.Exists( file ) )
						{
							// The bitmap is opened only to read its pixel size and is released at
							// once.
							Size bmp_size;

							using( Bitmap bmp=new Bitmap( file ) )
							{
								bmp_size=bmp.Size;
							}

							c.GraphProps.Layers[0].Clear();

							GalriVia.RectangleD	before=c.GraphProps.GetRealExtent();

							FTComponent.ComponentGraphics.GraphicsLayer.Primitive[]	prim=new FTComponent.ComponentGraphics.GraphicsLayer.Primitive[1];

							// Centres the image on the origin: for 200 x 100 pixels the corner is
							// (-100, -50). The typed path is stored as the original name that Load
							// shows later.
							prim[0].AddImageLink( file, new GalriVia.PointD(-bmp_size.Width/2, -bmp_size.Height/2), new SizeD( bmp_size ), extern_link, textFile.Text );
							
							c.GraphProps.extent=new SizeD( bmp_size );
							
							c.GraphProps.Layers[0].ResetBoundingBoxAfterModification();

							c.GraphProps.InsertPrimitives( prim, 0, 1 );

							c.GraphProps.Layers[0].Clear();

							GalriVia.RectangleD	after=c.GraphProps.GetRealExtent();;

							// For a grouped component, the scale is divided by the larger growth
							// ratio so the new extent fits in the old one. For example, 100x50
							// growing to 200x75 gives ratios 2 and 1.5, so the scale is divided by
							// 2. Each axis is then kept at a magnitude of at least 0.01, and its
							// sign is kept.
							if ( c.GroupParent != null )
							{
								// Make sure that the component will not become bigger then before
								double	scale_change_x=after.Width/before.Width;
								double	scale_change_y=after.Height/before.Height;
								double	scale_change=System.Math.Max( scale_change_x, scale_change_y );

								c.GraphProps.scaleX /= scale_change;
								c.GraphProps.scaleY /= scale_change;
			
								if ( c.GraphProps.scaleX > 0 )
									c.GraphProps.scaleX = System.Math.Max( c.GraphProps.scaleX, 0.01 );
								else
									c.GraphProps.scaleX = System.Math.Min( c.GraphProps.scaleX, -0.01 );

								if ( c.GraphProps.scaleY > 0 )
									c.GraphProps.scaleY = System.Math.Max( c.GraphProps.scaleY, 0.01 );
								else
									c.GraphProps.scaleY = System.Math.Min( c.GraphProps.scaleY, -0.01 );

								// Update group extent
								after=c.GraphProps.GetRealExtent();
							}

							// Shifts the component so its top-left corner stays where it was
							// before the change.
							c.GraphProps.Relocate( before.Left-after.Left, before.Top-after.Top );

							circ.SetChangedFlag();
						}
					}
					catch
					{
					}
				}

				// Settings
				if (radioButtonImageForeground.Checked)
					c.GraphProps.z_location = GalriVia.FTComponent.ComponentGraphics.ZLocation.Foreground;
				else if (radioButtonImageBackground.Checked)
					c.GraphProps.z_location = GalriVia.FTComponent.ComponentGraphics.ZLocation.Background;
				else
					c.GraphProps.z_location = GalriVia.FTComponent.ComponentGraphics.ZLocation.Symbols;


				// One undo step covers the scale, image and layer changes made above.
				circ.StoreUndo( "~ActionEditProperties", true, false, -1L, false, false );

				circ.ResumeUpdate();
				circ.UpdateView();
				circ.Invalidate();

			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the scale to 100 percent; the component changes only on Apply or OK.
		/// </summary>
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				numericScale.Value=100;
			}
			catch
			{
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out the controls. The scale spinner allows 1 to 1000 percent, and OK is the accept
		/// button.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.groupBoxImage = new System.Windows.Forms.GroupBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelFile = new System.Windows.Forms.Label();
			this.checkExternal = new System.Windows.Forms.CheckBox();
			this.textFile = new System.Windows.Forms.TextBox();
			this.groupBoxLocation = new System.Windows.Forms.GroupBox();
			this.radioButtonImageForeground = new System.Windows.Forms.RadioButton();
			this.radioButtonImageBackground = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonReset = new System.Windows.Forms.Button();
			this.labelFull = new System.Windows.Forms.Label();
			this.numericScale = new System.Windows.Forms.NumericUpDown();
			this.groupBoxImage.SuspendLayout();
			this.groupBoxLocation.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericScale)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(439, 213);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(343, 213);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 2;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(262, 213);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 1;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(181, 213);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 0;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.MecLabBitmapPropsDlg_OnCloseClicked);
			// 
			// groupBoxImage
			// 
			this.groupBoxImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxImage.Controls.Add(this.buttonBrowse);
			this.groupBoxImage.Controls.Add(this.labelFile);
			this.groupBoxImage.Controls.Add(this.checkExternal);
			this.groupBoxImage.Controls.Add(this.textFile);
			this.groupBoxImage.Location = new System.Drawing.Point(12, 12);
			this.groupBoxImage.Name = "groupBoxImage";
			this.groupBoxImage.Size = new System.Drawing.Size(502, 77);
			this.groupBoxImage.TabIndex = 4;
			this.groupBoxImage.TabStop = false;
			this.groupBoxImage.Text = "~ImagePicture";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBrowse.Location = new System.Drawing.Point(404, 45);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(92, 23);
			this.buttonBrowse.TabIndex = 3;
			this.buttonBrowse.Text = "~ButtonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelFile
			// 
			this.labelFile.AutoSize = true;
			this.labelFile.Location = new System.Drawing.Point(6, 22);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(56, 13);
			this.labelFile.TabIndex = 0;
			this.labelFile.Text = "~LabelFile";
			// 
			// checkExternal
			// 
			this.checkExternal.AutoSize = true;
			this.checkExternal.Location = new System.Drawing.Point(9, 49);
			this.checkExternal.Name = "checkExternal";
			this.checkExternal.Size = new System.Drawing.Size(99, 17);
			this.checkExternal.TabIndex = 2;
			this.checkExternal.Text = "~IsExternalLink";
			this.checkExternal.UseVisualStyleBackColor = true;
			this.checkExternal.CheckedChanged += new System.EventHandler(this.checkExternal_CheckedChanged);
			// 
			// textFile
			// 
			this.textFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textFile.Location = new System.Drawing.Point(66, 19);
			this.textFile.Name = "textFile";
			this.textFile.Size = new System.Drawing.Size(430, 20);
			this.textFile.TabIndex = 1;
			this.textFile.TextChanged += new System.EventHandler(this.textFile_TextChanged);
			// 
			// groupBoxLocation
			// 
			this.groupBoxLocation.Controls.Add(this.radioButtonImageForeground);
			this.groupBoxLocation.Controls.Add(this.radioButtonImageBackground);
			this.groupBoxLocation.Location = new System.Drawing.Point(12, 159);
			this.groupBoxLocation.Name = "groupBoxLocation";
			this.groupBoxLocation.Size = new System.Drawing.Size(502, 38);
			this.groupBoxLocation.TabIndex = 6;
			this.groupBoxLocation.TabStop = false;
			// 
			// radioButtonImageForeground
			// 
			this.radioButtonImageForeground.AutoSize = true;
			this.radioButtonImageForeground.Location = new System.Drawing.Point(234, 14);
			this.radioButtonImageForeground.Name = "radioButtonImageForeground";
			this.radioButtonImageForeground.Size = new System.Drawing.Size(187, 17);
			this.radioButtonImageForeground.TabIndex = 1;
			this.radioButtonImageForeground.TabStop = true;
			this.radioButtonImageForeground.Text = "~OptionImageLocationForeground";
			this.radioButtonImageForeground.UseVisualStyleBackColor = true;
			// 
			// radioButtonImageBackground
			// 
			this.radioButtonImageBackground.AutoSize = true;
			this.radioButtonImageBackground.Location = new System.Drawing.Point(9, 14);
			this.radioButtonImageBackground.Name = "radioButtonImageBackground";
			this.radioButtonImageBackground.Size = new System.Drawing.Size(191, 17);
			this.radioButtonImageBackground.TabIndex = 0;
			this.radioButtonImageBackground.TabStop = true;
			this.radioButtonImageBackground.Text = "~OptionImageLocationBackground";
			this.radioButtonImageBackground.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonReset);
			this.groupBox1.Controls.Add(this.labelFull);
			this.groupBox1.Controls.Add(this.numericScale);
			this.groupBox1.Location = new System.Drawing.Point(12, 95);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(502, 58);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~LabelScale";
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point(404, 20);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(92, 23);
			this.buttonReset.TabIndex = 2;
			this.buttonReset.Text = "~ButtonReset";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// labelFull
			// 
			this.labelFull.AutoSize = true;
			this.labelFull.Location = new System.Drawing.Point(130, 25);
			this.labelFull.Name = "labelFull";
			this.labelFull.Size = new System.Drawing.Size(125, 13);
			this.labelFull.TabIndex = 1;
			this.labelFull.Text = "~MenuItemViewNoZoom";
			// 
			// numericScale
			// 
			this.numericScale.Location = new System.Drawing.Point(9, 23);
			this.numericScale.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericScale.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericScale.Name = "numericScale";
			this.numericScale.Size = new System.Drawing.Size(86, 20);
			this.numericScale.TabIndex = 0;
			this.numericScale.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// MecLabBitmapPropsDlg
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(526, 248);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxLocation);
			this.Controls.Add(this.groupBoxImage);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MecLabBitmapPropsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MecLabBitmapPropsDlg";
			this.Load += new System.EventHandler(this.MecLabBitmapPropsDlg_Load);
			this.groupBoxImage.ResumeLayout(false);
			this.groupBoxImage.PerformLayout();
			this.groupBoxLocation.ResumeLayout(false);
			this.groupBoxLocation.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericScale)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
