using System;
using System.Windows.Forms;
using System.Globalization;

namespace FT_FunctionDiagram
{
  public class mm_in_combobox : ComboBox
  {
    public TextBox num_txt_box;
    // global mm/in selection, used as default for new combo boxes
    public static bool mm_mode_global = true;
    private bool mm_mode__ = true;
    // so mm_mode can be set only once in form load when control is dynamically generated 
    public bool mm_mode
    {
      get
      {
        return mm_mode__;
      }
      private set
      {
        mm_mode__ = value;
        // Setting SelectedIndex raises OnSelectedIndexChanged, which reaches set_mm_in again;
        // mm_mode__ is already updated, so that nested call returns at once.
        SelectedIndex = mm_mode__ ? 0 : 1;
      }
    }
    public string format = "0.##";
    public bool round = true;
    public mm_in_combobox()
    {
      // from example: https://stackoverflow.com/questions/28829354/c-sharp-winform-how-to-create-a-dropdown-box-in-combobox
      DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      // ...then add only the 2 strings you want
      Items.Add("mm");
      Items.Add("in");
      // default STARXML value is mm 
      SelectedIndex = mm_mode_global ? 0 : 1;
    }
    private void Round(ref double x)
    {
      // round to nearest 0.25 
      x = Math.Round(4.0 * x, MidpointRounding.AwayFromZero) / 4.0;
    }
    private void set_mm_in(bool mm_mode_new)
    {
      // Returning early when the mode is unchanged keeps a repeated selection from converting the
      // linked value twice, and it ends the loop when setting SelectedIndex below raises
      // OnSelectedIndexChanged again.
      if (mm_mode_new == mm_mode)
        return;
      // toggle output display from mm to in or from in to mm 
      mm_mode = mm_mode_new;
      // if num_txt_box has been set! 
      double val;
      // Commas become dots so that "12,5" parses as 12.5 under the invariant culture; unparsable
      // text is left unchanged.
      if (num_txt_box != null && double.TryParse(num_txt_box.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val))
      {
        double val_new;
        if (round)
        {
          // In mm mode the value is rounded after multiplying, for example 0.4 in gives 10.16 mm,
          // which becomes 10.25 mm.
          if (mm_mode_new)
          {
            // mm mode selected 
            val_new = val * 25.4;
            // re-rounding maintains nice looking round numbers 
            Round(ref val_new);
          }
          else
          {
            // in mode selected 
            // re-rounding maintains nice looking round numbers 
            Round(ref val);
            // Rounding happens in mm before the division, so 10.1 mm becomes 10 mm and then 0.39
            // in; the inch result itself is not rounded to quarters.
            val_new = val / 25.4;
          }
        }
        else
        {
          // if rounding is NOT wanted 
          val_new = (mm_mode_new) ? val * 25.4 : val / 25.4;
        }
        // write new value with global format 
        String val_str_new = val_new.ToString(format, CultureInfo.InvariantCulture);
        num_txt_box.Text = val_str_new;
      }
    }
    // mm_in control for form controls 
    public static void set_mm_in_control_form(Control control, bool mm_mode_new)
    {
      // sets the mm/in in mm_mode_new for ALL contorls  
      // find the combo boxes and call set_mm_in to set mm/in 
      if (control is mm_in_combobox)
      {
        mm_in_combobox combo_control = (mm_in_combobox)control;
        combo_control.set_mm_in(mm_mode_new);
      }
      // if there are sub-controls 
      if (control.Controls != null)
      {
        foreach (Control subcontrol in control.Controls)
        {
          // recursive call to self 
          set_mm_in_control_form(subcontrol, mm_mode_new);
        }
      }
    }
    // mm_in control for form controls 
    private void set_mm_in_form(bool mm_mode_new)
    {
      // Climbing to the top-level parent means every combo box on the window follows this one,
      // wherever it sits in the control tree.
      Control control = this;
      // move up to the parent to the form (this could start anywhere in the form heirararchy
      while (control.Parent != null)
      {
        control = control.Parent;
      }
      // and ALL children 
      set_mm_in_control_form(control, mm_mode_new);
    }
    protected override void
      OnDropDownClosed(EventArgs e)
    {
      // still do base handling 
      base.OnDropDownClosed(e);
      // mm_mode_global is the variable to use, but mm_mode__ should be same as this point 
      mm_mode_global = (SelectedIndex == 0);
      set_mm_in_form(mm_mode_global);
      // This assumes the combo box has a parent when its drop-down closes.
      this.Parent.Focus();
    }
    protected override void
        OnSelectedIndexChanged(EventArgs e)
    {
      // still do base handling 
      base.OnSelectedIndexChanged(e);
      mm_mode_global = (SelectedIndex == 0);
      set_mm_in_form(mm_mode_global);
    }
  }
}
