/*
 * Resolves attribute links by passing the link to the GetAttributeValue method of the collection
 * given to the constructor and returning its result; the object and document ids supplied by
 * callers do not affect the lookup. Empty links, a null collection and exceptions all give null.
 */
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using GalriVia;
using System;
using IAttributeLinkResolver2 = ValdeVan.Common.IReferencesResolver;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public class ReferenceResolverForDrawingFrameAttributes : IAttributeLinkResolver2
    {
        private DrawingFrameAttributeCollection m_DrawingFrameAttributes;

        public ReferenceResolverForDrawingFrameAttributes(DrawingFrameAttributeCollection drawingFrameAttributes)
        {
            m_DrawingFrameAttributes = drawingFrameAttributes;
        }

        public string ResolveAttributeLink(string attributeLink, long objId)
        {
            try
            {
                if (string.IsNullOrEmpty(attributeLink))
                {
                    return null;
                }
            
                // Only need to return value
                if (m_DrawingFrameAttributes != null)
                {
                    return m_DrawingFrameAttributes.GetAttributeValue(attributeLink);
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Passes the first entry of docIdPath, or -1 when there is none, to the other overload;
        /// resolved is true only for a non-empty value, so an attribute whose value is empty
        /// reports unresolved.
        /// </summary>
        public string ResolveAttributeLink(string attributeLink, long[] docIdPath, out bool resolved)
        {
            resolved = false;

            try
            {
                long docId = -1;
                if (docIdPath != null && docIdPath.Length > 0)
                {
                    docId = docIdPath[0];
                }
                string val = this.ResolveAttributeLink(attributeLink, docId);
                if (!string.IsNullOrEmpty(val))
                {
                    resolved = true;
                }
                return val;
            }
            catch (Exception) { }

            return null;
        }
    }
}
