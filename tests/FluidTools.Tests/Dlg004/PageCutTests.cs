using System.Collections.Generic;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Dlg004
{
    // Cutting connections at a page border and mending the lines afterwards (FluidTools.DistributePagesHelpers, MainFrame's "distribute" command).
    public class PageCutTests
    {
        private static FTLine Connect(FTCircuit circ, out FTConnector c1, out FTConnector c2)
        {
            var j1 = circ.CreateTriConComp(FTObject.SymbolType.Electric, 100, 100, FTComponent.ComponentGraphics.TriConStyle.Normal, false, null);
            var j2 = circ.CreateTriConComp(FTObject.SymbolType.Electric, 200, 150, FTComponent.ComponentGraphics.TriConStyle.Normal, false, null);
            c1 = j1.GetAllConnectors()[0];
            c2 = j2.GetAllConnectors()[0];
            var d = new PointD(c2.Center.X - c1.Center.X, c2.Center.Y - c1.Center.Y);
            return c1.Connect(c2, new[] { new PointD(0, 0), new PointD(d.X, 0), d }, false, false);
        }

        [Fact]
        public void AMovedEndKeepsTheLastBendOrthogonal()
        {
            FTConnector c1, c2;
            FTLine line = Connect(new FTCircuit(null), out c1, out c2);
            double old_end = line.GraphProps.point[2].X;
            c2.component.GraphProps.origin = new PointD(c2.component.GraphProps.origin.X + 20, c2.component.GraphProps.origin.Y);

            FluidTools.DistributePagesHelpers.AdjustLine(line);

            var pt = line.GraphProps.point;
            Assert.Equal(old_end + 20, pt[2].X, 6);
            Assert.Equal(c2.Center.X - c1.Center.X, pt[2].X, 6);
            Assert.Equal(c2.Center.Y - c1.Center.Y, pt[2].Y, 6);
            Assert.Equal(pt[2].X, pt[1].X, 6);
            Assert.Equal(0, pt[1].Y, 6);
        }

        [Fact]
        public void ACutConnectionGivesBothEndsOneReferenceAndKeepsTheLine()
        {
            FTConnector c1, c2;
            FTLine line = Connect(new FTCircuit(null), out c1, out c2);
            var lines = new Dictionary<long, FTLine>();
            var texts = new Dictionary<long, List<FTComponent>>();
            var to_ext = new Dictionary<long, string>();
            var of_ext = new Dictionary<long, string>();
            var cut = new Dictionary<string, FTLine>();
            var partners = new Dictionary<long, FTConnector>();

            // The partner end (c2) cuts: the line is kept under the end that holds it.
            FluidTools.DistributePagesHelpers.HandleInterruptionOfConnectedObjects(lines, texts, new HashSet<long>(), partners, to_ext, of_ext, cut, c2, c1);

            Assert.Null(c1.connection);
            Assert.Null(c2.connection);
            Assert.Same(line, lines[c1.ID]);
            Assert.Same(c1, partners[c2.ID]);
            Assert.Equal(to_ext[c2.ID], of_ext[c1.ID]);
            Assert.Same(line, cut[to_ext[c2.ID]]);
        }
    }
}
