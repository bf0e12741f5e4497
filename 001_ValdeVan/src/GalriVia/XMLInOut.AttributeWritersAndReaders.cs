/*
 * Converts model values to and from XML attribute text for XMLInOut. The write helpers emit
 * through the shared `output` writer, and the read helpers query the current element of the shared
 * `input` reader. Each writer turns an enum, number, array, date or unit into a fixed token or
 * text form and catches writer exceptions, returning false instead, so a caller can test the
 * result and carry on saving. Each reader takes a default that is returned when the attribute is
 * absent. Several readers instead map present but unrecognised text to a fixed member. Writers and
 * readers come in pairs: the tokens one emits are the ones the other compares against. Number text
 * in arrays and numbered series goes through the _f138_ provider on both sides. Attributes can
 * only be written while `output` is inside a start tag, so they belong directly after OpenElement,
 * before any content.
 */
namespace GalriVia
{
	public partial class XMLInOut
	{

		#region Write Attributes

		/// <summary>
		/// Values outside the eight listed directions return TagDefault.
		/// </summary>
		public static string PosToString(DesignationPos value)
		{
			if (value==DesignationPos.NE) {
				return "NE";
			} else if (value==DesignationPos.NW) {
				return "NW";
			} else if (value==DesignationPos.SE) {
				return "SE";
			} else if (value==DesignationPos.SW) {
				return "SW";
			} else if (value==DesignationPos.N) {
				return "N";
			} else if (value==DesignationPos.E) {
				return "E";
			} else if (value==DesignationPos.S) {
				return "S";
			} else if (value==DesignationPos.W) {
				return "W";
			}
			return TagDefault;
		}
		private bool WritePosAttribute(string internal_name,DesignationPos value)
		{
			try {
				// Writes the attribute in three steps (start, value, end) rather than with
				// WriteAttributeString. Any exception from the writer, such as calling it when no
				// start tag is open, is caught and turned into false.
				output.WriteStartAttribute(internal_name);
				output.WriteValue(PosToString(value));
				output.WriteEndAttribute();
			}
			catch {return false;}
			return true;
		}
		private bool WriteDoubleAttribute(string internal_name,double value)
		{
			try {
				output.WriteStartAttribute(internal_name);
				// XmlWriter.WriteValue(double) formats the number through XmlConvert, not through
				// the _f138_ provider that the array and numbered writers use. ReadDoubleAttribute
				// parses it back with _f138_ and NumberStyles.Float.
				output.WriteValue(value);
				output.WriteEndAttribute();
			}
			catch {return false;}
			return true;
		}

