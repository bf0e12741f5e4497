/*
 * Holds one named set of image export options: flags, three alternative size modes, output
 * numbers, a color, an optional font and a list of format names. Clone gives a copy that owns its
 * own font and format list. Equals compares two sets field by field and skips values whose
 * controlling flag makes them irrelevant. ToString returns the description.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace GalriVia
{
	public class ExportConfiguration
	{
		public string description = "";

		public bool aspect = true;
		public bool aspect_autodetect = false;

		/// <summary>
		/// Each of these flags makes Equals compare its own dimension pair: width/height,
		/// wh_width/wh_height or custom_width/custom_height. Nothing shown keeps them mutually
		/// exclusive, so every pair whose flag is set is compared.
		/// </summary>
		public bool     _optn_size = true;
		public bool     _optn_widthheight = false;
		public bool     _optn_custom = false;

		public bool     _optn_scale = true;
		public bool     antialias = true;
		public bool     grayscale = false;
		public bool     background = true;
		public bool     crop = false;
		public bool     border = false;
		public bool     invert = false;

		public double  scale = SharedResources.DefaultFactor;

		public bool export_con_d = true;
		public bool export_con_e = true;
		public bool export_con_esp = true;
		public bool export_con_p = true;
		public bool export_con_h = true;
		public bool export_con_m = true;
		public bool export_con_el = true;
		public bool export_labels = true;
		/// <summary>
		/// Equals reads neither frame_format, format_index, export_labels nor description, so two
		/// sets that differ only there compare equal.
		/// </summary>
		public int frame_format = -1;
		public bool frame = true;

		public int width = 100;
		public int height = 100;
		public int _wh_percentage = 100;

		public int wh_width;
		public int wh_height;
		public int custom_width;
		public int custom_height;
		public int format_index;

		public int res = 300;
		public int jpg_quality = 24;

		public Color color = Color.Black;
		public bool transparent = false;

		public Font font = null;

		/// <summary>
		/// Starts with the single entry "PNG"; Clone replaces this list in the copy, so the two
		/// never share it.
		/// </summary>
		public List<String> formats = new List<String>(new String[] { "PNG" });

		public ExportConfiguration(String descr)
		{ description = descr; }

		public override string ToString()
		{ return description; }

		public ExportConfiguration Clone()
		{
			// MemberwiseClone copies the font and list references as they are, so the next steps
			// swap both for new objects. Without that, changing the copy's formats would change
			// the original's.
			ExportConfiguration p = (ExportConfiguration)MemberwiseClone();
			if (font != null)
				p.font = (Font)font.Clone();
			else
				p.font = null;
			p.formats = new List<string>(formats.Count);
			p.formats.AddRange(formats);
			return p;
		}

		public override bool Equals(Object obj)
		{
			try
			{
				if (!(obj is ExportConfiguration))
					return false;

				ExportConfiguration c = (ExportConfiguration)obj;

				if (aspect != c.aspect) return false;
				// The autodetect flag is compared only while aspect is on, and the percentage only
				// while this autodetect flag is on.
				if (aspect && aspect_autodetect != c.aspect_autodetect) return false;

				if (_optn_size != c._optn_size) return false;
				if (_optn_widthheight != c._optn_widthheight) return false;
				if (_optn_custom != c._optn_custom) return false;

				if (_optn_scale != c._optn_scale) return false;
				if (antialias != c.antialias) return false;
				if (grayscale != c.grayscale) return false;
				if (background != c.background) return false;
				if (crop != c.crop) return false;
				if (transparent != c.transparent) return false;
				if (border != c.border) return false;
				if (invert != c.invert) return false;

				if (!FTCompare.Equals(scale, c.scale)) return false;

				if (aspect_autodetect && _wh_percentage != c._wh_percentage) return false;
				if (_optn_size && width != c.width) return false;
				if (_optn_size && height != c.height) return false;
				if (_optn_widthheight && wh_width != c.wh_width) return false;
				if (_optn_widthheight && wh_height != c.wh_height) return false;
				if (_optn_custom && custom_width != c.custom_width) return false;
				if (_optn_custom && custom_height != c.custom_height) return false;

				if (res != c.res) return false;
				if (jpg_quality != c.jpg_quality) return false;

				if (!FTCompare.Equals(color, c.color)) return false;
				// Fonts match by size, style and name rather than by reference; two null fonts
				// match, while one null font does not.
				if (font == null && c.font != null) return false;
				if (font != null && c.font == null) return false;
				if (font != null &&
					c.font != null)
				{
					if (!FTCompare.Equals(font.Size, c.font.Size)) return false;
					if (font.Style != c.font.Style) return false;
					if (font.Name != c.font.Name) return false;
				}

				// Together with the loop below, this makes format order irrelevant: {"PNG","JPG"}
				// equals {"JPG","PNG"}. Each entry here only has to appear somewhere in the other
				// list, so {"PNG","PNG"} and {"PNG","JPG"} also compare equal.
				if (formats.Count != c.formats.Count) return false;

				if (export_con_d != c.export_con_d) return false;
				if (export_con_e != c.export_con_e) return false;
				if (export_con_esp != c.export_con_esp) return false;
				if (export_con_p != c.export_con_p) return false;
				if (export_con_h != c.export_con_h) return false;
				if (export_con_m != c.export_con_m) return false;
				if (export_con_el != c.export_con_el) return false;
				if (frame != c.frame) return false;

				foreach (String f in formats)
					if (!c.formats.Contains(f))
						return false;

				return true;
			}
			catch
			{}

			// Reached only when the try block throws; any exception counts as not equal.
			return false;
		}
	}
}
