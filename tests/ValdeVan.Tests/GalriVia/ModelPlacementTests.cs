using System.Linq;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // Placing and connecting components on a page (FTCircuit with its components, connectors and lines): the junction
    // the drawing window places, cutting a selected component out of the page, the snap of a drawn line onto a
    // connector column or the grid, and deselecting.
    public class ModelPlacementTests
    {
        private static FTCircuit Page()
        {
            return new FTCircuit((FTKB)null);
        }

        private static FTComponent Junction(FTCircuit page, double x, double y)
        {
            return page.CreateTriConComp(FTObject.SymbolType.Pneumatic, x, y, FTComponent.ComponentGraphics.TriConStyle.Small, false, null);
        }

        private static FTConnector Pin(FTComponent comp, int n = 0)
        {
            return comp.GetAllConnectors()[n];
        }

        [Fact]
        public void PlacingAJunctionCentresItOnThePointWithFourConnectorsOfItsDomain()
        {
            FTCircuit page = Page();
            FTComponent junction = Junction(page, 100, 50);

            Assert.Contains(junction, page.Components);
            Assert.Equal(FTObject.ObjectType._e164_, junction.ClassType);
            Assert.Equal(94, junction.GraphProps.origin.X, 6);
            Assert.Equal(44, junction.GraphProps.origin.Y, 6);
            Assert.Equal(4, junction.GetAllConnectors().Length);
            Assert.All(junction.GetAllConnectors(), c => Assert.Equal(FTObject.SymbolType.Pneumatic, c.conType));
        }

        // (Joining, a taken end and Disconnect are covered by CompPlaceConnectTests.)
        [Fact]
        public void AConnectorIsNotJoinedToItself()
        {
            FTCircuit page = Page();
            FTConnector a = Pin(Junction(page, 0, 0));

            Assert.Null(a.Connect(a, null, false, false));
            Assert.Null(a.connection);
            Assert.Null(a.line);
        }

        [Fact]
        public void RemovingTheFirstComponentsByRangeTakesThemOutOfTheIndexAndRecordsTheirIds()
        {
            FTCircuit page = Page();
            FTComponent first = Junction(page, 0, 0), second = Junction(page, 100, 0);

            page.Components.RemoveRange(0, 1);

            Assert.False(page.Components.Contains(first));
            Assert.True(page.Components.Contains(second));
            Assert.Contains(first.ID, page.Components.RemovedIDs);
        }

        [Fact]
        public void ShowingTheDesignationLabelTwiceReusesTheLabel()
        {
            FTCircuit page = Page();
            FTComponent part = new FTComponent(FTObject.ObjectType.Component);
            part.designation = "K1";
            part.GraphProps.extent = new SizeD(20, 20);
            page.Components.Add(part);

            FTComponent label = page.ShowAttributeLabel(part, (FTComponent.ComponentAttribute)null, true, false, false, false, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, DesignationPos.S);
            FTComponent again = page.ShowAttributeLabel(part, (FTComponent.ComponentAttribute)null, true, false, false, false, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default, DesignationPos.S);

            Assert.NotNull(label);
            Assert.Same(label, again);
            Assert.Equal(2, page.Components.Count);
        }

        [Fact]
        public void TheOpenElectricCheckFlagsALoneElectricConnectorButNotTwoSharingAPoint()
        {
            FTCircuit page = Page();
            FTConnector ElectricPin(double x, double y)
            {
                FTComponent comp = new FTComponent(FTObject.ObjectType.Component);
                comp.GraphProps.origin = new PointD(x, y);
                comp.GraphProps.extent = new SizeD(20, 20);
                FTConnector con = new FTConnector(FTObject.SymbolType.Electric);
                Assert.True(comp.AddConnector(comp.GraphProps.AddLayer("default"), con));
                page.Components.Add(comp);
                return con;
            }
            FTConnector a = ElectricPin(0, 0), b = ElectricPin(0, 0), lone = ElectricPin(200, 0);
            FTCircuit.DesignCheckSettings warnings = new FTCircuit.DesignCheckSettings();
            foreach (FTCircuit.DesignCheck check in warnings._f3289_)
                check.enabled = false;
            warnings.open_electric_connectors.enabled = true;

            FTCircuit.RunDesignChecks(page.Components, page, null, default, null, warnings, null);

            Assert.True(lone.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.OpenElectric));
            Assert.False(a.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.OpenElectric));
            Assert.False(b.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.OpenElectric));
        }

        [Fact]
        public void TidyingRemovesAFreeLineEndThatFollowsAGroupedOne()
        {
            FTCircuit page = Page();
            FTComponent LineEnd()
            {
                FTComponent end = new FTComponent(FTObject.ObjectType.LineEnd);
                FTComponent.ComponentGraphics.LayerInfo layer = end.GraphProps.AddLayer("connectors");
                Assert.True(end.AddConnector(layer, new FTConnector(FTObject.SymbolType.Pneumatic)));
                Assert.True(end.AddConnector(layer, new FTConnector(FTObject.SymbolType.Pneumatic)));
                page.Components.Add(end);
                return end;
            }
            FTComponent grouped = LineEnd(), free = LineEnd();
            grouped.GroupParent = new FTComponent(FTObject.ObjectType.Component);

            Assert.True(page.TidyLooseLineEnds());
            Assert.Contains(grouped, page.Components);
            Assert.DoesNotContain(free, page.Components);
        }

        [Fact]
        public void CuttingTheSelectionTakesItOffThePageAndCutsItsConnections()
        {
            FTCircuit page = Page();
            FTComponent cut = Junction(page, 0, 0), stay = Junction(page, 100, 0);
            FTConnector b = Pin(stay);
            Pin(cut).Connect(b, new[] { new PointD(0, 0), new PointD(100, 0) }, false, false);
            cut.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;

            FTCircuit.ComponentList<FTComponent> removed = page._f2fbd_(false, false);

            Assert.Equal(new[] { cut }, removed.ToArray());
            Assert.DoesNotContain(cut, page.Components);
            Assert.Contains(stay, page.Components);
            Assert.Null(b.connection);
            Assert.Null(Pin(cut).line);
            Assert.Null(page._f2fbd_(false, false));
        }

        [Fact]
        public void ADrawnLineSnapsOntoANearConnectorColumnAndGetsAGuide()
        {
            FTCircuit page = Page();
            Junction(page, 100, 50);
            double dx = 0, dy = 0;

            bool snapped = page._f2f9d_(new SegmentD(new PointD(103, 0), new PointD(103, 20)), ref dx, ref dy, out SegmentD[] horizontal, out SegmentD[] vertical, 10, 5, out bool on_grid, FTCircuit.SnapMode.Connector);

            Assert.True(snapped);
            Assert.Equal(-3, dx, 6);
            Assert.Equal(0, dy, 6);
            Assert.Single(vertical);
            Assert.Equal(100, vertical[0].p1.X, 6);
            Assert.Null(horizontal);
            Assert.False(on_grid);
        }

        [Fact]
        public void WithTheGridOnAnEmptyPageTheLineSnapsToTheNearestGridLineWithoutAGuide()
        {
            FTCircuit page = Page();
            double dx = 0, dy = 0;

            bool snapped = page._f2f9d_(new SegmentD(new PointD(23, 0), new PointD(23, 20)), ref dx, ref dy, out SegmentD[] horizontal, out SegmentD[] vertical, 10, 5, out bool on_grid, FTCircuit.SnapMode.Grid);

            Assert.True(snapped);
            Assert.Equal(-3, dx, 6);
            Assert.Null(vertical);
            Assert.False(on_grid);
        }

        [Fact]
        public void DeselectingKeepsTheAnimatedHighlightOnlyWhenAsked()
        {
            FTCircuit page = Page();
            FTComponent junction = Junction(page, 0, 0);
            junction.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
            junction.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

            FTCircuit._f2fb3_(page.Components, true);
            Assert.Equal(FTComponent.ComponentGraphics.DrawState.Normal, junction.GraphProps.state);
            Assert.True(junction.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted));

            FTCircuit._f2fb3_(page.Components, false);
            Assert.False(junction.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted));
        }
    }
}
