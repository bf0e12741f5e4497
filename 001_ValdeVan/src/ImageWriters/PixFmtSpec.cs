namespace ImageWriters {
	/// <summary>Pixel format a writer is made for; gray scale formats stay below 100 (BitmapWriter.IsGrayScale tests that)</summary>
	public enum PixFmtSpec {
		GrayScale8bpp = 8,
		Color1bpp = 101,
		Color4bpp = 104,
		Color8bpp = 108,
		Color16bpp = 116,
		Color24bpp = 124,
		Color32bpp = 132
	}
}
