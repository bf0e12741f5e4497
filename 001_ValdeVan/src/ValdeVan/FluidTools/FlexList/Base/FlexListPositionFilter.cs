/*
 * Presents another list source with its position properties hidden. Object classes pass through
 * unchanged, while a property is dropped when its name appears as a standalone token in one of the
 * position row template strings taken from the definition's view. The templates are read once, in
 * the constructor, so later changes to the definition are not seen. With no definition, or when
 * reading the templates throws, the template stays null and every property passes through.
 */
namespace ValdeVan.FluidTools.FlexList.Base {
	using System;
	using System.Collections.Generic;

	public class FlexListPositionFilter : IFlexListSource {
		private IFlexListSource _originalCollection;

		private FlexListDefinition _definition;
		private string[] _positionRowTemplate;

		public FlexListPositionFilter(IFlexListSource originalCollection, FlexListDefinition definition) {
			this._originalCollection = originalCollection;
			this._definition = definition;

			Init();
		}
		private void Init() {
			try {
				this._positionRowTemplate = null;
				if (this._definition != null) {
					this._positionRowTemplate = this._definition.View.GetPositionRowTemplate();
				}
			} catch (Exception) { }
		}

		public IEnumerable<FlexListObjectClass> GetObjectClasses() {
			if (this._originalCollection == null) { yield break; }

			foreach (FlexListObjectClass item in this._originalCollection.GetObjectClasses()) {
				yield return item;
			}
			yield break;
		}

		public IEnumerable<FlexListProperty> GetProperties(string listname) {
			if (this._originalCollection == null) { yield break; }

			foreach (FlexListProperty p in this._originalCollection.GetProperties(listname)) {
				if (this.IsPositionProperty(p)) { //filter position property
					continue;
				}
				yield return p;
			}
			yield break;
		}

		/// <summary>
		/// Returns at the first decisive match, in template order. Example with the name Price:
		/// "{Price}" matches at 1 after '{', so it returns true. In "Order.Price" the match follows
		/// '.', so it is skipped. In "UnitPrice" the match is part of a longer name, so it is
		/// skipped. "Price.Unit" matches at 0 followed by '.', so it counts as a relation and
		/// returns false at once, ending the search over later templates too.
		/// </summary>
		private bool IsPositionProperty(FlexListProperty property) {
			if (property == null || string.IsNullOrEmpty(property.Name)) { return false; }  //unknown property

			if (this._definition == null) { return false; }

			if (this._positionRowTemplate == null || this._positionRowTemplate.Length == 0) { return false; }  //nothing to check against

			foreach (string templateString in _positionRowTemplate) {
				if (!string.IsNullOrEmpty(templateString)) {
					int idx = 0;
					while (idx != -1 && idx < templateString.Length) {
						// Substring search; a match that is part of a longer name is skipped.
						idx = templateString.IndexOf(property.Name, idx);
						if (idx != -1) { //found it
							if (IsPartOfLongerName(templateString, idx, property.Name.Length)) {
								// Moves one character past the rejected match so that IndexOf
								// finds the next occurrence; the loop ends once IndexOf returns
								// -1.
								idx++;
								continue;
							}
							if (idx == 0) {
								if (templateString.Length > property.Name.Length && templateString[property.Name.Length] == '.') {
									//it's a relation so keep it
									return false;
								}
								return true;
							} else {
								if (templateString[idx - 1] != '.') {
									return true;
								} else {
									//something else, not this property
									idx++;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A letter, digit, underscore or hyphen directly on either side of the match makes it part
		/// of a longer name; each neighbour is bounds-checked before it is read.
		/// </summary>
		private static bool IsPartOfLongerName(string text, int start, int length) {
			int end = start + length;
			bool before = start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_' || text[start - 1] == '-');
			bool after = end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_' || text[end] == '-');
			return before || after;
		}
	}
}