		/// <summary>
		/// Writes one of two fixed tokens. ReadDoubleAttribute also accepts "true" and "false" as 1 and 0.
		/// </summary>
		private bool WriteBoolAttribute(string internal_name,bool value)
		{
			try {
				output.WriteAttributeString(internal_name,value ? TagTrue : TagFalse);
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Writes one entry of a numbered series, e.g. name "x" with num 3 gives attribute "x3".
		/// The number uses the _f138_ provider so ReadNumberedDoubleAttribute can parse it back.
		/// </summary>
		private bool WriteNumberedDoubleAttribute(string internal_name,int num,double value)
		{
			try {
				// The "G" general format switches to exponent notation for very small or large
				// magnitudes: 0.00001 is written as "1E-05". double.Parse with only a provider
				// allows exponents, so such text reads back in ReadNumberedDoubleAttribute.
				output.WriteAttributeString(internal_name + num.ToString(),string.Format(_f138_,"{0:G}",value));
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Values are space-separated using the _f138_ provider. An empty array writes an empty
		/// attribute, which ReadDoubleArrayAttribute reads back as its default.
		/// </summary>
		private bool WriteDoubleArrayAttribute(string internal_name,double[] values)
		{
			try {
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				foreach (double value in values) {
					// Every value gets a trailing space and TrimEnd removes the final one, so
					// {1.5, 2} becomes "1.5 2". A null array throws in the foreach, which is
					// caught and reported as false.
					builder.Append(string.Format(_f138_,"{0:G}",value) + " ");
				}
				output.WriteAttributeString(internal_name,builder.ToString().TrimEnd(' '));
			}
			catch {return false;}
			return true;
		}
		private bool WriteIntAttribute(string internal_name,int value)
		{
			try {
				output.WriteAttributeString(internal_name,value.ToString());
			}
			catch {return false;}
			return true;
		}
		private bool WriteHexIntAttribute(string internal_name,int value,int digits)
		{
			try {
				// Writes '#' followed by exactly eight upper-case hex digits of the value's
				// two's-complement bits. For example, 255 gives "#000000FF" and -1 gives
				// "#FFFFFFFF".
				output.WriteAttributeString(internal_name,string.Format("#{0:X8}",value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteColorAttribute(string internal_name,System.Drawing.Color col)
		{
			// Color.ToArgb packs alpha into the top byte and then red, green and blue, so opaque
			// red (A=255, R=255, G=0, B=0) is written as "#FFFF0000".
			return WriteHexIntAttribute(internal_name,col.ToArgb(),8);
		}
		private bool WriteLineStyleAttribute(string internal_name,LineStyle value)
		{
			try {
				// The two end and join flags go into attributes with the fixed names "line-end"
				// and "line-join", not names derived from internal_name. ReadLineStyleAttribute
				// looks them up by the same fixed names.
				if ((value & LineStyle.STY_FLAT_END)== LineStyle.STY_FLAT_END) {
					output.WriteAttributeString("line-end","flat");
				}
				if ((value & LineStyle.STY_FLAT_JOIN)== LineStyle.STY_FLAT_JOIN) {
					output.WriteAttributeString("line-join","flat");
				}
				// Masking with STY_BITMASK clears the flag bits, so the tests below compare only
				// the dash pattern. A pattern other than the four listed writes no main attribute
				// but still returns true.
				value &= LineStyle.STY_BITMASK;
				if (value== LineStyle.STY_STDLINE) {
					output.WriteAttributeString(internal_name,TagSolid);
				} else if (value== LineStyle.STY_DOT) {
					output.WriteAttributeString(internal_name,TagDot);
				} else if (value== LineStyle.STY_DASH) {
					output.WriteAttributeString(internal_name,TagDash);
				} else if (value== LineStyle.STY_DASHDOT) {
					output.WriteAttributeString(internal_name,TagDashdot);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteGradientDirectionAttribute(string internal_name,FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection value)
		{
			try {
				// Directions become angles in degrees counter-clockwise from east in 45-degree
				// steps: E is "0", N is "90", W is "180" and SE is "315". A value outside the
				// eight writes nothing and still returns true.
				if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.E) {
					output.WriteAttributeString(internal_name,"0");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.NE) {
					output.WriteAttributeString(internal_name,"45");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.N) {
					output.WriteAttributeString(internal_name,"90");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.NW) {
					output.WriteAttributeString(internal_name,"135");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.W) {
					output.WriteAttributeString(internal_name,"180");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.SW) {
					output.WriteAttributeString(internal_name,"225");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.S) {
					output.WriteAttributeString(internal_name,"270");
				} else if (value== FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.SE) {
					output.WriteAttributeString(internal_name,"315");
				}
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Stores the enum member name in lower case. ReadTriConStyleAttribute matches it back case-insensitively.
		/// </summary>
		private bool WriteTriConStyleAttribute(string internal_name,FTComponent.ComponentGraphics.TriConStyle style)
		{
			try {
				output.WriteAttributeString(internal_name,style.ToString().ToLower());
			}
			catch {return false;}
			return true;
		}
		private bool WriteConnectorDescriptionDisplayAttribute(string internal_name,FTCircuit._f2db8_ flag)
		{
			try {
				// All and None get their own tokens, and every other value is written as the
				// Individual token. ReadConnectorDescriptionDisplayAttribute reverses this
				// mapping.
				if (flag== FTCircuit._f2db8_.All) {
					output.WriteAttributeString(internal_name,TagAll);
				} else if (flag== FTCircuit._f2db8_.None) {
					output.WriteAttributeString(internal_name,TagNone);
				} else {
					output.WriteAttributeString(internal_name,TagIndividual);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteLineJumpStyleAttribute(string internal_name,FTCircuit._f2ee5_ style)
		{
			try {
				// Only Arc gets its own token. Every other style is written as TagNone, so the
				// reader can tell apart no more than two styles.
				if (style== FTCircuit._f2ee5_.Arc) {
					output.WriteAttributeString(internal_name,TagArc);
				} else {
					output.WriteAttributeString(internal_name,TagNone);
				}
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Writes one of three tokens for an FTCircuit._f2dbb_ value: Description becomes
		/// TagDescription, _e9e_ becomes TagFormula, and anything else becomes TagIndividual.
		/// _f48ee_ reads them back.
		/// </summary>
		private bool _f48b9_(string internal_name,FTCircuit._f2dbb_ flag)
		{
			try {
				if (flag== FTCircuit._f2dbb_.Description) {
					output.WriteAttributeString(internal_name,TagDescription);
				} else if (flag== FTCircuit._f2dbb_._e9e_) {
					output.WriteAttributeString(internal_name,TagFormula);
				} else {
					output.WriteAttributeString(internal_name,TagIndividual);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteZLocationAttribute(string internal_name,FTComponent.ComponentGraphics.ZLocation value)
		{
			try {
				// Only the three listed layers produce an attribute. Any other value writes
				// nothing and the method returns true.
				if (value== FTComponent.ComponentGraphics.ZLocation.Foreground) {
					output.WriteAttributeString(internal_name,TagForeground);
				} else if (value== FTComponent.ComponentGraphics.ZLocation.Symbols) {
					output.WriteAttributeString(internal_name,TagSymbols);
				} else if (value== FTComponent.ComponentGraphics.ZLocation.Background) {
					output.WriteAttributeString(internal_name,TagBackground);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteLengthUnitAttribute(string internal_name,FTUnitLength value)
		{
			try {
				// This and the other unit writers down to WriteSlewRateUnitAttribute take their
				// token text from the matching FTConvert getter, so the spelling of each unit
				// lives there. The readers further down pass the text back to the FTConvert parser
				// for the same unit.
				output.WriteAttributeString(internal_name,FTConvert.GetUnitLengthStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteAreaUnitAttribute(string internal_name,FTUnitArea value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitAreaStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteCurrentUnitAttribute(string internal_name,FTUnitCurrent value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitCurrentStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteVoltageUnitAttribute(string internal_name,FTUnitVoltage value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitVoltageStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteResistanceUnitAttribute(string internal_name,FTUnitResistance value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitResistanceStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteCapacityUnitAttribute(string internal_name,FTUnitCapacity value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitCapacityStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteFrequencyUnitAttribute(string internal_name,FTUnitFrequency value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitFrequencyStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WritePowerUnitAttribute(string internal_name,FTUnitPower value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitPowerStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteApparentPowerUnitAttribute(string internal_name,FTUnitApparentElectricPower value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitApparentElectricPowerStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteReactivePowerUnitAttribute(string internal_name,FTUnitReactiveElectricPower value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitReactiveElectricPowerStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteTempUnitAttribute(string internal_name,FTUnitTemp value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitTempStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteTimeUnitAttribute(string internal_name,FTUnitTime value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitTimeStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteConductivityUnitAttribute(string internal_name,FTUnitConductivity value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitConductivityStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteSlewRateUnitAttribute(string internal_name,FTUnitSlewRate value)
		{
			try {
				output.WriteAttributeString(internal_name,FTConvert.GetUnitSlewRateStr(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteIntArrayAttribute(string internal_name,int[] values)
		{
			try {
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				foreach (int value in values) {
					// Same space-joined layout as WriteDoubleArrayAttribute, but each int uses
					// plain ToString. An empty array writes an empty attribute value.
					builder.Append(value.ToString() + " ");
				}
				output.WriteAttributeString(internal_name,builder.ToString().TrimEnd(' '));
			}
			catch {return false;}
			return true;
		}
		private bool WriteLongAttribute(string internal_name,long value)
		{
			try {
				output.WriteAttributeString(internal_name,value.ToString());
			}
			catch {return false;}
			return true;
		}
		private bool WriteLongArrayAttribute(string internal_name,long[] values)
		{
			try {
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				foreach (long value in values) {
					builder.Append(value.ToString() + " ");
				}
				output.WriteAttributeString(internal_name,builder.ToString().TrimEnd(' '));
			}
			catch {return false;}
			return true;
		}
		private bool WriteLongArraysAttribute(string internal_name,long[][] val_array)
		{
			try {
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				// Each inner array becomes one bracketed group, with no separator between groups:
				// {{1,2},{3}} becomes "[1 2][3]" and an empty inner array becomes "[]".
				foreach (long[] val in val_array) {
					builder.Append("[");
					int m=0;
					foreach (long value in val) {
						builder.Append(value.ToString());
						// The m counter puts a space only between values, so no group ends with a
						// trailing space before its closing bracket.
						if (++m < val.Length) {
							builder.Append(" ");
						}
					}
					builder.Append("]");
				}
				output.WriteAttributeString(internal_name,builder.ToString().TrimEnd(' '));
			}
			catch {return false;}
			return true;
		}
		public static string FontStyleToString(System.Drawing.FontStyle value)
		{
			try {
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				// Regular is the zero value of FontStyle, so it cannot be found by a flag test and
				// is checked by equality first. Otherwise each set flag appends its token, with a
				// comma before all but the first: Bold|Underline gives TagBold + "," +
				// TagUnderline.
				if (value==System.Drawing.FontStyle.Regular) {
					builder.Append(TagRegular);
				} else {
					if ((value & System.Drawing.FontStyle.Bold)!=0) {
						builder.Append(TagBold);
					}
					if ((value & System.Drawing.FontStyle.Italic)!=0) {
						if (builder.Length>0) {
							builder.Append(",");
						}
						builder.Append(TagItalic);
					}
					if ((value & System.Drawing.FontStyle.Strikeout)!=0) {
						if (builder.Length>0) {
							builder.Append(",");
						}
						builder.Append(TagStrikeout);
					}
					if ((value & System.Drawing.FontStyle.Underline)!=0) {
						if (builder.Length>0) {
							builder.Append(",");
						}
						builder.Append(TagUnderline);
					}
				}
				return builder.ToString();
			}
			catch {}
			return string.Empty;
		}
		private bool WriteFontStyleAttribute(string internal_name,System.Drawing.FontStyle value)
		{
			try {
				output.WriteAttributeString(internal_name,FontStyleToString(value));
			}
			catch {return false;}
			return true;
		}
		private bool WriteRepairModeAttribute(string internal_name,ProjectSettings.FailureModels.FailureStandard.RepairMode value)
		{
			try {
				// RepairMode.All is written as the None token, and _e1d3_ and _e1d4_ use the
				// entire-component and specific-failure tokens. Any other value writes nothing and
				// still returns true.
				if (value== ProjectSettings.FailureModels.FailureStandard.RepairMode.All) {
					output.WriteAttributeString(internal_name,TagNone);
				} else if (value== ProjectSettings.FailureModels.FailureStandard.RepairMode._e1d3_) {
					output.WriteAttributeString(internal_name,TagEntireComponent);
				} else if (value== ProjectSettings.FailureModels.FailureStandard.RepairMode._e1d4_) {
					output.WriteAttributeString(internal_name,TagSpecificFailure);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteHAlignAttribute(string internal_name,FTComponent.ComponentGraphics.TextAlignHor value)
		{
			try {
				if (value== FTComponent.ComponentGraphics.TextAlignHor.Left) {
					output.WriteAttributeString(internal_name,TagLeft);
				} else if (value== FTComponent.ComponentGraphics.TextAlignHor.Center) {
					output.WriteAttributeString(internal_name,TagCenter);
				} else if (value== FTComponent.ComponentGraphics.TextAlignHor.Right) {
					output.WriteAttributeString(internal_name,TagRight);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteVAlignAttribute(string internal_name,FTComponent.ComponentGraphics.TextAlignVer value)
		{
			try {
				if (value== FTComponent.ComponentGraphics.TextAlignVer.Top) {
					output.WriteAttributeString(internal_name,TagTop);
				} else if (value== FTComponent.ComponentGraphics.TextAlignVer.Center) {
					// TagCenter is also used by WriteHAlignAttribute. Only the attribute name
					// tells a horizontal alignment from a vertical one.
					output.WriteAttributeString(internal_name,TagCenter);
				} else if (value== FTComponent.ComponentGraphics.TextAlignVer.Baseline) {
					output.WriteAttributeString(internal_name,TagBaseline);
				} else if (value== FTComponent.ComponentGraphics.TextAlignVer.Bottom) {
					output.WriteAttributeString(internal_name,TagBottom);
				}
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Electric and ElectricSinglePole both map to the same token, and StringToConnectorType reads that token
		/// back as Electric. ElectricSinglePole therefore does not survive a save and reload.
		/// Unlisted values return null.
		/// </summary>
		public static string ConnectorTypeToString(FTObject.SymbolType value)
		{
			try {
				if (value== FTObject.SymbolType.Pneumatic) {
					return TagPneumatic;
				} else if (value== FTObject.SymbolType.Hydraulic) {
					return TagHydraulic;
				} else if (value== FTObject.SymbolType.Electric) {
					return TagElectric;
				} else if (value== FTObject.SymbolType.ElectricSinglePole) {
					return TagElectric;
				} else if (value== FTObject.SymbolType.ElectricLabel) {
					return TagElectricLabel;
				} else if (value== FTObject.SymbolType.PropElectricLabel) {
					return TagPropElectricLabel;
				} else if (value== FTObject.SymbolType.Digital) {
					return TagDigital;
				} else if (value== FTObject.SymbolType.Grafcet) {
					return TagGrafcet;
				} else if (value== FTObject.SymbolType.Mechanical) {
					return TagMechanical;
				} else if (value== FTObject.SymbolType.MechanicalLabel) {
					return TagMechanicalLabel;
				} else if (value== FTObject.SymbolType.Rotational) {
					return TagRotational;
				} else if (value== FTObject.SymbolType.RotationalLabel) {
					return TagRotationalLabel;
				} else if (value== FTObject.SymbolType.ContactConnection) {
					return TagContactConnection;
				} else if (value== FTObject.SymbolType.Mechanical1d) {
					return TagMechanical1d;
				}
			}
			catch {}
			return null;
		}
		private bool WriteConnectorTypeAttribute(string internal_name,FTObject.SymbolType value)
		{
			try {
				// When ConnectorTypeToString returns null, for an unlisted type such as NA,
				// nothing is written and false is returned. Enum writers such as
				// WriteZLocationAttribute instead return true when no branch matches.
				string att_string=ConnectorTypeToString(value);
				if (!string.IsNullOrEmpty(att_string)) {
					output.WriteAttributeString(internal_name,att_string);
				} else {
					return false;
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteLineEndCapAttribute(string internal_name,LineEndCap value)
		{
			try {
				// Each listed cap maps to one token, and the three BLIND_PLUG caps use the Ortho0
				// to Ortho2 tokens. An unlisted cap writes nothing and the method still returns
				// true.
				if (value== LineEndCap.CAP_NONE) {
					output.WriteAttributeString(internal_name,TagNone);
				} else if (value== LineEndCap.CAP_ARROW1) {
					output.WriteAttributeString(internal_name,TagArrow1);
				} else if (value== LineEndCap.CAP_ARROW2) {
					output.WriteAttributeString(internal_name,TagArrow2);
				} else if (value== LineEndCap.CAP_ARROW3) {
					output.WriteAttributeString(internal_name,TagArrow3);
				} else if (value== LineEndCap.CAP_ARROW1R) {
					output.WriteAttributeString(internal_name,TagArrow1r);
				} else if (value== LineEndCap.CAP_ARROW2R) {
					output.WriteAttributeString(internal_name,TagArrow2r);
				} else if (value== LineEndCap.CAP_ARROW3R) {
					output.WriteAttributeString(internal_name,TagArrow3r);
				} else if (value== LineEndCap.CAP_BLIND_PLUG0) {
					output.WriteAttributeString(internal_name,TagOrtho0);
				} else if (value== LineEndCap.CAP_BLIND_PLUG1) {
					output.WriteAttributeString(internal_name,TagOrtho1);
				} else if (value== LineEndCap.CAP_BLIND_PLUG2) {
					output.WriteAttributeString(internal_name,TagOrtho2);
				}
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Stamps the file with a 24-character hex identifier: 8 digits of a hash, then 16 digits
		/// of the current UTC time in DateTime.ToBinary form. The hash comes from
		/// SharedResources._f1bb0_ when that is non-empty, otherwise from the file name. Nothing is
		/// written when filename is null or drawing_frame_only is set. Any failure is swallowed, so saving
		/// continues without the stamp.
		/// </summary>
		private void WriteFileStamp(string filename)
		{
			try {
				if (filename!=null && !drawing_frame_only) {
					System.DateTime utc=System.DateTime.UtcNow;
					long utc_int=utc.ToBinary();
					int i=SharedResources._f1bb0_!=null && SharedResources._f1bb0_.Length>0 ? SharedResources._f1bb0_.GetHashCode() : filename.GetHashCode();
					// XOR with int.MaxValue flips the low 31 bits and keeps the sign bit, so a
					// hash of 0 becomes 0x7FFFFFFF. The first eight hex digits are therefore not
					// the raw hash.
					i^=int.MaxValue;
					WriteStringAttribute(TagFileId,string.Format("{0:X8}{1:X16}",i,utc_int));
				}
			}
			catch {}
		}
		private bool WriteDesignatingSystemAttribute(string internal_name,FTComponent.DesignatingSystem value)
		{
			try {
				// _e1a9_ is written as TagFluidic, which ReadDesignatingSystemAttribute maps back
				// to _e1a9_. A value other than the three listed writes nothing and returns true.
				if (value== FTComponent.DesignatingSystem._e1a9_) {
					output.WriteAttributeString(internal_name,TagFluidic);
				} else if (value== FTComponent.DesignatingSystem.Electric) {
					output.WriteAttributeString(internal_name,TagElectric);
				} else if (value== FTComponent.DesignatingSystem.UserDefined) {
					output.WriteAttributeString(internal_name,TagUserDefined);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteDateTimeAttribute(string internal_name,System.DateTime value)
		{
			try {
				// Converts to UTC first and stores DateTime.ToBinary as a decimal long.
				// ReadDateTimeAttribute reverses this with FromBinary. A local time reads back as
				// a Utc-kind DateTime for the same instant.
				WriteLongAttribute(internal_name,value.ToUniversalTime().ToBinary());
			}
			catch {return false;}
			return true;
		}
		private bool WriteStringAttribute(string internal_name,string value)
		{
			try {
				// A null value writes no attribute and still reports true. An empty string writes
				// an attribute with an empty value.
				if (value!=null) {
					output.WriteAttributeString(internal_name,value);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteNonEmptyStringAttribute(string internal_name,string value)
		{
			try {
				// Both null and empty values are skipped, so the attribute never appears with an
				// empty value from this writer.
				if (!string.IsNullOrEmpty(value)) {
					output.WriteAttributeString(internal_name,value);
				}
			}
			catch {return false;}
			return true;
		}
		private bool WriteLinesContent(string internal_name,string[] value)
		{
			try {
				// Writes element text rather than an attribute, with the lines joined by "\n":
				// {"a","b"} becomes "a\nb". ReadStringArrayAttribute splits that text back on '\n'
				// and '\r'.
				string s=string.Join("\n",value);
				output.WriteString(s);
			}
			catch {return false;}
			return true;
		}
		private bool OpenElement(string internal_name)
		{
			try {
				// Opens an element that the caller closes later. Attributes written after this
				// call attach to it until content or a child element is written.
				output.WriteStartElement(internal_name);
			}
			catch {return false;}
			return true;
		}
		/// <summary>
		/// Cleans up read values only when round_read_values is set. Magnitudes below 1e-8 become exactly 0.
		/// A value with no significant digits between the 7th and 10th decimal place is rounded to
		/// 9 places, which removes trailing binary noise. For example, 0.12345600000003 rounds to
		/// 0.123456 at both 6 and 10 places, so it becomes 0.123456. 0.12345678 differs at those
		/// precisions and is returned unchanged.
		/// </summary>
		private double TidyReadDouble(double x)
		{
			if (!round_read_values) {
				return x;
			}

			if (System.Math.Abs(x) < 1e-8) return 0;

			if (System.Math.Round(x,6) == System.Math.Round(x,10)) return System.Math.Round(x,9);

			return x;
		}

		#endregion


		#region Read Attributes


		private double ReadDoubleAttribute(string internal_name,double default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				try {
					double value;
					// NumberStyles.Float with _f138_ accepts surrounding whitespace, a leading
					// sign, a decimal point and an exponent. Thousands separators are not
					// accepted, so grouped text fails here and moves on to the true/false checks.
					if (double.TryParse(att_val,System.Globalization.NumberStyles.Float,_f138_,out value)) {
						// NaN or infinity is replaced by default_value, which then also passes
						// through TidyReadDouble. A default value can therefore come back rounded
						// when round_read_values is set.
						if (double.IsNaN(value) || double.IsInfinity(value)) value = default_value;
						return TidyReadDouble(value);
					} else {
						// Text that is not a number is compared case-insensitively with "true" and
						// "false", giving 1 or 0. Any other text falls through to default_value.
						if (att_val.ToLower()=="true") {
							return 1;
						} else if (att_val.ToLower()=="false") {
							return 0;
						}
					}
				}
				catch {}
			}
			return default_value;
		}

		private double ReadScaleAttribute(string internal_name,double default_value)
		{
			double val = ReadDoubleAttribute(internal_name,default_value);
			// Any scale with a magnitude below 1e-4 becomes 1. This includes a stored 0, or a
			// missing attribute when the default is 0, so a caller never gets a near-zero scale
			// from this method.
			if (System.Math.Abs(val) < 1e-4) val = 1;
			return val;
		}

		/// <summary>
		/// Reads one entry of a numbered attribute series (internal_name + num), matching the names
		/// written by WriteNumberedDoubleAttribute. end becomes true when the attribute is missing or cannot be parsed,
		/// which is how callers find the end of the series. A gap in the numbering ends it early.
		/// Unlike ReadDoubleAttribute, no NaN filtering or rounding is applied here.
		/// </summary>
		private double ReadNumberedDoubleAttribute(string internal_name,int num,out bool end)
		{
			end=false;
			string att_val=input.GetAttribute(internal_name + num.ToString());
			if (att_val!=null) {
				try {
					// double.Parse with only a provider uses Float and AllowThousands styles. The
					// method returns 0 whenever end is set, so callers must check end before using
					// the value.
					return double.Parse(att_val,_f138_);
				}
				catch {end=true;}
			} else {
				end=true;
			}
			return 0;
		}

		private PointD ReadPointAttributes(string internal_name1,double default_value1,string internal_name2,double default_value2)
		{
			// The two coordinates are read independently, so a missing or bad first attribute
			// falls back only for that coordinate.
			return new PointD(ReadDoubleAttribute(internal_name1,default_value1),ReadDoubleAttribute(internal_name2,default_value2));
		}

		private SizeD ReadSizeAttributes(string internal_name1,double default_value1,string internal_name2,double default_value2)
		{
			// Width and height follow the same rule as ReadPointAttributes: each falls back to its
			// own default separately.
			return new SizeD(ReadDoubleAttribute(internal_name1,default_value1),ReadDoubleAttribute(internal_name2,default_value2));
		}

		private double[] ReadDoubleArrayAttribute(string internal_name,double[] default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			try {
				if (att_val!=null) {
					// Splits on spaces and tabs and drops empty entries, so "1  2\t3" gives {1, 2,
					// 3}. Whitespace-only text, or one entry that fails to parse, returns the
					// whole default_value instead of a partial array.
					string[] arr=att_val.Split((" \t").ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length > 0) {
						double[] arr2=new double[arr.Length];
						for (int i=0; i < arr.Length; i++) {
							arr2[i]=double.Parse(arr[i],_f138_);
						}
						return arr2;
					}
				}
			}
			catch {}
			return default_value;
		}
		private string ReadStringAttribute(string internal_name,string default_value)
		{
			// A present but empty attribute is returned as an empty string, not as default_value,
			// unlike ReadConnectorTypeAttribute and ReadTextFrameStyleAttribute.
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return att_val;
			}
			return default_value;
		}
		private string[] ReadStringArrayAttribute(string internal_name,string[] default_value)
		{
			string[] arr=new string[1];
			// Reads the current element's text with XmlReader.ReadString, which moves the reader
			// forward. Text written by WriteLinesContent splits back into its lines.
			string cur2=input.ReadString();
			if (cur2!=null && cur2.Length > 0) {
				arr=cur2.Split(new char[] { '\n','\r' });
				return arr;
			}
			// Empty or missing text gives default_value, or an empty array when default_value is
			// null, so this method never returns null.
			if (default_value!=null) {
				arr=default_value;
			} else {
				arr=new string[0];
			}
			return arr;
		}
		/// <summary>
		/// Only a missing or empty attribute yields default_value. A present but unknown value
		/// yields NA via StringToConnectorType.
		/// </summary>
		private FTObject.SymbolType ReadConnectorTypeAttribute(string internal_name,FTObject.SymbolType default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (string.IsNullOrEmpty(att_val)) {
				return default_value;
			}
			return StringToConnectorType(att_val);
		}
		public static FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle StringToTextFrameStyle(string value,FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle default_value)
		{
			// Comparisons are exact and case-sensitive. TagNone and TagDefault map to the None and
			// Default frame styles, and TagRoundedRect maps to _e195_. Any other text gives
			// default_value.
			if (value==TagRect) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
			} else if (value==TagEllipse) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse;
			} else if (value==TagRoundedRect) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_;
			} else if (value==TagStadium) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape;
			} else if (value==TagDefault) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default;
			} else if (value==TagNone) {
				return FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
			}
			return default_value;
		}
		public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle ReadTextFrameStyleAttribute(string internal_name,FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			// An empty attribute is treated like a missing one and never reaches
			// StringToTextFrameStyle.
			if (!string.IsNullOrEmpty(att_val)) {
				return StringToTextFrameStyle(att_val,default_value);
			}
			return default_value;
		}
		/// <summary>
		/// Inverse of ConnectorTypeToString. Null or any unknown string gives NA rather than a caller default.
		/// </summary>
		public static FTObject.SymbolType StringToConnectorType(string value)
		{
			if (value!=null) {
				if (value==TagPneumatic) {
					return FTObject.SymbolType.Pneumatic;
				} else if (value==TagHydraulic) {
					return FTObject.SymbolType.Hydraulic;
				} else if (value==TagElectric) {
					return FTObject.SymbolType.Electric;
				} else if (value==TagElectricLabel) {
					return FTObject.SymbolType.ElectricLabel;
				} else if (value==TagPropElectricLabel) {
					return FTObject.SymbolType.PropElectricLabel;
				} else if (value==TagDigital) {
					return FTObject.SymbolType.Digital;
				} else if (value==TagGrafcet) {
					return FTObject.SymbolType.Grafcet;
				} else if (value==TagMechanical) {
					return FTObject.SymbolType.Mechanical;
				} else if (value==TagMechanicalLabel) {
					return FTObject.SymbolType.MechanicalLabel;
				} else if (value==TagRotational) {
					return FTObject.SymbolType.Rotational;
				} else if (value==TagRotationalLabel) {
					return FTObject.SymbolType.RotationalLabel;
				} else if (value==TagContactConnection) {
					return FTObject.SymbolType.ContactConnection;
				} else if (value==TagMechanical1d) {
					return FTObject.SymbolType.Mechanical1d;
				}
			}
			return FTObject.SymbolType.NA;
		}
		private FTComponent.DesignatingSystem ReadDesignatingSystemAttribute(string internal_name,FTComponent.DesignatingSystem default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				// Comparisons are exact and case-sensitive, and a present but unknown value gives
				// default_value. This differs from ReadConnectorDescriptionDisplayAttribute, which
				// maps unknown text to Individual.
				if (att_val==TagFluidic) {
					return FTComponent.DesignatingSystem._e1a9_;
				} else if (att_val==TagElectric) {
					return FTComponent.DesignatingSystem.Electric;
				} else if (att_val==TagUserDefined) {
					return FTComponent.DesignatingSystem.UserDefined;
				}
			}
			return default_value;
		}
		private System.DateTime ReadDateTimeAttribute(string internal_name,System.DateTime default_value)
		{
			try {
				// The default goes in as its binary form, so whatever ReadLongAttribute falls back
				// to converts back through FromBinary. A stored number that FromBinary rejects
				// throws, is caught, and gives default_value.
				return System.DateTime.FromBinary(ReadLongAttribute(internal_name,default_value.ToBinary()));
			}
			catch {}
			return default_value;
		}
		/// <summary>
		/// Rebuilds the flat-end and flat-join flags from "line-end" and "line-join" (exact value
		/// "flat"), written by WriteLineStyleAttribute. The flags are combined with the parsed pattern and also
		/// with default_value when the pattern is missing or unknown.
		/// </summary>
		private LineStyle ReadLineStyleAttribute(string internal_name,LineStyle default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			string att_val_2=input.GetAttribute("line-end");
			string att_val_3=input.GetAttribute("line-join");
			// Both flags are computed before the pattern, so every return path includes them. For
			// example, line-end="flat" with the dash token gives STY_DASH | STY_FLAT_END.
			LineStyle val=(att_val_2 != null && att_val_2=="flat" ? LineStyle.STY_FLAT_END : LineStyle.NONE) | ((att_val_3 != null) && (att_val_3=="flat") ? LineStyle.STY_FLAT_JOIN : LineStyle.NONE);

			if (att_val!=null) {
				if (att_val== TagSolid) {
					return LineStyle.STY_STDLINE | val;
				} else if (att_val== TagDot) {
					return LineStyle.STY_DOT | val;
				} else if (att_val== TagDash) {
					return LineStyle.STY_DASH | val;
				} else if (att_val== TagDashdot) {
					return LineStyle.STY_DASHDOT | val;
				}
			}
			// When the pattern is missing or unknown, the flags are ORed onto default_value, so
			// flag bits already set in the default stay set.
			return default_value | val;
		}
		/// <summary>
		/// Matches only the exact strings written by WriteGradientDirectionAttribute. Anything else, e.g. "360" or "45.0",
		/// gives default_value.
		/// </summary>
		private FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection ReadGradientDirectionAttribute(string internal_name,FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				if (att_val== "0") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.E;
				} else if (att_val== "45") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.NE;
				} else if (att_val== "90") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.N;
				} else if (att_val== "135") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.NW;
				} else if (att_val== "180") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.W;
				} else if (att_val== "225") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.SW;
				} else if (att_val== "270") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.S;
				} else if (att_val== "315") {
					return FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.SE;
				}
			}
			return default_value;
		}
		/// <summary>
		/// Only a missing attribute gives default_value. Any present value, after lower-casing,
		/// other than the All or None token reads as Individual. This mirrors WriteConnectorDescriptionDisplayAttribute, which writes
		/// a third token for everything else.
		/// </summary>
		private FTCircuit._f2db8_ ReadConnectorDescriptionDisplayAttribute(string internal_name,FTCircuit._f2db8_ default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				// Only the attribute text is lower-cased. TagAll and TagNone are compared exactly
				// as they are defined.
				att_val=att_val.ToLower();
				if (att_val== TagAll) {
					return FTCircuit._f2db8_.All;
				} else if (att_val== TagNone) {
					return FTCircuit._f2db8_.None;
				} else {
					return FTCircuit._f2db8_.Individual;
				}
			}
			return default_value;
		}
		/// <summary>
		/// Same pattern as ReadConnectorDescriptionDisplayAttribute: a present but unrecognised value reads as Individual, not
		/// default_value.
		/// </summary>
		private FTCircuit._f2dbb_ _f48ee_(string internal_name,FTCircuit._f2dbb_ default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				att_val=att_val.ToLower();
				if (att_val== TagDescription) {
					return FTCircuit._f2dbb_.Description;
				} else if (att_val== TagFormula) {
					return FTCircuit._f2dbb_._e9e_;
				} else {
					return FTCircuit._f2dbb_.Individual;
				}
			}
			return default_value;
		}
		private FTComponent.ComponentGraphics.TriConStyle ReadTriConStyleAttribute(string internal_name,FTComponent.ComponentGraphics.TriConStyle default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				att_val=att_val.ToLower();
				// Every member of the enum is tried, and names are compared in lower case, so
				// "Round" and "round" match the same member. Text that matches no name gives
				// default_value.
				System.Array arr=System.Enum.GetValues(typeof(FTComponent.ComponentGraphics.TriConStyle));
				foreach (FTComponent.ComponentGraphics.TriConStyle v in arr) {
					if (v.ToString().ToLower()==att_val) {
						return v;
					}
				}
			}
			return default_value;
		}
		/// <summary>
		/// A present value other than the Arc token reads as None, matching WriteLineJumpStyleAttribute, which writes
		/// the None token for every non-Arc style.
		/// </summary>
		private FTCircuit._f2ee5_ ReadLineJumpStyleAttribute(string internal_name,FTCircuit._f2ee5_ default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				att_val=att_val.ToLower();
				// The attribute text is lower-cased before it is compared with TagArc. Any present
				// text that does not match gives None rather than default_value.
				if (att_val== TagArc) {
					return FTCircuit._f2ee5_.Arc;
				} else {
					return FTCircuit._f2ee5_.None;
				}
			}
			return default_value;
		}
		private FTUnitLength ReadLengthUnitAttribute(string internal_name,FTUnitLength default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				// Any present text, even empty, goes to FTConvert.GetFTUnitLength, so the result
				// for an unknown unit is whatever that method returns, not default_value. Every
				// unit reader below follows the same rule.
				return FTConvert.GetFTUnitLength(att_val);
			}
			return default_value;
		}
		private FTUnitArea ReadAreaUnitAttribute(string internal_name,FTUnitArea default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitArea(att_val);
			}
			return default_value;
		}
		private FTUnitCurrent ReadCurrentUnitAttribute(string internal_name,FTUnitCurrent default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitCurrent(att_val);
			}
			return default_value;
		}
		private FTUnitVoltage ReadVoltageUnitAttribute(string internal_name,FTUnitVoltage default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitVoltage(att_val);
			}
			return default_value;
		}
		private FTUnitResistance ReadResistanceUnitAttribute(string internal_name,FTUnitResistance default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitResistance(att_val);
			}
			return default_value;
		}
		private FTUnitCapacity ReadCapacityUnitAttribute(string internal_name,FTUnitCapacity default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitCapacity(att_val);
			}
			return default_value;
		}
		private FTUnitFrequency ReadFrequencyUnitAttribute(string internal_name,FTUnitFrequency default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitFrequency(att_val);
			}
			return default_value;
		}
		private FTUnitPower ReadPowerUnitAttribute(string internal_name,FTUnitPower default_value)
		{
			string att_val=input.GetAttribute(internal_name);
			if (att_val!=null) {
				return FTConvert.GetFTUnitPower(att_val);
			}
			return default_value;
		}

		#endregion
	}
}
