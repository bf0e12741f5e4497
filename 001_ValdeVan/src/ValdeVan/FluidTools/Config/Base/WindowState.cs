/*
 * Stores one document window's layout: file name, position, size, scroll offset, minimized and
 * maximized flags, zoom and a show index, along with copying and field-by-field equality.
 */
using System;
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base {


    public class WindowState {

        public string FileName { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public Point ViewportLocation { get; set; }

        /// <summary>
        /// The settings files name the scroll position of the view so.
        /// </summary>
        public Point ScrollPosition { get { return ViewportLocation; } set { ViewportLocation = value; } }

        public bool Minimized { get; set; }

        public bool Maximized { get; set; }

        public int Zoom { get; set; }

        public int ShowIndex { get; set; }

        public WindowState() { }

        /// <summary>
        /// Every member is a string or a value type, so later assignments to the copy or the source
        /// do not affect the other.
        /// </summary>
        protected WindowState(WindowState copy) {
            FileName = copy.FileName;
            Location = copy.Location;
            Size = copy.Size;
            ViewportLocation = copy.ViewportLocation;
            Minimized = copy.Minimized;
            Maximized = copy.Maximized;
            Zoom = copy.Zoom;
            ShowIndex = copy.ShowIndex;
        }
        
        public WindowState CreateCopy() { return new WindowState(this); }
        
        public bool IsEqualTo(WindowState other) {
            try {
                // A null argument is unequal; the same instance is equal without any field checks.
                if (other == null) return false;
                if (other == this) return true;
                if (!string.Equals(FileName, other.FileName, StringComparison.Ordinal)) return false;
                // Point and Size are structs, so Equals compares their coordinates and dimensions,
                // e.g. (10,20) equals any other (10,20).
                if (!Location.Equals(other.Location)) return false;
                if (!Size.Equals(other.Size)) return false;
                if (!ViewportLocation.Equals(other.ViewportLocation)) return false;
                if (Minimized != other.Minimized) return false;
                if (Maximized != other.Maximized) return false;
                if (Zoom != other.Zoom) return false;
                if (ShowIndex != other.ShowIndex) return false;
                return true;
            } catch (Exception) { }
            return false;
        }

    }

}
