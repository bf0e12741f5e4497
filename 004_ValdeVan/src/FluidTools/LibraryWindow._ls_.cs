using ValdeVan.FluidTools.Config.Controls;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace FluidTools
{
public partial class
LibraryWindow :
Form
{
	private static bool
	_f12db_ =
	false;

	public class
	_c19_ :
	Panel
	{
		public
		_c19_()
		{
			SetStyle
			(
				ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,
				true
			);

			UpdateStyles();
		}

		public void
		_fe7b_
		(
			MouseEventArgs	e
		)
		{
			// Any exception from the form's handlers is swallowed, so scrolling falls back to the
			// panel's default behaviour.
			try
			{
				if(Parent is LibraryWindow)
				{
					LibraryWindow	f =
					(LibraryWindow)Parent;
					// A top-level form gets the wheel event itself; an embedded form passes it to
					// its child handler. If either one reports it handled, the panel's own
					// scrolling is skipped.
					if(f.Parent == null)
					{
						if(f._fe7b_(e))
						{
							return;
						}
					}
					else
					{
						if
						(
							f.mainFrame.
							ZoomChildFormOnMouseWheel(e)
						)
						{
							return;
						}
					}
				}
			}
			catch
			{
			}

			base.OnMouseWheel(e);
		}

		protected override void
		OnMouseWheel
		(
			MouseEventArgs	e
		)
		{
			_fe7b_(e);
		}

		protected override void
		WndProc
		(
			ref Message	m
		)
		{
			// While the shared static flag is set, every message to every panel of this type is
			// dropped, including paint and input, and not even the default processing runs.
			if(_f12db_)
			{
				return;
			}

			base.WndProc(ref m);

			// 526 is WM_POINTERHWHEEL in the window-message range; the base handler runs first,
			// then the result is forced to 1 so the horizontal wheel message counts as handled.
			if(m.Msg == 526)
			{
				m.Result = new IntPtr(1);
			}
		}
	}

	public class
	_ca6_ :
	Panel
	{
		protected override CreateParams
		CreateParams
		{
			get
			{
				CreateParams	result =
				base.CreateParams;

				// 32 is WS_EX_TRANSPARENT: the panel is painted after its siblings, so what lies
				// beneath shows through it.
				result.ExStyle |= 32;

				return result;
			}
		}

		/// <summary>
		/// Left empty on purpose; painting a background would cover the content that the
		/// transparent style leaves visible.
		/// </summary>
		protected override void
		OnPaintBackground
		(
			PaintEventArgs	e
		)
		{
		}
	}

	private class
	_ca7_
	{
		public int						_f1330_;
		public int						_f1331_;

		public FTProject				prj;

		public int						_f1332_;

		public XMLInOut.ProgressCounter
		_f1333_;

		public FTKB						_f132f_;

		public AutoResetEvent			_f132e_ =
		new AutoResetEvent(false);

		public byte[]					ms;

		public string					filename;

		public bool						_f1325_;
	}

	private static Color
	_f130c_ =
	Color.FromArgb
	(
		255,
		0x00,
		0x91,
		0xdc
	);

	public struct
	_s8_
	{
		public
		_s8_
		(
			string					_file_name,
			string					_domain,
			string					_fd_main,
			int						_build,
			int						_pneu_ident,
			FTCircuit.ComponentList<FTComponent>
			_comps	=	null
		)
		{
			file_name	=	_file_name;
			domain		=	_domain;
			fd_main		=	_fd_main;
			build		=	_build;
			_f13db_		=	_pneu_ident;
			comps		=	_comps;
		}

		public string					file_name;
		public string					domain;
		public string					fd_main;
		public int						build;
		public int						_f13db_;

		public FTCircuit.ComponentList
		<FTComponent>					comps;
	}

	private enum
	EditMode
	{
		NormalMode		= 0,
		_e12_	= 1,
		_e13_	= 2,
		_e15_	= 3,
		_e19_		= 4,
		_e59_	= 5,
	}

	public
		delegate void
		SetProgressBarValueDelegate
		(
			int		val
		);

	static char[]
	_f147f_ =
	new char[]
	{
		' ',
		';',
		',',
		'\t',
		'-',
		'.',
		'*',
		'/',
		'(',
		')',
		'[',
		']',
	};

	private static bool
	adv
	(
		FTComponent		c,
		object				obj,
		ref gc	a
	)
	{
		try
		{
			// The type to match is passed boxed as an object and cast to Type; a null or non-Type
			// argument throws and the method returns false.
			if
			(
				c.attached_object != null &&
				c.attached_object.GetType() == (Type)obj
			)
			{
				return true;
			}

			FTComponent	fTComponent;

			// The key is the first entry of the component's text-box list; an empty list or a
			// missing key gives false rather than an error.
			if
			(
				a.LinkIds.TryGetValue
				(
					c.GraphProps.text_box.LinkIds[0],
					out fTComponent
				) &&
				fTComponent.GetType() == (Type)obj
			)
			{
				return true;
			}
		}
		catch
		{
		}

		return false;
	}

	[StructLayout(LayoutKind.Auto)]
	private struct
	gc
	{
		public Dictionary<long, FTComponent>		LinkIds;
	}
}

internal class
_ca8_ :
ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesController
{
	private ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog
	_dialog;

	public _ca8_
	(
		ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesDialog	Dlg
	)
	{
		_dialog = Dlg;
	}

	/// <summary>
	/// Invariant en-US number format, so option values are formatted the same way whatever the
	/// user's culture is.
	/// </summary>
	public static NumberFormatInfo _f138_ =
		new System.Globalization.CultureInfo("en-US", false).NumberFormat;

    public override void
	OptionCellCreated
	(
		object				sender,
		ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs	eventArgs
	)
	{
		base.OptionCellCreated(sender, eventArgs);
	}

	public override void
	AfterOptionValueChanged
	(
		object				sender,
		ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs	eventArgs
	)
	{
		base.AfterOptionValueChanged(sender, eventArgs);
	}

	public override void
	OptionClicked
	(
		object				sender,
		ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs	eventArgs
	)
	{
		base.OptionClicked(sender, eventArgs);
	}
}

internal static class
_ca9_
{
	public static DialogResult
	_f14d3_
	(
		FTKB											_f132f_,
		FTCircuit										circ,
		FTComponent										c,
		FTKB.KBClass						_f13ad_,
		MainFrame										_f23f_,
		FTProject											prj,
		bool													_f1f1b_
	)
	{
		try
		{
			ValdeVan.FluidTools.Config.Controls
			.	PropertiesDialog
			.ComponentPropertiesContext			pdo =
			new ValdeVan.FluidTools.Config.Controls.
			PropertiesDialog.ComponentPropertiesContext
			{
				AppName						=	"FluidDraw Professional",
				_f132f_						=	_f132f_,
				_f401_					=	_f23f_._f401_,
				ProductDatabases			=	_f23f_._f11f2_,
				_f1c9f_	=	_f23f_._f1c9f_,
				ShowCircuit		=	_f23f_.ShowCircuit,
				OpenCompPropsDlg	=	_f23f_.OpenCompPropsDlg,
				_f1067_			=	_f23f_._f1067_,
				_f1d12_					=	_f23f_._f1d12_,
				_f1351_		=	_f23f_.libraryWindow._f1351_,
				CompanionDialogClosed		=	(x) => _f23f_.minorForms.Remove(x),
				InvalidateAllViews		=	_f23f_.InvalidateAllViews,
				UpdateAutomaticData				=	(prj_) => _f23f_.UpdateAutomaticData(prj_, null),
				_f2dc_						=	_f23f_._f2dc_,
				_f1dd6_					=	(project_, node_, row_, tab_, parentDlg_) =>
					_f23f_._f1dd6_(project_, node_, row_, (ProjectNodePropertiesDialog.DialogTab)tab_, parentDlg_),
				OpenCircuitProps		=	(circuit_, tab_, attrib_, parentDlg) =>
					_f23f_.OpenCircuitProps(circuit_, (ProjectNodePropertiesDialog.DialogTab)tab_, attrib_, parentDlg),
				_f1f0c_ = (parentDlg_, tab_, option_) =>
					_f23f_._f1f0c_
					(
						parentDlg_,
						(ProgramOptionsDialog.OptionsTab)tab_,
						option_
					),
				_f1fc2_						=	_f23f_._f1fc2_,
				_f450_						=	_f23f_._f450_
			};

			ValdeVan.FluidTools.Config.Controls.
			PropertiesDialog.
			ComponentPropertiesDialog	Dlg =
			new ValdeVan.FluidTools.Config.Controls
			.	PropertiesDialog
			.	ComponentPropertiesDialog(c.ID, circ, prj, pdo);

			if(_f1f1b_)
			{
				Dlg.CustomizeCallback = _f23f_._f1f01_;
			}

			_ca8_ ctrlr =
			new _ca8_
			(
				Dlg
			);

			Dlg.Controller =	ctrlr;

			// Missing parameters are seeded from a copy of the library entry, and the circuit is
			// marked changed so that the seeding gets saved.
			if(c._f34d1_.Parameter == null &&
				_f13ad_ != null)
			{
				c._f34d1_.Parameter =
				_f13ad_.CopyParamList();

				circ.SetChangedFlag();
			}

			// The dialog is registered before it is shown; the callback that removes it is passed
			// to the dialog options above.
			_f23f_.minorForms.Add(Dlg);
			// In modeless mode the method returns OK at once, so the connected-line refresh below
			// runs only for modal dialogs.
			if(SharedResources.ModelessDialogs)
			{
				Dlg.Show();
				return DialogResult.OK;
			}

			DialogResult	dr =
				Dlg.ShowDialog();

			if(dr == DialogResult.OK)
			{
				try
				{
					// Lines on both sides of each connector are refreshed so they follow any
					// changes to the component's geometry.
					foreach(FTConnector connector in
						c.GetAllConnectors())
					{
						if(connector.connection != null &&
							connector.connection.line != null)
						{
							connector.connection.line.NormaliseRoute();
						}

						if(connector.line != null)
						{
							connector.line.NormaliseRoute();
						}
					}
				}
				catch
				{
				}
			}

			return dr;
		}
		catch
		{
		}

		// Any failure while building or showing the dialog is reported as Cancel.
		return DialogResult.Cancel;
	}
}
}
