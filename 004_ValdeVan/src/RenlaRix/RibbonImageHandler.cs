/*
 * Loads an icon from a file or stream, trying SVG first and then a raster image, and sets it as
 * both small and large image of one assigned ribbon object via RibbonAndStatusBar. SVG sources
 * stay as an SvgBitmap and are rendered to a bitmap at PreferedSize when first read or when the
 * SVG or size changes. Initialized reports whether either load attempt succeeded.
 */
using System;
using System.Drawing;
using System.IO;
using DevExpress.Utils.Svg;

namespace RenlaRix
{
    public class RibbonImageHandler
    {
        #region Properties
        public Image Img
        {
            get
            {
                // With an SVG but no bitmap, the first read renders one at PreferedSize, which is
                // 1024x768 unless changed.
                if (img == null && svg != null)
                {
                    img = svg.Render(PreferedSize, null);
                }
                return img;
            }
            set
            {
                img = value;
                // Reads back through the getter, so assigning null while an SVG is loaded pushes a
                // freshly rendered bitmap instead.
                RibbonAndStatusBar.SetSmallImage(assignedObject, Img);
                RibbonAndStatusBar.SetLargeImage(assignedObject, Img);
            }
        }
        public SvgImage Svg
        {
            get
            {
                return svg?.SvgImage;
            }
            set
            {
                #region
                // On a failed conversion or a null value the SVG is dropped, but the current
                // bitmap in img stays.
                if (value != null)
                {
                    try
                    {
                        svg = new SvgBitmap(value);
                    }
                    catch (Exception ex)
                    {
                        value = null;
                        svg = null;
                    }
                }
                else
                {
                    svg = null;
                }
                #endregion
                if (svg != null)
                {
                    // The new rendering reaches the assigned object only on a later Assign or Img
                    // set.
                    img = svg.Render(PreferedSize, null);
                }
            }
        }
        public Size PreferedSize
        {
            get { return _preferedSize; }
            set
            {
                _preferedSize = value;
                if (svg != null)
                {
                    if (img == null || img.Size != PreferedSize)
                    {
                        img = svg.Render(PreferedSize, null);
                    }
                }
            }
        }


        public bool Initialized { get; private set; } = false;
        #endregion

        #region member
        private System.Drawing.Size _preferedSize = new System.Drawing.Size(1024, 768);
        private Image img = null;
        private SvgBitmap svg = null;
        private object assignedObject = null;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="filepath">can be svg file or bitmap file</param>
        public RibbonImageHandler(string filepath)
        {
            LoadFile(filepath);
        }
        public RibbonImageHandler(Stream filestream)
        {
            LoadStream(filestream);
        }

        public bool Assign(object assignObject)
        {
            bool result = true;
            if (assignedObject != null)
            {
                result = RibbonAndStatusBar.ResetImage(assignedObject);
            }
            // The reset's outcome is discarded, so only the two set calls below decide the return
            // value.
            result = true;

            assignedObject = assignObject;
            // Images are set here for both SVG and bitmap icons.
            result &= RibbonAndStatusBar.SetSmallImage(assignedObject, Img);
            result &= RibbonAndStatusBar.SetLargeImage(assignedObject, Img);
            return result;
        }

        private void LoadFile(string filepath)
        {
            try
            {
                // On any SVG failure the same path is retried as a raster image; if both fail,
                // Initialized stays false and no image is held.
                svg = SvgBitmap.FromFile(filepath);
                this.Initialized = true;
            }
            catch (Exception ex)
            {
                try
                {
                    img = Image.FromFile(filepath);
                    this.Initialized = true;
                }
                catch (Exception exi)
                {

                }
            }

        }
        private void LoadStream(Stream filestream)
        {
            // The stream must be non-null, since this runs outside the try; the start is saved so
            // the raster attempt rereads from where SVG parsing began.
            long startPosition = filestream.CanSeek ? filestream.Position : 0;
            try
            {
                svg = SvgBitmap.FromStream(filestream);
                this.Initialized = true;
            }
            catch (Exception ex)
            {
                try
                {
                    // Non-seekable streams cannot be rewound, so the raster attempt reads on from
                    // wherever the SVG attempt stopped.
                    if (filestream.CanSeek)
                    {
                        filestream.Position = startPosition;
                    }
                    img = Image.FromStream(filestream);
                    this.Initialized = true;
                }
                catch (Exception exi)
                {

                }
            }
        }
    }
}
