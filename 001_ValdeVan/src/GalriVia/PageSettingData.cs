/*
 * Holds the page-level settings a drawing carries: paper size and drawing-area offsets in
 * PageSettings, page margins in PageMargins, and the rules for designation labels in
 * DesignationFormat. Sizes are stored as raw numbers tagged with a unit field. The Value
 * properties convert to and from millimetres, and the Px properties turn the inch figure into
 * pixels. The two structs copy by value, and DesignationFormat's shallow Clone is enough because
 * all its fields are strings or booleans.
 */
using System;
using GalriVia;
using System.Xml.Serialization;

namespace GalriVia
{
	public struct PageSettings
	{
		public double drawingAreaLeft;    // DrawingArea: Left
		public double drawingAreaTop;    // DrawingArea: Top
		public double innerMarginLeft;    // Inner Margin: Left
		public double innerMarginTop;    // Inner Margin: Top
		public double paperWidth ;       // Paper Size Width
		public double paperHeight;       // Paper Size Height
		public bool landscape;
		public bool foldingMarks;
		public FTUnitLength unit;
		public _f34b1_ pageFormat;

		/// <summary>
		/// A struct already copies on assignment; MemberwiseClone boxes it and returns the same
		/// field values.
		/// </summary>
		public PageSettings Clone()
		{
			return (PageSettings)this.MemberwiseClone();
		}

		/// <summary>
		/// Reads paperWidth from its stored unit into millimetres. The setter takes millimetres and
		/// stores them in the current unit, so changing unit afterwards reinterprets the stored
		/// number.
		/// </summary>
		public double WidthValue
		{
			get { return FTConvert.UnitLengthToMM(paperWidth, unit); }
			set { paperWidth = FTConvert.UnitLengthFromMM(value, unit); }
		}
		public double WidthInch { get { return FTConvert.UnitLengthFromIN(paperWidth, unit); } }
		/// <summary>
		/// Multiplies the inch figure by 25.4 and then by 4, which is 101.6 per inch; 2 gives
		/// 203.2.
		/// </summary>
		public double WidthPx { get { return WidthInch * 25.4d * 4d; } }

		public double HeightValue { get { return FTConvert.UnitLengthToMM(paperHeight, unit); } set { paperHeight = FTConvert.UnitLengthFromMM(value, unit); } }
		public double HeightInch { get { return FTConvert.UnitLengthFromIN(paperHeight, unit); } }
		public double HeightPx { get { return HeightInch * 25.4d * 4d; } }

		/// <summary>
		/// Landscape only swaps the returned pair; the stored width and height stay as entered.
		/// </summary>
		public SizeD GetPageSize()
		{
			if (landscape)
				return new SizeD(HeightPx, WidthPx);
			return new SizeD(WidthPx, HeightPx);
		}

		// The names the drawing code, reader and writer use for these members.
		public double width { get { return paperWidth; } set { paperWidth = value; } }
		public double height { get { return paperHeight; } set { paperHeight = value; } }
		/// <summary>
		/// Like width and height, these read and write the stored number unconverted.
		/// </summary>
		public double _f1da9_ { get { return paperWidth; } set { paperWidth = value; } }
		public double _f34b3_ { get { return paperHeight; } set { paperHeight = value; } }

		/// <summary>
		/// Resets to a 210 by 297 millimetre portrait sheet with 10 millimetre offsets and folding
		/// marks on; pageFormat keeps its previous value.
		/// </summary>
		public void SetDefaults()
		{
			drawingAreaLeft = 10d;
			drawingAreaTop = 10d;
			innerMarginLeft = 10d;
			innerMarginTop = 10d;
			paperWidth = 210d;
			paperHeight = 297d;
			landscape = false;
			foldingMarks = true;
			unit = FTUnitLength.Unit_mm;

		}
	}
	
	
	public struct PageMargins
	{
		public double left;
		public double top;
		public double right;
		public double bottom;
		public FTUnitLength unit;

		/// <summary>
		/// Each side follows the page-size pattern: Value in millimetres, Inch via the conversion
		/// helper, and Px at 101.6 per inch figure.
		/// </summary>
		public double LeftValue { get { return FTConvert.UnitLengthToMM(left, unit); } set { left = FTConvert.UnitLengthFromMM(value, unit); } }
		public double LeftInch { get { return FTConvert.UnitLengthFromIN(left, unit); } }
		/// <summary>
		/// Like the page size, the margin pixels go through the inch conversion first, so the
		/// result does not depend on the stored unit.
		/// </summary>
		public double LeftPx { get { return LeftInch * 25.4d * 4d; } }

		public double TopValue { get { return FTConvert.UnitLengthToMM(top, unit); } set { top = FTConvert.UnitLengthFromMM(value, unit); } }
		public double TopInch { get { return FTConvert.UnitLengthFromIN(top, unit); } }
		public double TopPx { get { return TopInch * 25.4d * 4d; } }

		public double RightValue { get { return FTConvert.UnitLengthToMM(right, unit); } set { right = FTConvert.UnitLengthFromMM(value, unit); } }
		public double RightInch { get { return FTConvert.UnitLengthFromIN(right, unit); } }
		public double RightPx { get { return RightInch * 25.4d * 4d; } }

