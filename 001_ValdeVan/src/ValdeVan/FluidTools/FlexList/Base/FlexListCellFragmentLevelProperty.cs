namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// This fragments returns a property from an object on a specific level (if possible).
	/// </summary>
	class FlexListCellFragmentLevelProperty : FlexListCellFragmentSimpleProperty
	{
		/// <summary>
		/// Gets the level.
		/// </summary>
		public int Level { get; private set; }


		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentLevelProperty"/> class with the given parameters.
		/// </summary>
		/// <param name="propertyName"> Property Name </param>
		/// <param name="level"> Zero-based Level in the hierarchy </param>
		public FlexListCellFragmentLevelProperty(string propertyName, int level)
			: base(propertyName)
		{
			Level = level;
		}


		/// <summary>
		/// Determines the Object whit the property we need to look for.
		/// </summary>
		protected override IFlexListObject DetermineTheObjectToAsk(IFlexListObject[] currentRowObjectList)
		{
			// With zero or one object, Level is ignored.
			if (currentRowObjectList == null || currentRowObjectList.Length == 0)
			{
				return null;
			}
			else if (currentRowObjectList.Length == 1)
			{
				return currentRowObjectList[0];
			}

			IFlexListObject currentObject = null;
			if (Level >= 0)
			{
				// A level past the end falls back to the last object, e.g. Level 5 with 3 objects
				// takes index 2.
				if (currentRowObjectList.Length > Level)
				{
					currentObject = currentRowObjectList[Level];
				}
				else
				{
					currentObject = currentRowObjectList[currentRowObjectList.Length - 1];
				}
			}
			else if (Level < 0)
			{
				// A negative level counts back from the last object: with 4 objects, -1 gives
				// index 2; below -3 clamps to index 0.
				if (Level >= 1 - currentRowObjectList.Length)
				{
					currentObject = currentRowObjectList[currentRowObjectList.Length - 1 + Level];
				}
				else
				{
					currentObject = currentRowObjectList[0];
				}
			}

			return currentObject;
		}
	}
}
