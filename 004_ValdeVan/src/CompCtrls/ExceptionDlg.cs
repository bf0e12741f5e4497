using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using GalriVia;

namespace CompCtrls
{
	//
	// implementation of error dialog
	//
	public partial class ExceptionDlg : Form
	{
		// file path of the log file (empty if there is no log file)
		string logFilePath = "";
		string errorMessage = "";
		// constructor
		public ExceptionDlg( string title, string message, string file )
		{
			logFilePath = file;
			errorMessage = message;
			InitializeComponent();

			// Translate before the overrides below, so a given title or message is not replaced by
			// the translated default.
			SharedResources.TranslateControls( this );

			// A null or empty title or message keeps the translated default text.
			if ( !string.IsNullOrEmpty( title ) )
			{
				this.Text = title;	// override default file title
			}
			if ( !string.IsNullOrEmpty( errorMessage ) )
			{
				labelShortErrorDescription.Text = errorMessage;	// override default error description
			}
			try
			{
				// If no log file exists, then disable the "click here for details" link instead of enabling it
				if ( string.IsNullOrEmpty( logFilePath ) ||
					 !File.Exists( logFilePath ) )
				{
					linkLabelDetails.Visible = false;
				}
			}
			catch
			{
			}
		}

		// handler of the LinkClicked event: launches the associated OS shell handler
		// of the log file ( usually a notepad )
		private void linkLabelDetails_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				// launch application associated with log file
				if ( logFilePath != null &&
					 File.Exists( logFilePath ) )
				{
					// Opens the log file with the application the shell associates with it; any
					// launch failure is ignored.
					Process.Start( logFilePath );
				}
			}
			catch
			{
			}
		}

		// obtain exception icon of the current operating system
		private void ExceptionDlg_Load( object sender, EventArgs e )
		{
			try
			{
				pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_( System.Drawing.SystemIcons.Exclamation ).ToBitmap();
			}
			catch
			{
			}
		}

		// free the imagae resource
		private void ExceptionDlg_FormClosed( object sender, FormClosedEventArgs e )
		{
			try
			{
				// Image is null if loading the icon failed; the catch covers that. Clearing the
				// reference keeps the box from holding a disposed bitmap.
				pictureBox1.Image.Dispose();
			}
			catch
			{
			}
			pictureBox1.Image = null;
		}

		// copy file content & description to clipboard
		private void buttonCopyfileToClipboard_Click( object sender, EventArgs e )
		{
			try
			{
				// Clipboard text is the short description, followed by the log file's lines when
				// the file exists, joined with newlines.
				List<string> lines = new List<string>();
				lines.Add( labelShortErrorDescription.Text );
				if ( logFilePath != null &&
					File.Exists( logFilePath ) )
				{
					lines.AddRange( File.ReadAllLines( logFilePath ) );
				}
				var dataObject = new DataObject();
				dataObject.SetText( String.Join( Environment.NewLine, lines ) );
				Clipboard.Clear();
				// Passing true keeps the data on the clipboard after the application exits.
				Clipboard.SetDataObject( dataObject, true );
			}
			catch
			{
			}
		}
	}

}
