using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using GalriVia;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class PreviewControl : ValdeVan.FluidTools.Common.Controls.CircPreviewControl
	{
		protected string m_EmbeddedPreviewTemplateFile;
		private Bitmap fontPreviewBitmap;

		#region Properties for better preview with selected fonts
		public bool UpdatePreviewBitmaps { get; set; }

		// The same settings under the names the option cells use.
		public bool AutoUpdate { get { return UpdatePreviewBitmaps; } set { UpdatePreviewBitmaps = value; } }
		public bool RedrawPreviewBitmaps { get { return UpdatePreviewBitmaps; } set { UpdatePreviewBitmaps = value; } }
		public int PreviewWidth { get { return Width; } set { Width = value; } }
		public int PreviewHeight { get { return Height; } set { Height = value; } }

		int m_Width = 100;
		int m_Height = 100;

		public int Width
		{
			get { return m_Width; }
			// Values outside 1 to 4755 are ignored silently, and the previous size is kept.
			set { if(value > 0 && value < 4756) // too high values result in an exception (out of memory)
				{ m_Width = value; if(UpdatePreviewBitmaps) UpdateFontPreviewBitmap(); }
			}
		}
		public int Height
		{
			get { return m_Height; }
			set { if(value > 0 && value < 4756)  // too high values result in an exception (out of memory)
				{ m_Height = value; if(UpdatePreviewBitmaps) UpdateFontPreviewBitmap(); } }
		}
		#endregion

		/// <summary>
		/// The rendered preview that the control shows.
		/// </summary>
		private Bitmap fontPreview
		{
			get { return CircPreviewBitmap; }
			set { CircPreviewBitmap = value; }
		}

		/// <summary>
		/// Whether touch or pen gestures pan and zoom the preview; the option previews take none.
		/// </summary>
		public bool UsesTouchDeviceInput { get; set; }

		public bool UsesPenDeviceInput { get; set; }

		public PreviewControl(string embeddedPreviewTemplateFile)
		{
			this.m_EmbeddedPreviewTemplateFile = embeddedPreviewTemplateFile;
			this.UsesTouchDeviceInput = false;
			this.UsesPenDeviceInput = false;
			this.UpdatePreviewBitmaps = true;
		}

		/// <summary>
		/// Renders the embedded template circuit into a cached bitmap sized Width by Height. Any
		/// failure leaves the previously shown fontPreview in place.
		/// </summary>
		public virtual void UpdateFontPreviewBitmap()
		{
			try
			{
				if(fontPreviewBitmap == null)
				{
					fontPreviewBitmap = new Bitmap(10, 10);
				}

				var templatefilename = CreateFontPreviewFile();
				if(string.IsNullOrEmpty(templatefilename))
				{
					return;
				}

				// The first preview control to render becomes the shared reference device when
				// none is set yet, and is never replaced here afterwards.
				if(SharedResources.reference_device == null)
				{
					SharedResources.reference_device = this;
				}

				XMLInOut xmlInOut = new XMLInOut(null);
				var preview_circuit = xmlInOut.XmlLoadCircuit(templatefilename, null, null, false, null);
				bool textLinksFlag = true;
				FTCircuit.UpdateTextLinks(preview_circuit.Components, preview_circuit, null, null, null, out _, out _, out _, ref textLinksFlag, null);

				// The preview control needs to be resized slightly to the final size
				var width = m_Width / 0.99;
				// Dividing by 0.99 renders slightly larger before scaling down. For example, a
				// width of 100 becomes 101.01, and the cast truncates it to 101 pixels.
				var height = m_Height / 0.99;

				using(var bitmap = preview_circuit.GetBitmap(null, (int)width, (int)height, 0, false, 0, null))
				{
					if(bitmap != null)
					{
						// The cached bitmap is only recreated when the size changes, so the
						// initial 10x10 placeholder gets replaced on the first successful render.
						if(fontPreviewBitmap.Width != Width || fontPreviewBitmap.Height != Height)
						{
							fontPreviewBitmap.Dispose();
							fontPreviewBitmap = new Bitmap(Width, Height, bitmap.PixelFormat);
						}

						using(var g = Graphics.FromImage(fontPreviewBitmap))
						{
							var r = new RectangleF(0, 0, fontPreviewBitmap.Width, fontPreviewBitmap.Height);
							var graphicsUnit = GraphicsUnit.Pixel;

							// Here we resize the image again to the proper size preserving metafile sharpness
							g.DrawImage(bitmap, 0, 0, r, graphicsUnit);
						}
					}
				}

				// This is also reached when GetBitmap returns null, so the placeholder or a stale
				// bitmap is assigned in that case.
				this.fontPreview = fontPreviewBitmap;
			}
			catch(Exception)
			{
				// Sometimes the Bitmap can't be created or fails for whatever reason
				// In such a case, just leave fontPreview as is
			}
		}

		protected virtual string CreateFontPreviewFile()
		{
			string templatefilename;
			try
			{
				string previewTemplate = LoadEmbeddedTemplate(this.m_EmbeddedPreviewTemplateFile);
				if(string.IsNullOrEmpty(previewTemplate))
				{
					return string.Empty;
				}

				// Replace pattern:
				string templateText = ReplaceTemplateVariablesWithValues(previewTemplate);

				// The same fixed temp file name is reused on every call, so each render overwrites
				// the previous file.
				templatefilename = Path.Combine(Path.GetTempPath(), "FontPreview.circ");
				File.WriteAllText(templatefilename, templateText);
			}
			catch(Exception)
			{
				return string.Empty;
			}

			return templatefilename;
		}

		/// <summary>
		/// Returns the template unchanged here, so subclasses override this to inject current
		/// option values.
		/// </summary>
		protected virtual string ReplaceTemplateVariablesWithValues(string template)
		{
			return template;
		}

		protected virtual string LoadEmbeddedTemplate(string embeddedTemplateFileName)
		{
			try
			{
				Assembly _assembly = Assembly.GetExecutingAssembly();
				foreach(var resourceName in _assembly.GetManifestResourceNames())
				{
					// Matches by suffix and takes the first matching resource. A short name can
					// therefore match a longer resource name that ends with it.
					if(resourceName.EndsWith(embeddedTemplateFileName))
					{
						using(Stream stream = _assembly.GetManifestResourceStream(resourceName))
						{
							using(StreamReader streamReader = new StreamReader(stream))
							{
								return streamReader.ReadToEnd();
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
			return string.Empty;
		}
	}
}
