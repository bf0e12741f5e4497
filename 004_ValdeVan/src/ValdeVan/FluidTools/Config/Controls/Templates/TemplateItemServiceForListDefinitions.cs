/*
 * Serves list-definition files to a template browser by checking them, reading and changing their
 * stored name, describing them, and rendering previews. Each file method loads the definition
 * fresh from disk through FlexListDefinition and catches any exception. On failure it returns a
 * fallback such as false, null, the file-name stem or partly filled info. Previews evaluate the
 * definition against the root object, circuit ID and translator set on this service, then draw the
 * resulting table to a bitmap clipped to the header rows plus a row limit. Creating new templates
 * is not offered.
 */
using System;
using System.Drawing;
using System.IO;
using ValdeVan.Common;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Controls;
using ValdeVan.FluidTools.Table.Base;
using DefaultContentTranslator = ValdeVan.Common.EmptyContentTranslator;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    public class TemplateItemServiceForListDefinitions : ITemplateItemService
    {
        /// <summary>
        /// Backing field for Translator; it stays null until Translator is first read or assigned.
        /// </summary>
        IContentTranslator _translator;

        public IFlexListObject _rootObject { get; set; }

        /// <summary>The list's root object (_rootObject), under the name the template dialog sets it by.</summary>
        public IFlexListObject CurrentFlexListObject { get { return _rootObject; } set { _rootObject = value; } }

        /// <summary>
        /// Circuit the evaluation is limited to when the loaded definition does not use all
        /// circuits.
        /// </summary>
        public long CurrentCircuitID { get; set; }
        /// <summary>
        /// Number of rows below the headers that a preview draws; zero or a negative value means no
        /// row range is set on the renderer.
        /// </summary>
        public int _thumbnailRowLimit { get; set; } = 10;

        public IContentTranslator Translator
        {
            // Lazily falls back to the shared empty translator, so assigning null brings the
            // default back on the next read.
            get => _translator ?? (_translator = DefaultContentTranslator.Instance);
            set => _translator = value;
        }

        public bool IsValidTemplate(string fileName)
        {
            return FlexListDefinition.IsValidListDefinition(fileName);
        }
        public string GetTemplateName(string fileName)
        {
            string result = String.Empty;
            try
            {
                // The file-name stem is the result whenever loading fails or the definition has no
                // stored name; for example, "lists\parts.xml" gives "parts".
                result = Path.GetFileNameWithoutExtension(fileName);

                FlexListDefinition loader = new FlexListDefinition();
                if (loader.Load(fileName))
                {
                    if (!string.IsNullOrEmpty((loader.Name)))
                    {
                        result = loader.Name;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        public bool Renamable(string fileName)
        {
            try
            {
                if (String.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                FileInfo info = new FileInfo(fileName);
                // A file counts as renamable only when its read-only attribute is clear.
                return !info.IsReadOnly;
            }
            catch (Exception)
            {
            }
            return false;
        }
        public bool RenameTemplate(string fileName, string name)
        {
            try
            {
                if (String.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(name))
                {
                    return false;
                }
                
                if (!File.Exists(fileName))
                {
                    return false;
                }
                FlexListDefinition loader = new FlexListDefinition();
                if (!loader.Load(fileName))
                {
                    return false;
                }
                // Only the name stored inside the definition changes; the file keeps its path, and
                // success is whatever Save reports.
                loader.Name = name;
                return loader.Save(fileName);
            }
            catch (Exception)
            {
            }
            return false;
        }

        public Bitmap CreatePreview(string fileName, Size size)
        {
            try
            {
                if (String.IsNullOrEmpty(fileName))
                {
                    return null;
                }

                if (size.IsEmpty)
                {
                    return null;
                }

                if (!File.Exists(fileName))
                {
                    return null;
                }
                FlexListDefinition loader = new FlexListDefinition();
                if (!loader.Load(fileName))
                {
                    return null;
                }
                // Evaluation uses _rootObject, CurrentCircuitID and Translator as they stand at
                // call time, so callers set them before asking for previews.
                FlexListView result = FLV_RebuildFlexListView(loader, _rootObject, Translator);
                FlexListViewBitmapRenderer visitor = new FlexListViewBitmapRenderer();

                int haederRows = (result == null ? 0 : result.GetNumberOfHeaderRows());
                // The clip covers all header rows plus the limit; with 2 header rows and the
                // default limit of 10, forceRow is 12 and the range spans rows 0 to 11 over every
                // column.
                int forceRow = (_thumbnailRowLimit > 0 ? haederRows + _thumbnailRowLimit : -1);
                if (forceRow > 0) {
                    Range forceRange = new Range(0, 0, forceRow - 1, (result).Columns.Count -1);
                    visitor.SetRange(forceRange);
                }
                visitor._borderOffset = new Point(10, 10);
                visitor._cellSpace = new Point(10, 10);
                visitor.ZoomFactor = GalriVia.SharedResources.dpi_scale;
                visitor._useCustomRange = true;
                // Accept walks the table into the renderer, which builds the Bitmap returned next.
                result.Accept(visitor);
                return visitor.Bitmap;
            }
            catch (Exception)
            {
            }
            return null;
        }
        public TemplateInfo CollectTemplateInfo(string fileName)
        {
            TemplateInfo result = new TemplateInfo();
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return result;
                }
                if (!File.Exists(fileName))
                {
                    return result;
                }
                FileInfo info = new FileInfo(fileName);
                // Created and last-changed times are formatted as the current culture's short date
                // and short time joined by a space.
                result.Add("~LabelFileCreated", info.CreationTime.ToShortDateString() + " " + info.CreationTime.ToShortTimeString(), TemplateInfo.Category.Date);
                result.Add("~LabelFileLastChange", info.LastWriteTime.ToShortDateString() + " " + info.LastWriteTime.ToShortTimeString(), TemplateInfo.Category.Date);

                FlexListDefinition loader = new FlexListDefinition();
                // If loading fails, the info still holds the two date entries added above.
                if (loader.Load(fileName))
                {
                    result.Add("~LabelName", loader.Name, TemplateInfo.Category.General);
                    result.Add("~LabelComment", loader.Comment, TemplateInfo.Category.General);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        
        public bool CanCreateNewTemplate() {
            return false;
        }

        public TemplateFile CreateNewTemplate()
        {
            return null;
        }

        /// <summary>
        /// Evaluates a definition into its table, and when the table holds only header rows it adds
        /// the view's position-row cells as one extra row.
        /// </summary>
        private FlexListView FLV_RebuildFlexListView(FlexListDefinition _definition, IFlexListObject rootObject, IContentTranslator translator)
        {

            FlexListEvaluationParams evalParams = new FlexListEvaluationParams();
            evalParams.ListDefinition = _definition;
            evalParams.RootObject = rootObject;
            evalParams._translator = translator;
            // A null circuit list is passed when the definition uses all circuits; otherwise the
            // list holds only CurrentCircuitID.
            evalParams.circuitIDs =(_definition._useAllCircuits ? null : new [] { CurrentCircuitID});
            FlexListResult flResult = FlexListEvaluator.Evaluate(evalParams);
            
            int totalHeaders = (flResult.Table == null ? 0 : flResult.Table.GetNumberOfHeaderRows());
            // The row is appended only when the table has no rows beyond its headers, so a
            // data-less preview still shows one row under the headers.
            if (flResult.Table !=null &&
                flResult.Table.Rows.Count == totalHeaders &&
                _definition != null && _definition.View != null)
            {
                CellBase[] infoCells = _definition.View.GetPositionRowCells();
                flResult.AppendAdditionalRow(infoCells);
            }
            return flResult.Table;
        }
    }
}
