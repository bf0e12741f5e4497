using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Base;
using IFlexListPropertiesList = ValdeVan.FluidTools.FlexList.Base.IFlexScriptPropertyDirectory;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// The properties of a list's objects, with the user-defined attributes of every object class offered for
    /// each class (an attribute set on one kind of object can be listed for the others too).
    /// </summary>
    public class FlexListPropertiesListWithUserDefinedAttributes : IFlexListPropertiesList
    {
        readonly IFlexListPropertiesList _list;

        public FlexListPropertiesListWithUserDefinedAttributes(IFlexListPropertiesList list)
        {
            _list = list;
        }

        public IEnumerable<FlexListObjectClass> GetObjectClasses() => _list?.GetObjectClasses() ?? Enumerable.Empty<FlexListObjectClass>();

        public IEnumerable<FlexListProperty> GetProperties(string objectClassName)
        {
            if (_list == null)
                yield break;
            var names = new HashSet<string>();
            foreach (FlexListProperty property in _list.GetProperties(objectClassName))
            {
                if (property?.Name != null)
                    names.Add(property.Name);
                yield return property;
            }
            foreach (FlexListObjectClass objectClass in _list.GetObjectClasses())
            {
                if (objectClass == null || objectClass.Name == objectClassName)
                    continue;
                foreach (FlexListProperty property in _list.GetProperties(objectClass.Name))
                {
                    if (property?.Name != null && property.Name.StartsWith("user-attribute", StringComparison.Ordinal) && names.Add(property.Name))
                        yield return property;
                }
            }
        }
    }

    /// <summary>
    /// The properties of a list's objects, each named with the level selector of its object class in the list's
    /// object selection (e.g. "e[1].designation" for the objects below the first level), as the list's formulas
    /// address them.
    /// </summary>
    public class FlexListPropertiesListWithLevelSelector : IFlexListPropertiesList
    {
        readonly IFlexListPropertiesList _list;
        readonly FlexListObjectSelectionCollection _objectSelection;

        public FlexListPropertiesListWithLevelSelector(IFlexListPropertiesList list, FlexListObjectSelectionCollection objectSelection)
        {
            _list = list;
            _objectSelection = objectSelection;
        }

        public IEnumerable<FlexListObjectClass> GetObjectClasses() => _list?.GetObjectClasses() ?? Enumerable.Empty<FlexListObjectClass>();

        public IEnumerable<FlexListProperty> GetProperties(string objectClassName)
        {
            if (_list == null)
                yield break;
            string level = _objectSelection?.GuessLevelSelectorFor(objectClassName) ?? "";
            foreach (FlexListProperty property in _list.GetProperties(objectClassName))
            {
                if (property == null || string.IsNullOrEmpty(level))
                {
                    yield return property;
                    continue;
                }
                // a copy is renamed, not the property of the list below
                FlexListProperty leveled = property.CreateCopy();
                leveled.Name = level + "." + leveled.Name;
                yield return leveled;
            }
        }
    }

    /// <summary>
    /// The properties of a list's objects without those that a column of the list already shows (a column whose
    /// formula names the property).
    /// </summary>
    public class FlexListPropertiesListWithExcludedUsedColumns : IFlexListPropertiesList
    {
        readonly IFlexListPropertiesList _list;
        readonly string[] _columnContents;

        public FlexListPropertiesListWithExcludedUsedColumns(IFlexListPropertiesList list, FlexListDefinition listDefinition)
        {
            _list = list;
            _columnContents = listDefinition?.View?.GetPositionRowTemplate() ?? new string[0];
        }

        public IEnumerable<FlexListObjectClass> GetObjectClasses() => _list?.GetObjectClasses() ?? Enumerable.Empty<FlexListObjectClass>();

        public IEnumerable<FlexListProperty> GetProperties(string objectClassName)
        {
            if (_list == null)
                return Enumerable.Empty<FlexListProperty>();
            return _list.GetProperties(objectClassName).Where(property => property == null || !IsUsed(property.Name));
        }

        bool IsUsed(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            foreach (string content in _columnContents)
            {
                if (string.IsNullOrEmpty(content))
                    continue;
                for (int index = content.IndexOf(name, StringComparison.Ordinal); index >= 0; index = content.IndexOf(name, index + 1, StringComparison.Ordinal))
                {
                    // the name must stand alone in the formula, not be part of a longer name
                    bool startsAlone = index == 0 || !IsNameChar(content[index - 1]);
                    int end = index + name.Length;
                    bool endsAlone = end == content.Length || !IsNameChar(content[end]);
                    if (startsAlone && endsAlone)
                        return true;
                }
            }
            return false;
        }

        static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.';
    }

    /// <summary>
    /// Sorts the items of the properties list by the text of one column (Column), ascending or descending (Order);
    /// with SortOrder.None the items keep their order.
    /// </summary>
    public class FlexListPropertyComparer : IComparer
    {
        public int Column { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            int result = string.Compare(ColumnText(x as ListViewItem), ColumnText(y as ListViewItem), StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Descending ? -result : result;
        }

        string ColumnText(ListViewItem item)
        {
            if (item == null)
                return string.Empty;
            return Column >= 0 && Column < item.SubItems.Count ? item.SubItems[Column].Text : item.Text;
        }
    }
}
