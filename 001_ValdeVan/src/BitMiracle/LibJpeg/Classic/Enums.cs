namespace BitMiracle.LibJpeg.Classic
{
/* Known color spaces. */
enum ColorSpaceCode
{
  /// <summary>
  /// The order matches the public Colorspace enum, so an integer cast maps one to the other.
  /// </summary>
  JCS_UNKNOWN,		/* error/unspecified */
  JCS_GRAYSCALE,	/* monochrome */
  JCS_RGB,		/* red/green/blue */
  JCS_YCbCr,		/* Y/Cb/Cr (also known as YUV) */
  JCS_CMYK,		/* C/M/Y/K */
  JCS_YCCK		/* Y/Cb/Cr/K */
}

/* DCT/IDCT algorithm options. */
enum DctMethodCode
{
  JDCT_ISLOW,	/* slow but accurate integer algorithm */
  JDCT_IFAST,	/* faster, less accurate integer method */
  JDCT_FLOAT	/* floating-point: accurate, fast on fast HW */
};

/* Dithering options for decompression. */
enum DitherModeCode
{
  JDITHER_NONE,	/* no dithering */
  JDITHER_ORDERED,	/* simple ordered dither */
  JDITHER_FS	/* Floyd-Steinberg error diffusion dither */
};

/// <summary>
/// DensityUnitCode and the public DensityUnit share the same order, so an integer cast maps between
/// them.
/// </summary>
enum DensityUnitCode : int
{
	Unknown,
	DotsInch,
	DotsCm
}

public enum DensityUnit
{
	Unknown,

	DotsInch,

	DotsCm
}

/* Return value is one of: */
enum HeaderReadResult
{
  /// <summary>
  /// JPEG_SUSPENDED means more input data is needed, not that an error occurred.
  /// </summary>
  JPEG_SUSPENDED,	/* Suspended due to lack of input data */
  JPEG_HEADER_OK,	/* Found valid image datastream */
  JPEG_HEADER_TABLES_ONLY,	/* Found valid table-specs-only datastream */
  JPEG_REACHED_SOS,	/* Reached start of new scan */
  JPEG_REACHED_EOI,	/* Reached end of image */
  JPEG_ROW_COMPLETED,	/* Completed one iMCU row */
  JPEG_SCAN_COMPLETED	/* Completed last iMCU row of a scan */
}
}
