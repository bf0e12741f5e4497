using PdfSharp.Drawing;
using PdfSharp.Fonts;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Caching;
using System.Threading;
using System.Windows.Forms;

namespace LantaLix
{
	internal readonly struct ResolvedFont
	{
		public byte[] Data { get; }
		public bool IsBold { get; }
		public bool IsItalic { get; }

		public ResolvedFont(in byte[] data, in bool is_bold, in bool is_italic)
		{
			Data = data;
			IsBold = is_bold;
			IsItalic = is_italic;
		}
	}

	internal sealed class FontResolver : IFontResolver
	{
		public FontResolver(in string fonts_dir)
		{
			fontsDir = fonts_dir;
			// A trailing separator is added so the helper receives the directory in one consistent
			// form; null or empty means no directory argument is passed.
			if (!string.IsNullOrEmpty(fonts_dir))
				if (!fontsDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fontsDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
					fontsDir += Path.DirectorySeparatorChar;
		}

		public FontResolverInfo ResolveTypeface(string font_with_face_name, bool want_bold, bool want_italic)
		{
			var face_desc = MakeFontDescription(font_with_face_name, in want_bold, in want_italic);

			// Face descriptions carry the requested styles as suffixes, for example
			// "Arial,bold,italic", and serve both as cache key and as the helper's argument.
			var resolved = ResolveFont(in face_desc);
			// Null data means neither the helper nor the installed fonts produced this face.
			if (resolved.Data == null)
			{
				// Fall back to a generic sans-serif
				face_desc = MakeFontDescription(FontFamily.GenericSansSerif.GetName(0), in want_bold, in want_italic);
				resolved = ResolveFont(in face_desc);
				if (resolved.Data == null)
					// We're hosed.
					return null;
			}

			// Only the styles the font data lacks are requested for simulation; a real bold face
			// asked for as bold gives bold = false.
			var bold = want_bold && !resolved.IsBold;
			var italic = want_italic && !resolved.IsItalic;

			return new FontResolverInfo(face_desc, bold, italic);
		}

		/// <summary>
		/// PDFsharp passes back the face name from ResolveTypeface, which is the same cache key
		/// used here.
		/// </summary>
		public byte[] GetFont(string face_desc) => ResolveFont(in face_desc).Data;

		private static string MakeFontDescription(string font_name, in bool want_bold, in bool want_italic)
		{
			if (want_bold)
				font_name += ",bold";
			if (want_italic)
				font_name += ",italic";

			return font_name;
		}

		private ResolvedFont ResolveFont(in string font_desc)
		{
			object cached_item = MemoryCache.Default[font_desc];

			if (cached_item is ResolvedFont)
				return (ResolvedFont)cached_item;

			// Quotes are removed and trailing backslashes trimmed so the description cannot close
			// or escape its quoted argument; a trailing backslash would otherwise escape the
			// closing quote.
			var safe_desc = font_desc.Replace("\"", string.Empty).TrimEnd('\\');

			var start_info = new ProcessStartInfo
			{
				Arguments = "\"" + makeFontDataMmapName + "\" \"" + makeFontDataEntryMutexName + "\" \"" + makeFontDataExitMutexName + "\" \"" + safe_desc + "\"",
				CreateNoWindow = true,
				FileName = "./FontHelper.exe",
				UseShellExecute = false
			};

			// The helper is looked for in the working directory, else in the program's bin folder.
			if ( !File.Exists( start_info.FileName ) )
				start_info.FileName = Path.Combine( GalriVia.SharedResources.bin_path, "FontHelper.exe" );

			// Trailing backslashes are doubled, so that they do not escape the closing quote.
			if (!string.IsNullOrEmpty(fontsDir))
				start_info.Arguments += " \"" + fontsDir + new string('\\', fontsDir.Length - fontsDir.TrimEnd('\\').Length) + "\"";

			// We perform a preflight check to ensure that nothing can tamper with the external helper EXE that we are about to run.
			if (!FTPdfDoc.ValidateFontHelper(start_info.FileName))
				return new ResolvedFont();

			// When we spawn the child process, it is going to acquire the entry mutex.
			// When we believe that it has done so, we can acquire the exit mutex.
			// Then we release the entry mutex, and wait until the child process releases the exit mutex.
			// At that point we know that the child process has either exited or is ready to exit.
			// We check which condition it is in by just waiting for the process to exit, without a timeout.
			// If the process returns an error exit code, then something went wrong so we fall down to GDI. Otherwise, we extract the font data.
			using (var exit_mutex = new Mutex(true, makeFontDataExitMutexName))
			{
				using (var process = Process.Start(start_info))
				{
					// Wait for the child procees to obtain the entry mutex.
					Mutex mutex;
					while (!Mutex.TryOpenExisting(makeFontDataEntryMutexName, out mutex))
					{
						if (process.HasExited)
						{
							// The exit mutex was created owned by this thread and must be released
							// before leaving, or it is abandoned.
							exit_mutex.ReleaseMutex();
							var resolved_gdi = ResolveFontGdi(in font_desc);

							// Failures are cached too, so a face that falls back to GDI does not
							// spawn the helper again.
							MemoryCache.Default[font_desc] = resolved_gdi;
							return resolved_gdi;
						}
					}

					using (mutex)
					{
						mutex.WaitOne();
						mutex.ReleaseMutex(); // hand over mutex ownership as late as possible
						using (var mmap = MemoryMappedFile.OpenExisting(makeFontDataMmapName))
						{
							using (var accessor = mmap.CreateViewAccessor())
							{
								// The shared view is open before the exit mutex is released, so
								// the mapping stays alive for the reads below even if the helper
								// closes its own handle and exits.
								exit_mutex.ReleaseMutex();

								var data_size = accessor.ReadInt32(0);
								var is_bold = accessor.ReadBoolean(4);
								var is_italic = accessor.ReadBoolean(5);
								// The helper writes a 6-byte header: an Int32 byte count at offset
								// 0, then bold and italic flags at 4 and 5; the font bytes start
								// at 6. The count must fit the remaining capacity, so with a
								// capacity of 1006 at most 1000 bytes are read.
								var size_valid = data_size >= 0 && data_size <= accessor.Capacity - 6;
								byte[] final_buffer = size_valid ? new byte[data_size] : null;
								if (size_valid)
									accessor.ReadArray(6, final_buffer, 0, data_size);

								process.WaitForExit();

								if (!size_valid || process.ExitCode != 0)
								{
									var resolved_gdi = ResolveFontGdi(in font_desc);

									MemoryCache.Default[font_desc] = resolved_gdi;
									return resolved_gdi;
								}

								var resolved = new ResolvedFont(in final_buffer, in is_bold, in is_italic);

								MemoryCache.Default[font_desc] = resolved;
								return resolved;
							}
						}
					}
				}
			}
		}

		private static byte[] GetFontDataGdi(in FontFamily family, in FontStyle style)
		{
			try
			{
				using (var graphics = Graphics.FromImage(new Bitmap(1, 1)))
				using (var font = new Font(family, 8.0f, style))
				using (var font_guard = new RaiiGuard<IntPtr>(font.ToHfont(), h => Interop.DeleteObject(h)))
				using (var hdc_guard = new RaiiGuard<IntPtr>(graphics.GetHdc(), h => { graphics.ReleaseHdc(); }))
				{
					var old_obj = Interop.SelectObject(hdc_guard.Value, font_guard.Value);
					if (old_obj == UIntPtr.Zero || old_obj == Interop.HGDI_ERROR)
						return null;

					var data_size = Interop.GetFontData(hdc_guard.Value, 0, 0, null, 0);
					// GetFontData reports failure as GDI_ERROR, which is all bits set.
					if (data_size == uint.MaxValue)
						return null;

					var buffer = new byte[data_size];
					// A short read is treated as failure rather than returning a partial font.
					if (Interop.GetFontData(hdc_guard.Value, 0, 0, buffer, data_size) != data_size)
						return null;

					return buffer;
				}
			}
			catch (Exception)
			{
				// Any GDI or font construction failure ends in null, which the callers treat as an
				// unresolved face.
				return null;
			}
		}

		private ResolvedFont ResolveFontGdi(in string face_desc)
		{
			// Token 0 is the family name; the other tokens are the style suffixes added by
			// MakeFontDescription.
			var tokens = face_desc.Split(',');
			var font_name = tokens[0];

			using (var font_collection = new InstalledFontCollection())
			{
				foreach (var family in font_collection.Families)
				{
					var enum_font_name = family.GetName(0);
					if (string.Compare(font_name, enum_font_name, StringComparison.OrdinalIgnoreCase) != 0)
						continue;

					var is_bold = Array.IndexOf(tokens, "bold") != -1;
					var is_italic = Array.IndexOf(tokens, "italic") != -1;
					// Regular is zero, so OR-ing it leaves the other flag unchanged.
					var style = (is_bold ? FontStyle.Bold : FontStyle.Regular) | (is_italic ? FontStyle.Italic : FontStyle.Regular);
					var data = GetFontDataGdi(in family, in style);

					return new ResolvedFont(in data, in is_bold, in is_italic);
				}
			}

			return new ResolvedFont();
		}

		private readonly string fontsDir;

		static readonly string makeFontDataMmapName = "fluid_draw_make_font_data_mmap";
		static readonly string makeFontDataEntryMutexName = "fluid_draw_make_font_data_entry_mutex";
		static readonly string makeFontDataExitMutexName = "fluid_draw_make_font_data_exit_mutex";
	}

	internal sealed class RaiiGuard<T> : IDisposable
	{
		public T Value { get; private set; }
		private Action<T> Cleanup;

		public RaiiGuard(T guarded_obj, Action<T> cleanup)
		{
			Value = guarded_obj;
			Cleanup = cleanup;
		}

		public void Dispose()
		{
			Cleanup?.Invoke(Value);
			// Clearing the action makes Dispose idempotent, so the finalizer does not run cleanup
			// a second time.
			Cleanup = null;
		}

		~RaiiGuard() => Dispose();
	}
}
