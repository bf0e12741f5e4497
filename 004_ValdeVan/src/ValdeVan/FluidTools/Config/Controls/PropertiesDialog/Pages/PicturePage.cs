using System;
using System.Collections.Generic;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// The page of a picture (a Bitmap object): the image file, and whether the drawing links the file or keeps
    /// a copy of it. Both are the picture primitive's (the first of the first layer): its image link and its
    /// linked flag.
    /// </summary>
    public class PicturePage : OptionsPage
    {
        public PathOption ImageFile { get; set; } = new PathOption("ImageFile");
        public BoolOption LinkImage { get; set; } = new BoolOption("LinkImage", false);

        readonly FTComponent _component;
        readonly Action _updatePreview;

        /// <summary>The page, for a picture object; else null.</summary>
        public static PicturePage Create(List<Style> pageStyles, FTComponent component, PropertiesDialogContext context, Action updatePreview, Action<bool> lockDialog)
        {
            try
            {
                if (component != null && component.ClassType == FTObject.ObjectType.Bitmap && component.GraphProps?.Layers != null &&
                    component.GraphProps.Layers.Length > 0 && component.GraphProps.Layers[0].get_prim_count > 0)
                    return new PicturePage(pageStyles, component, updatePreview);
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected PicturePage(List<Style> pageStyles, FTComponent component, Action updatePreview) : base("picture")
        {
            _component = component;
            _updatePreview = updatePreview;
            DisplayName = "~TabPicture";
            HelpLinkRef = "dlg-tab-picture";
            var page = new Page(Ident) { DisplayName = DisplayName, HelpLinkRef = HelpLinkRef, Columns = 6 };
            if (pageStyles != null)
                foreach (Style style in pageStyles)
                    page.AddStyle(style);
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";
            Row fileRow = page.Body.AddRow();
            fileRow.AddLabel("ImageFile.Label", "~ImageFile", 2);
            fileRow.AddPathTextBox(ImageFile.Ident, 4);
            page.Body.AddRow().AddCheckBox(LinkImage.Ident, "~LinkImage", 6);
            XmlNode = page.CreateXmlNode(false);
            SetOptionValues(component);
        }

        /// <summary>Shows the image file of the picture c.</summary>
        public void SetOptionValues(FTComponent c)
        {
            try
            {
                var picture = c.GraphProps.Layers[0]._f37e1_[0];
                LinkImage.Value = picture.is_linked;
                ImageFile.Value = picture.image_link ?? string.Empty;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>A new file or link mode shows in the working copy (and its preview) at once.</summary>
        public override void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);
            if (eventArgs?.Option == ImageFile || eventArgs?.Option == LinkImage)
            {
                WriteTo(_component);
                _updatePreview?.Invoke();
            }
        }

        /// <summary>Writes the image file and link mode into the picture c.</summary>
        public void ApplyValuesTo(FTComponent c, FTCircuit circ)
        {
            if (WriteTo(c))
                circ?.SetChangedFlag();
        }

        bool WriteTo(FTComponent c)
        {
            try
            {
                var layer = c.GraphProps.Layers[0];
                if (string.Equals(layer._f37e1_[0].image_link, ImageFile.Value) && layer._f37e1_[0].is_linked == LinkImage.Value)
                    return false;
                // the link mode first: it decides where the image link is kept
                layer._f37e1_[0].is_linked = LinkImage.Value;
                layer._f37e1_[0].image_link = string.IsNullOrEmpty(ImageFile.Value) ? null : ImageFile.Value;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
