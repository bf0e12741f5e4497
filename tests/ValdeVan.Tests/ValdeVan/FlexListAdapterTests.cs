using System.Linq;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.FlexList.Base;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class FlexListAdapterTests
    {
        private static FTComponent Component(string designation, int layer)
        {
            var component = new FTComponent(FTObject.ObjectType.Component) { designation = designation };
            component.GraphProps.layer = layer;
            return component;
        }

        [Fact]
        public void ProjectMainComponentsAreListedThroughTheAdapters()
        {
            var circuit = new FTCircuit((FTKB)null);
            circuit.Components.Add(Component("V2", 1));
            circuit.Components.Add(Component("V1", 1));
            circuit.Components.Add(Component("note", 0));
            var project = new FTProject(new FTTreeNode(null));
            Assert.True(project.AddCircuitToTree(circuit));

            var definition = new FlexListDefinition { SortResult = true };
            definition.View.AddNewPropertyColumn("Designation", FlexListAdapterBase.Properties.Designation.Name);
            definition.View.Sorting.Levels.Add(0, new FlexListSortCriteriaList { new FlexListSortInfo(1) });
            definition.ObjectSelection.Add(new FlexListObjectSelection(FlexListAdapterBase.DefaultObjectClasses.MainComponent.Name));

            FlexListResult result = FlexListEvaluator.Evaluate(new FlexListEvaluationParams { ListDefinition = definition, RootObject = new FlexListAdapterFactory().CreateProjectAdapter(project) });

            var table = result.Table;
            var designations = Enumerable.Range(table.GetNumberOfHeaderRows(), table.Rows.Count - table.GetNumberOfHeaderRows())
                .Select(row => table.GetMainCell(row, 1).Content as string).ToArray();
            Assert.Equal(new[] { "V1", "V2" }, designations);
        }

        [Fact]
        public void UserAttributeWhoseNameHoldsAClosingBracketIsReadBack()
        {
            var component = Component("V1", 1);
            component.SetAttribute("Length [mm]", "120", null);
            var adapter = new FTComponentToFlexListAdapter(null, null, component, null);

            FlexListProperty property = adapter.GetSupportedProperties().Single(p => p.DisplayName == "Length [mm]");

            Assert.Equal("Length [mm]", FlexListAdapterBase.GetAttributeName(property.Name));
            Assert.Equal("120", adapter.GetPropertyValue(property.Name, null).GetValue());
        }
    }
}