		public double BottomValue { get { return FTConvert.UnitLengthToMM(bottom, unit); } set { bottom = FTConvert.UnitLengthFromMM(value, unit); } }
		public double BottomInch { get { return FTConvert.UnitLengthFromIN(bottom, unit); } }
		public double BottomPx { get { return BottomInch * 25.4d * 4d; } }


		/// <summary>
		/// Zeroes all four sides and sets millimetres, so later Value and Px reads return 0.
		/// </summary>
		public void Reset()
		{
			left = 0;
			top = 0;
			right = 0;
			bottom = 0;
			unit = FTUnitLength.Unit_mm;
		}
		public PageMargins Clone()
		{
			return (PageMargins)this.MemberwiseClone();
		}
	}
	
	/// <summary>
	/// An instance from the parameterless constructor keeps inherit set and starts with the flag
	/// constants; the other two constructors can clear inherit.
	/// </summary>
	public class DesignationFormat
	{
		public string fluidic;
		public string electric;
		public string general;
		public bool inherit = true;
		public bool fluidicFlag = FTConst.DesignationFlagA;
		public bool electricFlag = FTConst.DesignationFlagB;
		public bool generalFlag = FTConst.DesignationFlagC;
		public bool freeFlag = FTConst.DesignationFlagD;

		public bool numberByCircuit;

		// The names the reader and writer use for these members.
		public bool _f404_ { get { return fluidicFlag; } set { fluidicFlag = value; } }
		public bool _f405_ { get { return electricFlag; } set { electricFlag = value; } }
		public bool _f1b45_ { get { return generalFlag; } set { generalFlag = value; } }
		public bool _f1b46_ { get { return freeFlag; } set { freeFlag = value; } }
		public bool _f25d4_ { get { return numberByCircuit; } set { numberByCircuit = value; } }

		public DesignationFormat Clone()
		{
			return (DesignationFormat)this.MemberwiseClone();
		}
		/// <summary>
		/// Looks for the literal %CM% token. A null argument throws, which is why
		/// IsValidDesignationFormat checks for null first.
		/// </summary>
		public static bool ContainsComponentPlaceholder(string str)
		{
			return str.Contains("%CM%");
		}

		// The names the options dialog and the designation check show the rule by.
		public static string DesignationFormatErrorMessage { get { return InvalidConventionMessage; } }
		public static bool IsValidDesignationFormat(string format) { return format != null && ContainsComponentPlaceholder(format); }

		/// <summary>
		/// Takes the translated message and replaces its %COMPONENT% token with the translated
		/// component title.
		/// </summary>
		public static string InvalidConventionMessage
		{
			get
			{
				return SharedResources.TransProg("~MessageInvalidDesignationConvention").Replace("%COMPONENT%", SharedResources.TransProg("~TitleComponent"));
			}
		}
		/// <summary>
		/// True when the three format strings match and their three flags match; freeFlag, inherit
		/// and numberByCircuit play no part.
		/// </summary>
		public bool IsUniform
		{
			get
			{
				try
				{
					return this.fluidic == this.electric &&
						this.electric == this.general &&
						(this.fluidicFlag == this.electricFlag && this.electricFlag == this.generalFlag);
				}
				catch { }
				return false;
			}
		}
		public DesignationFormat()
		{

		}
		/// <summary>
		/// Compares all nine fields, inherit first. format must not be null, since its fields are
		/// read without a check.
		/// </summary>
		public bool Equals(DesignationFormat format)
		{
			if (this.inherit != format.inherit)
				return false;
			if (this.fluidic != format.fluidic)
				return false;
			if (this.electric != format.electric)
				return false;
			if (this.general != format.general)
				return false;
			if (this.fluidicFlag != format.fluidicFlag)
				return false;
			if (this.electricFlag != format.electricFlag)
				return false;
			if (this.generalFlag != format.generalFlag)
				return false;
			if (this.freeFlag != format.freeFlag)
				return false;
			if (this.numberByCircuit != format.numberByCircuit)
				return false;
			return true;
		}
		public DesignationFormat(string f, string e, string u, bool ffl, bool fel, bool fus, bool ffr, bool nbc)
		{
			this.inherit = false;
			this.fluidic = f;
			this.electric = e;
			this.general = u;
			this.fluidicFlag = ffl;
			this.electricFlag = fel;
			this.generalFlag = fus;
			this.freeFlag = ffr;
			this.numberByCircuit = nbc;
		}
		/// <summary>
		/// With false, only the field initializers apply and inherit stays true. With true, every
		/// field is taken from the shared user defaults and inherit is cleared.
		/// </summary>
		public DesignationFormat(bool set_to_user_defaults)
		{
			if (set_to_user_defaults)
			{
				this.inherit = false;
				this.fluidic = SharedResources._f22f5_;
				this.electric = SharedResources._f22f6_;
				this.general = SharedResources._f22f7_;
				this.fluidicFlag = SharedResources._f404_;
				this.electricFlag = SharedResources._f405_;
				this.generalFlag = SharedResources._f235a_;
				this.freeFlag = SharedResources._f235b_;
				this.numberByCircuit = SharedResources._f25d4_;
			}
		}
	}
}
