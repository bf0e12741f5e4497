using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// A simple property which represents an object's property value.
	/// </summary>
	class FlexListCellFragmentSimpleProperty : IFlexListCellFragment
	{
		/// <summary>
		/// Gets or sets the name of the property.
		/// </summary>
		public string PropertyName
		{
			get;
			private set;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentSimpleProperty"/> class.
		/// </summary>
		/// <param name="propertyName"> The name of the property. </param>
		public FlexListCellFragmentSimpleProperty(string propertyName)
		{
			PropertyName = propertyName;
		}


		/// <summary>
		/// Evaluates the fragment for the specified context.
		/// </summary>
		/// <param name="param"> The Row Evaluation context. </param>
		/// <param name="result"> The evaluation result that shall apply what is evaluated here. </param>
		public void Evaluate(FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result)
		{
			try
			{
				if (param == null) { return; }

				var propertyValue = GetPropertyValue(param.Objects, param.CurrentObjectIndex, param.ViewColumns, param.DkiLanguage);
				// An unknown property shows its own name as text unless HideUnknownProperties is
				// set, in which case the not-found value is appended.
				if (propertyValue == FlexListPropertyValue.PropertyNotFound
					&& !param.HideUnknownProperties)
				{
					result.Append(FlexListPropertyValue.Create(PropertyName));
				}
				else
				{
					result.Append(propertyValue);
				}
			}
			catch (Exception) { }
		}


        /// <summary>
        /// Gets the child fragments.
        /// </summary>
        public IEnumerable<IFlexListCellFragment> ChildFragments
        {
            get { yield return this; }
        }


		/// <summary>
		/// Gets the property value of another FM.List object for a specific object at the specified index.
		/// </summary>
		protected virtual IPropertyValue GetPropertyValue(IFlexListObject[] currentRowObjectList, int currentObjectIndex, ColumnCollection viewColumns, string dkiLanguage)
		{
			// Property name check
			if (String.IsNullOrEmpty(PropertyName))
			{
				// An empty property name gives an empty value, not the not-found value.
				return FlexListPropertyValue.Empty;
			}

			// Level check
			if (currentRowObjectList == null || currentRowObjectList.Length == 0)
			{
				// An empty object list counts as not found, so the property name may be shown.
				return FlexListPropertyValue.PropertyNotFound;
			}


			IFlexListObject currentObject = null;
			try
			{
				currentObject = DetermineTheObjectToAsk(currentRowObjectList);
				if (currentObject == null)
				{
					// Nothing found for specific level
					return FlexListPropertyValue.Empty;
				}

				// "object-type" is a reserved name, compared case-insensitively, that returns the
				// class display name instead of a property.
				if (String.Equals(PropertyName, "object-type", StringComparison.CurrentCultureIgnoreCase))
				{
					return FlexListPropertyValue.Create(currentObject.ObjectClass.DisplayName);
				}
				else
				{
					return currentObject.GetPropertyValue(PropertyName, dkiLanguage);
				}
			}
			catch (Exception) { }

			return FlexListPropertyValue.Empty;
		}

		/// <summary>
		/// Determines the Object whit the property we need to look for.
		/// </summary>
		protected virtual IFlexListObject DetermineTheObjectToAsk(IFlexListObject[] currentRowObjectList)
		{
			if (currentRowObjectList == null || currentRowObjectList.Length == 0)
			{
				return null;
			}

			// By default the last, deepest object of the row is asked.
			return currentRowObjectList[currentRowObjectList.Length - 1];
		}


		/// <summary>
		/// Gets a string presentation of this instance (for logging/debugging..).
		/// </summary>
		public override string ToString()
		{
			return string.Format("Property'{0}'", PropertyName ?? "null");
		}
	}
}
