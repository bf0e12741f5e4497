using ValdeVan.Common;
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Zwischenergebniszeile
    /// </summary>
    public class FlexListIntermediateResultRow
    {
        /// <summary>
        /// One shared empty array is returned for a missing cell. ToString compares against this
        /// instance by reference to tell "no references" apart from a stored array.
        /// </summary>
        private static readonly long[] m_EmptyLongArray = new long[0];

        /// <summary>
        /// Gets the objects or sets the objects which have been computed in the calculation step before applying the ValueFragments.
        /// </summary>
        /// <value>
        /// The objects which have been computed in the calculation step before applying the ValueFragments.
        /// </value>
        public IFlexListObject[] Objects { get; set; }

        /// <summary>
        /// Textinhalt der Zellen
        /// </summary>
        public string[] Content { get; set; }

        public string[] ContentInfos { get; set; }

        public long[][] ReadReferences { get; set; }

        internal FlexListCellFragmentEvaluationResult[] EvaluationResults { get; set; }

        // The grouping names the same per-cell data so: the content infos are the cells' extra
        // data, the read references their object ids, the evaluation results their templates.
        public string[] ExtraDatas { get { return ContentInfos; } set { ContentInfos = value; } }

        public long[][] ObjectIDs { get { return ReadReferences; } set { ReadReferences = value; } }

        internal FlexListCellFragmentEvaluationResult[] Templates { get { return EvaluationResults; } set { EvaluationResults = value; } }

        public string GetExtraData(int index)
        {
            return GetContentInfo(index);
        }

        public long[] GetObjectIDs(int index)
        {
            return GetReadReferences(index);
        }

        public FlexListIntermediateResultRow()
        {
        }

        /// <summary>
        /// Sizes of 0 or less leave all arrays null; the getters then return empty values.
        /// </summary>
        public FlexListIntermediateResultRow(int size)
        {
            if (size > 0)
            {
                Content = new string[size];
                ContentInfos = new string[size];
                ReadReferences = new long[size][];
                EvaluationResults = new FlexListCellFragmentEvaluationResult[size];
            }
        }

        /// <summary>
        /// Get the text content of a specific cell
        /// </summary>
        /// <param name="index">the index of the cell to get</param>
        public string GetContent( int index )
        {
            if (this.Content == null)
            {
                return string.Empty;
            }

            if (this.Content.Length == 0)
            {
                return string.Empty;
            }

            if (index < 0 || index >= this.Content.Length)
            {
                return string.Empty;
            }

            return Content[index];
        }

        /// <summary>
        /// Get the content info of a specific cell
        /// </summary>
        /// <param name="index">the index of the cell to get</param>
        public string GetContentInfo( int index )
        {
            if (this.ContentInfos == null)
            {
                return string.Empty;
            }

            if (this.ContentInfos.Length == 0)
            {
                return string.Empty;
            }

            if (index < 0 || index >= this.ContentInfos.Length)
            {
                return string.Empty;
            }

            return ContentInfos[index];
        }

        /// <summary>
        /// Get all read references of a specific cell
        /// </summary>
        /// <param name="index">the index of the cell to get</param>
        public long[] GetReadReferences( int index )
        {
            if (this.ReadReferences == null)
            {
                return m_EmptyLongArray;
            }

            if (this.ReadReferences.Length == 0)
            {
                return m_EmptyLongArray;
            }

            if (index < 0 || index >= this.ReadReferences.Length)
            {
                return m_EmptyLongArray;
            }

            return ReadReferences[index];
        }

		public override string ToString()
		{
			try
			{
                if (Content == null)
                {
                    return "Content: null";
                }
                else if (Content.Length == 0)
                {
                    return "Content: empty";
                }

                // Each cell is printed as 'text', 'null' or 'empty', followed by its references in
                // braces, for example 'A'{5 7},'empty'{}.
                string content = "";
                for (int index = 0; index < Content.Length; index++)
                {
                    if (content.Length > 0) content += ",";

                    if (Content[index] == null)
                    {
                        content += "'null'";
                    }
                    else if (Content[index] == string.Empty)
                    {
                        content += "'empty'";
                    }
                    else
                    {
                        content += "'" + Content[index] + "'";
                    }

                    content += "{";
                    if (GetReadReferences( index ) != m_EmptyLongArray)
                    {
                        content += string.Join(" ", Array.ConvertAll<long, string>(GetReadReferences( index ), item => item.ToString()));
                    }
                    content += "}";
                }

                return $"Content: {content}";
            }
			catch (Exception)
			{
			}
			return "";
		}
    }
}
