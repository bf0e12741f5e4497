using System;
using System.Collections.Generic;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The two line-attribute commands of the pen toolbar and of the drawing's line menu: the attributes new lines are
	/// drawn with (_f1aa9_'s colour, width, style and caps) taken from the selected line, and given to the selected lines.
	/// </summary>
	public partial class MainFrame
	{
		public void _f21ae_(object sender, EventArgs e)
		{
			try
			{
				if (_f1aca_ == null || _f1aca_._fdac_ == null)
					return;
				List<FTLine> lines = _f1aca_._fdac_._f3307_(1);
				if (lines == null || lines.Count == 0)
					return;
				FTLine line = lines[0];
				_f1aa9_._f22ee_ = line.GraphProps.color;
				_f1aa9_._f22ec_ = line.GraphProps.thickness;
				_f1aa9_._f22ed_ = line.GraphProps.style;
				_f1aa9_._f22f1_ = line.GraphProps._f3527_;
				_f1aa9_._f22f2_ = line.GraphProps._f3528_;
				_f1aeb_();
			}
			catch { }
		}

		public void _f21af_(object sender, EventArgs e)
		{
			try
			{
				if (_f1aca_ == null || _f1aca_._fdac_ == null)
					return;
				List<FTLine> lines = _f1aca_._fdac_._f3307_(-1);
				if (lines == null || lines.Count == 0)
					return;
				// One undo step, as the pen toolbar's changes of the selection (_f2042_).
				_f1aca_._fdac_._f2fb2_(true);
				foreach (FTLine line in lines)
				{
					line.GraphProps.color = _f1aa9_._f22ee_;
					line.GraphProps.thickness = _f1aa9_._f22ec_;
					line.GraphProps.style = _f1aa9_._f22ed_;
					line.GraphProps._f3527_ = _f1aa9_._f22f1_;
					line.GraphProps._f3528_ = _f1aa9_._f22f2_;
				}
				_f1aca_._fdac_._f3009_("~ActionEditProperties", true);
				_f1aca_._fdac_.SetChangedFlag();
				_f1aca_.InvalidateAllViews(false);
				_f1aeb_();
			}
			catch { }
		}
	}
}
