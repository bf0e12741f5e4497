using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Carries the context handed to fragment evaluation; all members are settable and may be left
	/// null.
	/// </summary>
	public class FlexListEvaluationParams
	{
		public FlexListDefinition ListDefinition { get; set; }
		public IFlexListObject RootObject { get; set; }
		public long[] circuitIDs { get; set; }
		public IContentTranslator ContentTranslator { get; set; }
		public string ObjectDataBase { get; set; }

		/// <summary>
		/// The translator under the names the callers use.
		/// </summary>
		public IContentTranslator Translator { get { return ContentTranslator; } set { ContentTranslator = value; } }
		public IContentTranslator _translator { get { return ContentTranslator; } set { ContentTranslator = value; } }
		public IContentTranslator TextTranslator { get { return ContentTranslator; } set { ContentTranslator = value; } }

		/// <summary>
		/// The language of the object data base texts (ObjectDataBase) under the names the callers
		/// use.
		/// </summary>
		public string DKILanguage { get { return ObjectDataBase; } set { ObjectDataBase = value; } }
	}	
}
