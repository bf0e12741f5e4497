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
	}	
}
