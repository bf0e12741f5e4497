using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class FlexListEvaluationTests
    {
        /// <summary>
        /// A root holding parts; each part answers its properties from a dictionary.
        /// </summary>
        private class FakeObject : IFlexListObject
        {
            private readonly Dictionary<string, string> m_Properties;
            private readonly long m_ID;
            public List<IFlexListObject> Children { get; } = new List<IFlexListObject>();

            public FakeObject(string objectClass, long id, Dictionary<string, string> properties)
            {
                ObjectClass = new FlexListObjectClass(objectClass, objectClass, "");
                m_ID = id;
                m_Properties = properties ?? new Dictionary<string, string>();
            }

            public FlexListObjectClass ObjectClass { get; }
            public object WrappedObject => this;

            public IPropertyValue GetPropertyValue(string property, string dkiLanguage)
            {
                return m_Properties.TryGetValue(property, out string value)
                    ? FlexListPropertyValue.Create(value, m_ID, property)
                    : FlexListPropertyValue.PropertyNotFound;
            }

            public IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListDataSourceSelection selectParam)
            {
                return Children.Where(c => c.ObjectClass.Name == selectParam.ObjectClass);
            }

            public IEnumerable<FlexListProperty> GetSupportedProperties() { yield break; }
            public IEnumerable<FlexListObjectClass> GetSupportedSubClasses() { yield break; }
            public IFlexListObject GetDummyObjectFor(FlexListDataSourceSelection selectParam) { return null; }
            public void Initialize() { }
        }

        private static FakeObject Part(long id, string designation, string supplier)
        {
            return new FakeObject("part", id, new Dictionary<string, string> { { "designation", designation }, { "supplier", supplier } });
        }

        private static List<string[]> DataRows(FlexListView table)
        {
            var rows = new List<string[]>();
            for (int row = table.GetNumberOfHeaderRows(); row < table.Rows.Count; row++)
            {
                rows.Add(Enumerable.Range(0, table.Columns.Count).Select(c => table.GetMainCell(row, c).Content as string).ToArray());
            }
            return rows;
        }

        [Fact]
        public void ListRowsAreFilteredSortedAndNumbered()
        {
            var root = new FakeObject("project", 1, null);
            root.Children.Add(Part(10, "V10", "A"));
            root.Children.Add(Part(11, "V3", "B"));
            root.Children.Add(Part(12, "V2", "A"));

            var definition = new FlexListDefinition { SortResult = true };
            definition.View.AddNewPropertyColumn("Designation", "designation");
            definition.View.Sorting.Levels.Add(0, new FlexListSortCriteriaList { new FlexListSortInfo(1) });
            var supplierA = new FlexListFilterCriterion { Property = "supplier", Operator1 = CompareMethod.EQ, Value1 = "a" };
            definition.ObjectSelection.Add(new FlexListObjectSelection("part") { Filter = new Filter("", new List<FlexListFilterCriterion> { supplierA }) });

            FlexListResult result = FlexListEvaluator.Evaluate(new FlexListEvaluationParams { ListDefinition = definition, RootObject = root });

            Assert.Equal("Designation", result.Table.GetMainCell(0, 1).Content);
            var rows = DataRows(result.Table);
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "1", "V2" }, rows[0]);
            Assert.Equal(new[] { "2", "V10" }, rows[1]);
            Assert.Equal(new long[] { 12 }, ((FlexListResultCell)result.Table.GetMainCell(1, 1)).FlexListObjectIDs);
        }

        [Fact]
        public void GroupedRowsAddUpTheirQuantities()
        {
            var root = new FakeObject("project", 1, null);
            root.Children.Add(Part(10, "V1", "A"));
            root.Children.Add(Part(11, "V2", "B"));
            root.Children.Add(Part(12, "V3", "A"));

            var definition = new FlexListDefinition();
            definition.View.SetColumnContent(0, "supplier");
            definition.View.AddNewPropertyColumn("Count", "quantity", "sum");
            definition.View.AddNewPropertyColumn("Items", "designation", "list");
            definition.ObjectSelection.Add(new FlexListObjectSelection("part"));

            var rows = DataRows(FlexListEvaluator.Evaluate(new FlexListEvaluationParams { ListDefinition = definition, RootObject = root }).Table);

            Assert.Equal(2, rows.Count);
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "A", "2", "V1, V3" }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "B", "1", "V2" }));
        }

        [Fact]
        public void RowsWhoseGroupCellsOnlyJoinAlikeStayApart()
        {
            var root = new FakeObject("project", 1, null);
            root.Children.Add(Part(10, "c", "ab"));
            root.Children.Add(Part(11, "bc", "a"));

            var definition = new FlexListDefinition();
            definition.View.SetColumnContent(0, "supplier");
            definition.View.AddNewPropertyColumn("Designation", "designation");
            definition.View.AddNewPropertyColumn("Count", "quantity", "sum");
            definition.ObjectSelection.Add(new FlexListObjectSelection("part"));

            var rows = DataRows(FlexListEvaluator.Evaluate(new FlexListEvaluationParams { ListDefinition = definition, RootObject = root }).Table);

            Assert.Equal(2, rows.Count);
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "ab", "c", "1" }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "a", "bc", "1" }));
        }
    }
}
