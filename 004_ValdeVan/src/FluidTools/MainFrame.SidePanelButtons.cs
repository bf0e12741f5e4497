/*
 * Manages the main window's two side panels, saving a project as a library, launching license
 * tools, circuit and project property dialogs, background work behind wait dialogs, and drawing
 * checks. Each side has three toggle buttons that exclude one another. Checking a button hides the
 * panel's other forms, shows its own form at the stored width and calls PanelShow. Unchecking
 * collapses the panel with width 0 and removes the button's hover handler, and the AttachHover
 * handlers add it back so hovering previews a form. RunInBackgroundWithWait starts the _f1b36_
 * worker with an argument array and shows a modal PleaseWaitForm, which
 * WaitWorker_RunWorkerCompleted closes. WaitWorker_DoWork chooses its work by the delegate type in
 * Args[0] and writes the result back into that slot. CheckDrawing runs design checks inline or on
 * the _f1b35_ worker, counts warnings per check entry and lets the user act on them in a dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Diagnostics;
using System.Net.Http;

using GalriVia;
using GalriVia.Controls;
using TelriBex;

namespace FluidTools
{
	public partial class MainFrame : Form
	{
		/// <summary>
		/// Writes the current project (_f1a5f_) to a .lib file picked in a save dialog while a
		/// progress dialog is shown, then offers to add the new file as a tab in libraryWindow. An
		/// exception anywhere ends the handler without a message.
		/// </summary>
		private void SaveProjectAsLibrary(object sender, EventArgs e)
		{
			try
			{
				FTProject prj = _f1a5f_;

				// With no open project there is nothing to write, so no dialog is shown.
				if (prj == null)
				{
					return;
				}

				UIFileDialog df = new UIFileDialog(new XMLInOut(_f132f_)._f3c82_, true, "");

				// The suggested name is the project file's base name with a .lib extension, in
				// folder _f1aa9_._f231c_; for example "pump.prj" becomes "pump.lib".
				df.SaveFile.FileName = Path.Combine(_f1aa9_._f231c_, Path.GetFileNameWithoutExtension(prj.file_name) + ".lib");
				df.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;

				df.SaveFile.InitialDirectory = GetInitialDirectory(".LIB");
				df.SaveFile.AddExtension = true;
				df.SaveFile.DefaultExt = "lib";
				df.SaveFile.Filter = SharedResources.TransProg("~FileTypeLibraryFiles") + " (*.lib)|*.lib|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

				if (df.ShowDialog(this) == DialogResult.OK)
				{
					// The chosen path is read before Dispose, because the dialog's SaveFile is not
					// used after it is disposed.
					string new_library_path = df.SaveFile.FileName;

					df.Dispose();
					SetInitialDirectory(new_library_path);
                    // Update processes pending paints, so the area left by the closed dialog is
                    // redrawn before the progress dialog appears.
                    this.Update();
					progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileSaving"), null);
					progressDialog.Show(this);

					GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(_f132f_);

					xmlio.creator_app = AppName;

					xmlio.creator_version = _f1a2e_;
					xmlio._f4885_ = true;
					// The project's _f1e63_ flag is forced to true only for the write. The inner
					// catch lets execution continue, so the old value is restored whether the
					// write succeeds, fails or throws.
					bool old_project_changed = prj._f1e63_;
					prj._f1e63_ = true;
					bool saved = false;

					try
					{
						if (_f1aa9_._f2321_)
						{
							// When _f1aa9_._f2321_ is set, the backup is made of the project's own
							// file, not of the library target.
							GalriVia._c237_.CreateBackup(prj.file_name);
						}

						if (SharedResources.create_symbol_folder_requested)
						{
							xmlio._f4888_ = true;
						}

						// progressDialog.SetValue is passed as the progress callback. A false
						// return shows an error with the path, and saved stays false, so the
						// question about the library window is skipped.
						if (!xmlio.WriteProjectFile(new_library_path, prj, _f1abb_, progressDialog.SetValue))
						{
							this._fd00_(new_library_path + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							saved = true;
						}
					}
					catch{}

                    prj._f1e63_ = old_project_changed;
					// The bar is set to 100 before closing, even when the write failed.
					progressDialog.SetValue(100);
					progressDialog.Close();
					_f1aeb_();

					// Only a successful write leads to this question, and only Yes adds the
					// library tab.
					if (saved && this._fd00_(SharedResources.TransProg("~QuestionAddNewLibraryToLibraryWindow"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						libraryWindow.AddLibraryTab(new_library_path);
					}
				}
				else
				{
					// The cancel path disposes the dialog as well.
					df.Dispose();
				}
			}
            catch { }
		}

		/// <summary>
		/// Checking this button clears the other two left buttons, hides every other form in the
		/// left panel _f3cd_ and shows libraryWindow at the stored left width. Unchecking it
		/// collapses the panel.
		/// </summary>
		private void LeftLibraryButton_CheckedChanged(object sender, EventArgs e)
		{
			if (LeftLibraryButton.Checked)
			{
				// The siblings are cleared before the panel is sized. When a sibling's handler
				// runs its unchecked branch, which calls PanelShow with 0, the PanelShow call
				// below reopens the panel afterwards.
				LeftCircuitButton.Checked = false;
				_f2279_.Checked = false;

				foreach (Form frm in _f3cd_.Controls)
				{
					if (frm != libraryWindow)
					{
						frm.Hide();
					}
				}

				// The width is clamped to at least 1, so this branch never passes 0, the value the
				// else branch uses to close the panel; a stored 0 becomes 1, while 250 stays 250.
				_f1b6a_ = Math.Max(1, _f1b6a_);
				libraryWindow.Show();
				libraryWindow.Width = _f1b6a_;
				PanelShow(_f1b6a_, _f3cd_);
			}
			else
			{
				try
				{
					// Removing the hover handler stops hovering from reopening the panel once the
					// button is off.
					LeftLibraryButton.MouseHover -= LeftLibraryButton_MouseHover;
				}
				catch{}

				PanelShow(0, _f3cd_);
			}

			_f1aeb_();
		}

		/// <summary>
		/// Hover preview: it shows libraryWindow at the stored width only while neither sibling
		/// button is checked, and it does not change any Checked state or the stored width.
		/// </summary>
		private void LeftLibraryButton_MouseHover(object sender, EventArgs e)
		{
			if (!LeftCircuitButton.Checked && !_f2279_.Checked)
			{
				foreach (Form frm in _f3cd_.Controls)
				{
					if (frm != libraryWindow)
					{
						frm.Hide();
					}
				}

				libraryWindow.Show();
				PanelShow(_f1b6a_, _f3cd_);
			}
		}

		/// <summary>
		/// The handler is removed before it is added, so at most one subscription exists however
		/// often this runs; `+=` alone would add a duplicate each time.
		/// </summary>
		private void LeftLibraryButton_AttachHover(object sender, EventArgs e)
		{
			try
			{
				LeftLibraryButton.MouseHover -= LeftLibraryButton_MouseHover;
			}
			catch{}

			LeftLibraryButton.MouseHover += LeftLibraryButton_MouseHover;
		}

		/// <summary>
		/// Same steps as the library button, for form _f1a93_ and the left buttons.
		/// </summary>
		private void LeftCircuitButton_CheckedChanged(object sender, EventArgs e)
		{
			if (LeftCircuitButton.Checked)
			{
				LeftLibraryButton.Checked = false;
				_f2279_.Checked = false;

				foreach (Form frm in _f3cd_.Controls)
				{
					if (frm != _f1a93_)
					{
						frm.Hide();
					}
				}

				_f1b6a_ = Math.Max(1, _f1b6a_);
				_f1a93_.Show();
				_f1a93_.Width = _f1b6a_;
				PanelShow(_f1b6a_, _f3cd_);
			}
			else
			{
				try
				{
					LeftCircuitButton.MouseHover -= LeftCircuitButton_MouseHover;
				}
				catch{}

				PanelShow(0, _f3cd_);
			}

			_f1aeb_();
		}

		/// <summary>
		/// Hover preview of _f1a93_, shown only while neither other left button is checked.
		/// </summary>
		private void LeftCircuitButton_MouseHover(object sender, EventArgs e)
		{
			if (!LeftLibraryButton.Checked && !_f2279_.Checked)
			{
				foreach (Form frm in _f3cd_.Controls)
				{
					if (frm != _f1a93_)
					{
						frm.Hide();
					}
				}

				_f1a93_.Show();
				PanelShow(_f1b6a_, _f3cd_);
			}
		}

		private void LeftCircuitButton_AttachHover(object sender, EventArgs e)
		{
			try
			{
				LeftCircuitButton.MouseHover -= LeftCircuitButton_MouseHover;
			}
			catch{}

			LeftCircuitButton.MouseHover += LeftCircuitButton_MouseHover;
		}

		/// <summary>
		/// The button tested here is _f2279_. When _f1a94_ is null the whole handler does nothing,
		/// including the trailing _f1aeb_ call.
		/// </summary>
		private void LeftRlaButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_f1a94_ != null)
			{
				if (_f2279_.Checked)
				{
					LeftLibraryButton.Checked = false;
					LeftCircuitButton.Checked = false;

					foreach (Form frm in _f3cd_.Controls)
					{
						if (frm != _f1a94_)
						{
							frm.Hide();
						}
					}

					_f1b6a_ = Math.Max(1, _f1b6a_);
					_f1a94_.Show();
					_f1a94_.Width = _f1b6a_;
					PanelShow(_f1b6a_, _f3cd_);
				}
				else
				{
					try
					{
						_f2279_.MouseHover -= LeftRlaButton_MouseHover;
					}
					catch{}

					PanelShow(0, _f3cd_);
				}

				_f1aeb_();
			}
		}

		/// <summary>
		/// Hover preview of _f1a94_, guarded against a null form like the other _f1a94_ handlers.
		/// </summary>
		private void LeftRlaButton_MouseHover(object sender, EventArgs e)
		{
			if (_f1a94_ != null && !LeftLibraryButton.Checked && !LeftCircuitButton.Checked)
			{
				foreach (Form frm in _f3cd_.Controls)
				{
					if (frm != _f1a94_)
					{
						frm.Hide();
					}
				}

				_f1a94_.Show();
				PanelShow(_f1b6a_, _f3cd_);
			}
		}

		/// <summary>
		/// Without _f1a94_ no hover handler is attached.
		/// </summary>
		private void LeftRlaButton_AttachHover(object sender, EventArgs e)
		{
			if (_f1a94_ != null)
			{
				try
				{
					_f2279_.MouseHover -= LeftRlaButton_MouseHover;
				}
				catch{}

				_f2279_.MouseHover += LeftRlaButton_MouseHover;
			}
		}

		/// <summary>
		/// Mirrors the left-side handler on the right panel _fd08_, using the separate right width
		/// _f1b6b_ and the right buttons.
		/// </summary>
		private void RightLibraryButton_CheckedChanged(object sender, EventArgs e)
		{
			if (RightLibraryButton.Checked)
			{
				RightCircuitButton.Checked = false;
				RightRlaButton.Checked = false;

				foreach (Form frm in _fd08_.Controls)
				{
					if (frm != libraryWindow)
					{
						frm.Hide();
					}
				}

				_f1b6b_ = Math.Max(1, _f1b6b_);
				libraryWindow.Show();
				libraryWindow.Width = _f1b6b_;
				PanelShow(_f1b6b_, _fd08_);
			}
			else
			{
				try
				{
					RightLibraryButton.MouseHover -= RightLibraryButton_MouseHover;
				}
				catch{}

				PanelShow(0, _fd08_);
			}

			_f1aeb_();
		}

		private void RightLibraryButton_MouseHover(object sender, EventArgs e)
		{
			if (!RightCircuitButton.Checked && !RightRlaButton.Checked)
			{
				foreach (Form frm in _fd08_.Controls)
				{
					if (frm != libraryWindow)
					{
						frm.Hide();
					}
				}

				libraryWindow.Show();
				PanelShow(_f1b6b_, _fd08_);
			}
		}

		private void RightLibraryButton_AttachHover(object sender, EventArgs e)
		{
			try
			{
				RightLibraryButton.MouseHover -= RightLibraryButton_MouseHover;
			}
			catch{}

			RightLibraryButton.MouseHover += RightLibraryButton_MouseHover;
		}

		/// <summary>
		/// Right-side counterpart of the left circuit handler for _f1a93_.
		/// </summary>
		private void RightCircuitButton_CheckedChanged(object sender, EventArgs e)
		{
			if (RightCircuitButton.Checked)
			{
				RightLibraryButton.Checked = false;
				RightRlaButton.Checked = false;

				foreach (Form frm in _fd08_.Controls)
				{
					if (frm != _f1a93_)
					{
						frm.Hide();
					}
				}

				_f1b6b_ = Math.Max(1, _f1b6b_);
				_f1a93_.Show();
				_f1a93_.Width = _f1b6b_;
				PanelShow(_f1b6b_, _fd08_);
			}
			else
			{
				try
				{
					RightCircuitButton.MouseHover -= RightCircuitButton_MouseHover;
				}
				catch{}

				PanelShow(0, _fd08_);
			}

			_f1aeb_();
		}

		private void RightCircuitButton_MouseHover(object sender, EventArgs e)
		{
			if (!RightLibraryButton.Checked && !RightRlaButton.Checked)
			{
				foreach (Form frm in _fd08_.Controls)
				{
					if (frm != _f1a93_)
					{
						frm.Hide();
					}
				}

				_f1a93_.Show();
				PanelShow(_f1b6b_, _fd08_);
			}
		}

		private void RightCircuitButton_AttachHover(object sender, EventArgs e)
		{
			try
			{
				RightCircuitButton.MouseHover -= RightCircuitButton_MouseHover;
			}
			catch{}

			RightCircuitButton.MouseHover += RightCircuitButton_MouseHover;
		}

		/// <summary>
		/// Has the help callback's shape for the wizard below and forwards only the topic, with
		/// this form as owner.
		/// </summary>
		private void OpenHelp(string lang, string topic)
		{
			SharedResources.OpenHelp(this, topic);
		}

		private void ActivationWizardMenu_Click(object sender, EventArgs e)
		{
            StartActivationWizard(true);
		}

		/// <summary>
		/// With call_dll true the wizard runs in-process; otherwise the named executable is
		/// searched for and started.
		/// </summary>
		public bool StartActivationWizard(bool call_dll)
		{
			return StartLicenseTool(call_dll, "CodemeterActivationWizard.exe");
		}

        public bool StartLicenseManager(bool call_dll)
        {
            // The license manager executable is tried first, without the in-process path. Because
            // of `||`, the activation wizard starts only when that launch returns false.
            return StartLicenseTool(false, "LicenseManager.exe") || StartActivationWizard(call_dll);
        }

		/// <summary>
		/// Returns true when the in-process wizard has been shown or an external process started,
		/// and false when no executable is found, the start fails or anything throws.
		/// </summary>
		public bool StartLicenseTool(bool call_dll, string exe_name)
		{
			try
			{
				if (call_dll)
				{
					using (VellaZo.WizardFrame wf = new VellaZo.WizardFrame())
					{
						wf.StartLang = SharedResources.language_program;
						wf.HelpDelegate = OpenHelp;

						wf.StartPosition = FormStartPosition.CenterScreen;
						wf.TopMost = true;
						// ShowDialog blocks until the wizard closes; true is returned whatever the
						// dialog result.
						wf.ShowDialog();

						return true;
					}
				}
				else
				{
					// The current directory is saved because it is switched to the executable's
					// folder for the launch and must be put back afterwards.
					string current_dir = Directory.GetCurrentDirectory();
					bool result = false;

					try
					{
						// Search order: the application's folder, then the current directory, then
						// SharedResources.bin_path.
						string exe_path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), exe_name);

						if (!File.Exists(exe_path))
						{
							exe_path = Path.Combine(Directory.GetCurrentDirectory(), exe_name);
						}

						if (!File.Exists(exe_path))
						{
							exe_path = Path.Combine(SharedResources.bin_path, exe_name);
						}

						if (File.Exists(exe_path))
						{
							// The child process starts with this directory as its working
							// directory, since no other WorkingDirectory is set.
							Directory.SetCurrentDirectory(Path.GetDirectoryName(exe_path));

							// The program language is passed as the only command-line argument,
							// and a positive process Id counts as a successful start.
							if (Process.Start(new ProcessStartInfo(exe_path) { Arguments = SharedResources.language_program }).Id > 0)
							{
								result = true;
							}
						}
					}
					catch{}

					// This restore runs even after an exception in the inner try, which the inner
					// catch absorbs.
					Directory.SetCurrentDirectory(current_dir);
					return result;
				}
			}
			catch{}

			return false;
		}

		/// <summary>
		/// Right-side counterpart of the _f2279_ handler, also guarded by a null _f1a94_.
		/// </summary>
		private void RightRlaButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_f1a94_ != null)
			{
				if (RightRlaButton.Checked)
				{
					RightLibraryButton.Checked = false;
					RightCircuitButton.Checked = false;

					foreach (Form frm in _fd08_.Controls)
					{
						if (frm != _f1a94_)
						{
							frm.Hide();
						}
					}

					// Here the width is clamped to at least 2, not 1.
					_f1b6b_ = Math.Max(2, _f1b6b_);
					_f1a94_.Show();
					_f1a94_.Width = _f1b6b_;
					PanelShow(_f1b6b_, _fd08_);
				}
				else
				{
					try
					{
						RightRlaButton.MouseHover -= RightRlaButton_MouseHover;
					}
					catch{}

					PanelShow(0, _fd08_);
				}

				_f1aeb_();
			}
		}

		private void RightRlaButton_MouseHover(object sender, EventArgs e)
		{
			if (_f1a94_ != null && !RightLibraryButton.Checked && !RightCircuitButton.Checked)
			{
				foreach (Form frm in _fd08_.Controls)
				{
					if (frm != _f1a94_)
					{
						frm.Hide();
					}
				}

				_f1a94_.Show();
				PanelShow(_f1b6b_, _fd08_);
			}
		}

		private void RightRlaButton_AttachHover(object sender, EventArgs e)
		{
			if (_f1a94_ != null)
			{
				try
				{
					RightRlaButton.MouseHover -= RightRlaButton_MouseHover;
				}
				catch{}

				RightRlaButton.MouseHover += RightRlaButton_MouseHover;
			}
		}

		/// <summary>
		/// A form whose left edge lies more than 5 pixels left of its panel, or whose right edge
		/// extends past the panel, is undocked. A floating form is docked to whichever side panel's
		/// screen range it overlaps. The saved location and size for the LibraryWindow, _c113_ and ObjectBrowserForm
		/// forms are updated only on the floating path, because the docked branches return early.
		/// </summary>
		public void DockToolForm(Form form)
		{
			Point pt = form.Location;

			if (form.Parent == _f3cd_)
			{
				// These checks use coordinates relative to the panel. For example, with a panel
				// 300 wide, a form at X=100 that is 250 wide ends at 350 and is detached.
				if (pt.X < -5 || pt.X + form.Width > _f3cd_.Width)
				{
					DetachChildForm(form, (Panel)form.Parent);
					return;
				}
				else
				{
					ShowChildForm(form, _f3cd_);
					return;
				}
			}
			else if (form.Parent == _fd08_)
			{
				if (pt.X < -5 || pt.X + form.Width > _fd08_.Width)
				{
					DetachChildForm(form, (Panel)form.Parent);
					return;
				}
				else
				{
					ShowChildForm(form, _fd08_);
					return;
				}
			}
			else
			{
				// For a floating form, its Location is compared with this frame's Location. The
				// left range runs from Location.X to Location.X plus the left panel width, and the
				// right range covers the last _fd08_.Width pixels of the frame. The left range is
				// tested first, so a form overlapping both docks left. For example, a frame at X=0
				// that is 1000 wide with 200-wide panels gives 0..200 and 800..1000.
				if ((pt.X + form.Width) >= (Location.X) &&
                    pt.X <= (Location.X + _f3cd_.Width))
				{
					ShowChildForm(form, _f3cd_);
				}
				else if ((pt.X + form.Width) >= (Location.X + Size.Width - _fd08_.Width) &&
                    pt.X <= (Location.X + Size.Width))
				{
					ShowChildForm(form, _fd08_);
				}
				else if (form.Parent is Panel)
				{
					// A floating form that overlaps neither range but is still inside some other
					// Panel is detached from it.
					DetachChildForm(form, (Panel)form.Parent);
				}
			}

			// The three type tests are independent; a form that matches none is only repainted.
			if (form is LibraryWindow)
			{
				_f1aa9_._f233e_ = form.Location;
				_f1aa9_._f233f_ = form.Size;
			}

			if (form is ProjectForm)
			{
				_f1aa9_._f2343_ = form.Location;
				_f1aa9_._f2344_ = form.Size;
			}

			if (form is ObjectBrowserForm)
			{
				_f1aa9_._f25bc_ = form.Location;
				_f1aa9_._f25bd_ = form.Size;
			}

			// Invalidate followed by Update forces an immediate repaint instead of waiting for the
			// message queue.
			form.Invalidate();
			form.Update();
		}

		/// <summary>
		/// The circuit comes from the active drawing view _f1aca_ when one exists; only without a
		/// view is the active MDI child _f1a93_ used. A view whose circuit is null does not fall
		/// back to _f1a93_.
		/// </summary>
		private void CircuitPaperSize_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				try
				{
					FTCircuit circ = _f1aca_._fdac_;

					if (circ != null)
					{
						// The default view is captured before the dialog opens. If the dialog
						// changed it, the drawing view is switched: Standard maps to view kind 0,
						// any other value to 1.
						FTCircuit.DefaultView dview = circ._f2ed9_;

						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabPaperSize);

						if (circ._f2ed9_ != dview)
						{
							// The second argument is false here, while the drawing-frame and
							// language handlers pass true.
							_f1aca_.SwitchView((DrawingView.ViewKind)((circ._f2ed9_ == FTCircuit.DefaultView.Standard) ? 0 : 1), false);
						}
					}
				}
				catch{}
			}

			else if (ActiveMdiChild == _f1a93_)
			{
				try
				{
					FTCircuit circ = _f1a93_._f244f_;

					if (circ != null)
					{
						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabPaperSize);
					}
				}
				catch{}
			}
		}

		/// <summary>
		/// Same flow as the paper size handler, opening the drawing frame tab.
		/// </summary>
		private void CircuitDrawingFrame_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				try
				{
					FTCircuit circ = _f1aca_._fdac_;

					if (circ != null)
					{
						FTCircuit.DefaultView dview = circ._f2ed9_;

						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabDrawingFrame);

						if (circ._f2ed9_ != dview)
						{
							_f1aca_.SwitchView((DrawingView.ViewKind)((circ._f2ed9_ == FTCircuit.DefaultView.Standard) ? 0 : 1), true);
						}
					}
				}
				catch{}
			}

			else if (ActiveMdiChild == _f1a93_)
			{
				try
				{
					FTCircuit circ = _f1a93_._f244f_;

					if (circ != null)
					{
						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabDrawingFrame);
					}
				}
				catch{}
			}
		}

		/// <summary>
		/// Same flow again, opening the language tab.
		/// </summary>
		private void CircuitLanguage_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				try
				{
					FTCircuit circ = _f1aca_._fdac_;

					if (circ != null)
					{
						FTCircuit.DefaultView dview = circ._f2ed9_;
						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabLanguage);

						if (circ._f2ed9_ != dview)
						{
							_f1aca_.SwitchView((DrawingView.ViewKind)((circ._f2ed9_ == FTCircuit.DefaultView.Standard) ? 0 : 1), true);
						}
					}
				}
				catch{}
			}

			else if (ActiveMdiChild == _f1a93_)
			{
				try
				{
					FTCircuit circ = _f1a93_._f244f_;

					if (circ != null)
					{
						OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabLanguage);
					}
				}
				catch{}
			}
		}

		/// <summary>
		/// Opens the project properties dialog on the representation tab for the project's
		/// circuit_tree root; a null project or tree does nothing.
		/// </summary>
		public void ShowProjectRepresentation(FTProject prj)
		{
			try
			{
				if ((prj != null) && (prj.circuit_tree != null))
				{
					_f1dd6_(prj, prj.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab.TabRepresentation, this);
				}
			}
			catch{}
		}

		/// <summary>
		/// This handler and the two below open the same dialog for the current project _f1a5f_,
		/// each on a different tab.
		/// </summary>
		private void ProjectDrawingFrame_Click(object sender, EventArgs e)
		{
			try
			{
				if ((_f1a5f_ != null) && (_f1a5f_.circuit_tree != null))
				{
					_f1dd6_(_f1a5f_, _f1a5f_.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab.TabDrawingFrame, this);
				}
			}
			catch{}
		}

		private void ProjectProperties_Click(object sender, EventArgs e)
		{
			try
			{
				if (_f1a5f_ != null && _f1a5f_.circuit_tree != null)
				{
					_f1dd6_(_f1a5f_, _f1a5f_.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab._e81_, this);
				}
			}
			catch{}
		}

		private void ProjectLanguage_Click(object sender, EventArgs e)
		{
			try
			{
				if (_f1a5f_ != null && _f1a5f_.circuit_tree != null)
				{
					_f1dd6_(_f1a5f_, _f1a5f_.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab.TabLanguage, this);
				}
			}
			catch{}
		}

		#region About
		/// <summary>
		/// The title combines the translated menu text with the installed version text from
		/// _c8d_._fce1_(); the app name with Application.ProductVersion is passed as a further
		/// text.
		/// </summary>
		private void VersionHistory_Click(object sender, EventArgs e)
		{
			try
			{
				ShowUpdateMessageBox(SharedResources.TransProg("~MenuItemVersionHistory") + " (" + SharedResources.TransProg("~LabelInstalledVersion") + ": " + _c8d_._fce1_() + ")", "", AppName + " " + Application.ProductVersion, MessageBoxButtons.OK, true);
			}
			catch{}
		}
		#endregion

		#region Thread queries

		/// <summary>
		/// Runs on the worker thread. The array layout must match the one built in CheckDrawing:
		/// components, circuit, page size, then project or null. This path uses default
		/// DesignCheckSettings, unlike the inline path, which enables every entry.
		/// </summary>
		private void CheckWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = sender as BackgroundWorker;

			try
			{
				object[] args = (object[])e.Argument;
				FTCircuit.ComponentList<FTComponent> component_list = (FTCircuit.ComponentList<FTComponent>)args[0];
				FTCircuit circuit = (FTCircuit)args[1];
				SizeD ds_list = (SizeD)args[2];
				FTProject prj = (FTProject)args[3];

				FTCircuit.RunDesignChecks(component_list, circuit, _f401_, ds_list, prj, new FTCircuit.DesignCheckSettings(), bw);
			}
			catch { }
		}

		/// <summary>
		/// A cancelled run leaves the dialog alone; otherwise the wait dialog _f1a89_ that
		/// CheckDrawing passes to _f1e8a_ is closed with OK.
		/// </summary>
		private void CheckWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				return;
			}

			if (_f1a89_ != null)
			{
				_f1a89_.DialogResult = DialogResult.OK;
				_f1a89_.Close();
			}
		}

		#region AddProjectEx
		/// <summary>
		/// Each branch replaces Args[0] with its result and stores the same array in e.Result.
		/// RunInBackgroundWithWait returns Args[0] from its own reference to this array, so the
		/// caller sees the replaced value.
		/// </summary>
		private void WaitWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = sender as BackgroundWorker;
			object[] Args = e.Argument as object[];

			try
			{
				// Load layout: [1] is the file name and [2] the warnings list. The delegate may
				// change the name through ref, and the name, the circuit and the warnings are all
				// copied back.
				if (Args[0] is LoadFileDelegate)
				{
					string file_name = Args[1] as string;
					List<_sc_> only_selected_warnings2 = Args[2] as List<_sc_>;
					FTCircuit circuit = ((LoadFileDelegate)Args[0])(ref file_name, out only_selected_warnings2);

					if (!e.Cancel)
					{
						Args[0] = circuit;
						Args[1] = file_name;
						Args[2] = only_selected_warnings2;

						e.Result = Args;
					}
				}
				else if (Args[0] is AddProjectDelegate)
				{
					// Add-project layout: [1] file names, [2] project, [3] tree node, [4] int, [5]
					// bool. A missing or mistyped [4] or [5] makes the cast throw, which the catch
					// turns into a cancel.
					string[] file_names = Args[1] as string[];
					FTProject prj = Args[2] as FTProject;
					FTTreeNode node = Args[3] as FTTreeNode;
					int SPLOT_version = (int)Args[4];
					bool AdjustTextPosition = (bool)Args[5];
					bool ret = ((AddProjectDelegate)Args[0])(file_names, prj, node, SPLOT_version, AdjustTextPosition);

					if (!e.Cancel)
					{
						Args[0] = ret;
						e.Result = Args;
					}
				}
				else if (Args[0] is RLA.WaitForRLAInfoDelegate)
				{
					// This and the later waiting branches pass the worker to the delegate. A null
					// result marks the work cancelled, so the caller receives null.
					string result = ((RLA.WaitForRLAInfoDelegate)Args[0])(bw);

					if (result != null)
					{
						Args[0] = result;
						e.Result = Args;
					}
					else
					{
						e.Cancel = true;
					}
				}
				else if (Args[0] is WaitForTeldevelDelegate)
				{
					int type = (int)Args[1];
					string code = (string)Args[2];
					string result = ((WaitForTeldevelDelegate)Args[0])(type, code, bw);
				
					if (result != null)
					{
						Args[0] = result;
						e.Result = Args;
					}
					else
					{
						e.Cancel = true;
					}
				}
				else if (Args[0] is WaitForGetLicenseInfoDelegate)
				{
					var safenet_info_changed_dlg = (_c273_._f45f8_)Args[1];
					var safenet_info_lost_dlg = (_c273_._f45f9_)Args[2];
					int[] result = ((WaitForGetLicenseInfoDelegate)Args[0])(safenet_info_changed_dlg, safenet_info_lost_dlg, bw);

					if (result != null)
					{
						Args[0] = result;
						e.Result = Args;
					}
					else
					{
						e.Cancel = true;
					}
				}
				else if (Args[0] is WaitForGetTeldevelInfoDelegate)
				{
					_c273_._f45f9_ cm_info_lost_dlg = (_c273_._f45f9_)Args[1];
					int[] result = ((WaitForGetTeldevelInfoDelegate)Args[0])(cm_info_lost_dlg, bw);

					if (result != null)
					{
						Args[0] = result;
						e.Result = Args;
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
			catch
			{
				// Any exception cancels, which the completion handler turns into a Cancel dialog
				// result.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// RunWorkerCompleted is posted to the UI thread, which stays inside
		/// RunInBackgroundWithWait until ShowDialog starts pumping messages. For work started
		/// there, _f1a86_ is therefore already assigned when this runs, and closing it ends that
		/// ShowDialog.
		/// </summary>
		private void WaitWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (_f1a86_ != null)
			{
				if (e.Cancelled)
				{
					_f1a86_.DialogResult = DialogResult.Cancel;
				}
				else
				{
					_f1a86_.DialogResult = DialogResult.OK;
				}
				_f1a86_.Close();
			}
		}

		/// <summary>
		/// Returns the worker's result from Args[0] after an OK close. It returns null when the
		/// worker is already busy, when the dialog closes without OK (Cancel button or cancelled
		/// work) or when anything throws.
		/// </summary>
		public object RunInBackgroundWithWait(object[] Args, bool cancel_button, bool topmost, string title)
		{
            try
			{
				lock (_f1b36_)
				{
					if (!_f1b36_.IsBusy)
					{
						_f1b36_.RunWorkerAsync(Args);
                        _f1a86_ = new PleaseWaitForm(SharedResources.TransProg(title), topmost, null);
						// cancel_button decides whether the user can end the wait early.
						_f1a86_.buttonCancel.Enabled = cancel_button;

						DialogResult dialog_result = _f1a86_.ShowDialog(this);
						// The field is cleared once the dialog has returned, so a later completion
						// does not touch a closed form.
						_f1a86_ = null;

						if (dialog_result != DialogResult.OK)
						{
							// CancelAsync only requests cancellation; the running delegate learns
							// of it through the worker it was given.
							_f1b36_.CancelAsync();
							return null;
						}
						else
						{
							return Args[0];
						}
					}
				}
			}
			catch
			{
			}

			return null;
		}
		#endregion

		#endregion

		/// <summary>
		/// Returns true after warnings are shown (accepted or dismissed), for a null circuit, or
		/// when the large-drawing path stops early, and false when no warnings are found or
		/// anything throws. cancel becomes true only when the warning dialog is dismissed or an
		/// exception occurs.
		/// </summary>
		private bool CheckDrawing(FTCircuit circ, bool only_selected_warnings, bool show_no_warning_message, bool only_fatals, out bool cancel)
		{
			try
			{
				cancel = false;

				if (circ != null)
				{
					FTProject prj = _f1456_(circ);
					bool is_project = (prj != null) && (prj.circuit_tree != null);
                    this.Update();

                    // Drawings with 500 or more components, or projects whose circuit_tree._f435e_()
                    // array holds 500 or more entries, are checked on the _f1b35_ worker behind
                    // the _f1a89_ wait dialog; smaller drawings are checked inline on the UI
                    // thread with a fresh DesignCheckSettings whose entries are all marked selected.
                    if (circ.Components.Count >= 500 || ( is_project && prj.circuit_tree._f435e_() != null && prj.circuit_tree._f435e_().Length >= 500 ))
                    {
                        // If an earlier check is still running and _f1e8a_ returns false, that
                        // check is cancelled and true is returned with cancel false, without any
                        // warnings being counted.
                        if (_f1b35_.IsBusy && !_f1e8a_(ref _f1a89_))
                        {
                            _f1b35_.CancelAsync();
                            return true;
                        }

                        // _f2f44_(false) is paired with _f2f46_ on both exits of this block, and
                        // the pairing must be kept when either exit is changed.
                        circ._f2f44_(false);
                        // The element order must match the casts in CheckWorker_DoWork.
                        _f1b35_.RunWorkerAsync(new object[] { circ.Components, circ, circ._f26b1_.GetPageSize(), (is_project ? prj : null) });

                        if (!_f1e8a_(ref _f1a89_))
                        {
                            _f1b35_.CancelAsync();
                            circ._f2f46_();
                            return true;
                        }

                        circ._f2f46_();
                    }
                    else
                    {					
					    // The inline path enables every entry and passes no worker.
					    FTCircuit.DesignCheckSettings ds_list = new FTCircuit.DesignCheckSettings();

					    foreach (FTCircuit.DesignCheck ws in ds_list._f3289_)
					    {
						    ws.enabled = true;
					    }

					    FTCircuit.RunDesignChecks(circ.Components, circ, _f401_, circ._f26b1_.GetPageSize(), (is_project ? prj : null), ds_list, null);
					}

					// The views are repainted after the checks, before the counting below.
					InvalidateAllViews(circ, false);

					// Every warning entry in _f1aa9_._f1753_ is recounted from zero: the component
					// flag, each connector's flag and each connected line's flag add one each.
					// With only_selected_warnings set, entries whose enabled is false stay at
					// zero.
					foreach (FTCircuit.DesignCheck ws in _f1aa9_._f1753_._f3289_)
					{
						ws.count = 0;

						// For example, a component with its flag set, two flagged connectors and
						// one flagged line adds 4 to that entry. The counts use the settings in
						// _f1aa9_._f1753_, not the ds_list built for the inline run.
						foreach (FTComponent comp in circ.Components)
						{
							if (!only_selected_warnings || ws.enabled)
							{
								if (ws.comp_state != FTComponent.ComponentGraphics.SpecialState.None && comp.GraphProps._f352d_(ws.comp_state))
								{
									ws.count++;
								}
							}
							foreach (FTConnector conn in comp.GetAllConnectors())
							{
								if (!only_selected_warnings || ws.enabled)
								{
									if (ws.con_state != FTConnector.ConnectorGraphics.SpecialState.None && conn.GraphProps._f352d_(ws.con_state))
									{
										ws.count++;
									}
								}
								if (!only_selected_warnings || ws.enabled)
								{
									if (ws.line_state != FTLine.LineGraphics.SpecialState.None && conn.line != null && conn.line.GraphProps._f352d_(ws.line_state))
									{
										ws.count++;
									}
								}
							}
						}
					}

					// A single entry with a count above zero is enough to show the dialog.
					bool HasWarnings = false;

					foreach (FTCircuit.DesignCheck ws in _f1aa9_._f1753_._f3289_)
					{
						if (ws.count > 0)
						{
							HasWarnings = true;
							break;
						}
					}

					if (HasWarnings)
					{
						// When the checked circuit is not the one in the active view, ShowCircuit is
						// called before the warning dialog opens.
						if (circ != _f1aca_._fdac_)
						{
							ShowCircuit(circ);
						}
						// The dialog receives the settings object with the fresh counts; any entry
						// it leaves enabled feeds the masks below.
						DrawingCheckDialog efrm = new DrawingCheckDialog(_f1aa9_._f1753_);

						if (efrm.ShowDialog() == DialogResult.OK)
						{
							// When _f1aa9_._f2300_ is set, the circuit is only marked changed and
							// no masks are applied.
							if (_f1aa9_._f2300_)
							{
								circ.SetChangedFlag();
							}
							else
							{
								// The comp_state, con_state and line_state values of the selected entries
								// are ORed into three masks. Components receive the first mask,
								// connectors the second and lines the third. For example, values 1
								// and 4 give a mask of 5.
								int fatal_mask = 0;
								int critical_mask = 0;
								int other_mask = 0;

								foreach (FTCircuit.DesignCheck ws in _f1aa9_._f1753_._f3289_)
								{
									if (ws.enabled)
									{
										fatal_mask |= (int)ws.comp_state;
										critical_mask |= (int)ws.con_state;
										other_mask |= (int)ws.line_state;
									}
								}

								foreach (FTComponent comp in circ.Components)
								{
									// Every component and connector gets its mask, and a line gets
									// its mask only when the connector has one.
									comp.GraphProps._f3531_(fatal_mask);

									foreach (FTConnector conn in comp.GetAllConnectors())
									{
										conn.GraphProps._f3531_(critical_mask);

										if (conn.line != null)
										{
											conn.line.GraphProps._f3531_(other_mask);
										}
									}
								}
							}

							InvalidateAllViews(circ, false);
						}
						else
						{
							// Dismissing the dialog sets cancel but still returns true.
							cancel = true;
						}
					}
					else
					{
						if (show_no_warning_message)
						{
							this._fd00_(SharedResources.TransProg("~MessageNoDrawingWarning"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						// With no warnings the method returns false and cancel stays false.
						return false;
					}
				}
				return true;
			}
			catch
			{}

			// Reached only through the catch.
			cancel = true;
			return false;
		}

		/// <summary>
		/// Checks the active view's circuit and reports when there are no warnings; the result and
		/// cancel are not used.
		/// </summary>
		private void CheckDrawingButton_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null)
			{
				try
				{
					CheckDrawing(_f1aca_._fdac_, false, true, false, out bool cancel);
				}
				catch { }
			}
		}

		private void CheckDrawingMenu_Click(object sender, EventArgs e)
		{
			CheckDrawingButton_Click(sender, e);
		}
		/// <summary>
		/// The wait dialog of RunInBackgroundWithWait: non-null only while that dialog is open, and
		/// read by WaitWorker_RunWorkerCompleted.
		/// </summary>
		private PleaseWaitForm _f1a86_;
	}
}
