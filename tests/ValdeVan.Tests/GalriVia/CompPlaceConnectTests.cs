using System;
using System.Collections.Generic;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // Placing and connecting components through FTComponent, its layers and FTConnector.
    public class CompPlaceConnectTests
    {
        static FTComponent Component(double x, double y, params string[] connector_idents)
        {
            FTComponent comp = new FTComponent(FTObject.ObjectType.Component);
            comp.GraphProps.origin = new PointD(x, y);
            comp.GraphProps.extent = new SizeD(20, 20);
            FTComponent.ComponentGraphics.LayerInfo layer = comp.GraphProps.AddLayer("default");
            foreach (string ident in connector_idents)
            {
                FTConnector con = new FTConnector(FTObject.SymbolType.Pneumatic);
                con._f2e1f_ = ident;
                Assert.True(comp.AddConnector(layer, con));
            }
            return comp;
        }

        [Fact]
        public void AnEmptyConnectionRuleKeepsTheRuleAfterIt()
        {
            // The permitted-links rules (TelriBex.Connections): an empty rule takes no connector of the next rule.
            string xml = "<kb><section type=\"permitted-links\"><connection type=\"a\"/>"
                + "<connection type=\"b\"><connector type=\"x\"/></connection></section></kb>";
            var rules = new TelriBex.Connections();
            Assert.Equal(0, rules.intitialize(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml))));
            Assert.Equal(2, rules.ConnectionCount);
            Assert.Equal(0, rules.AllConnections[0].ConnectorCount);
            Assert.Equal(1, rules.AllConnections[1].ConnectorCount);
        }

        [Fact]
        public void AComponentTypeWithoutARuleGetsTheDefaultDesignationPosition()
        {
            // The label position rules (TelriBex.DomainKB): a type and connector labels of its own stand in for a missing rule.
            var comp = new TelriBex.DomainKB.FTComponent { symbolName = "valve", fts_componentType = "valve", fts_compAttr = "1,s" };
            TelriBex.DomainKB.FTSignalUsage[] labels = new TelriBex.LabelPositionRules(null).GetSignalUsage(comp, 1, true);
            Assert.NotNull(labels);
            // The default for a pneumatic designation is north-west, above the top-left corner.
            Assert.Equal(TelriBex.DomainKB.Alignment.Right | TelriBex.DomainKB.Alignment.Bottom, labels[0].alignment);
        }

        [Fact]
        public void PlacedComponentOwnsItsConnectorsAndFindsThemByIdent()
        {
            FTComponent comp = Component(0, 0, "1", "2");
            Assert.Equal(2, comp.ConnectorCount);
            FTConnector con = comp.FindConnectorByIdent("2");
            Assert.NotNull(con);
            Assert.Same(comp, con.component);
            Assert.Null(comp.FindConnectorByIdent("3"));
        }

        [Fact]
        public void MovingAComponentMovesItsDesignationLabel()
        {
            FTComponent comp = Component(10, 10, "1");
            FTComponent label = new FTComponent(FTObject.ObjectType.Text, comp._f397e_, false);
            label.GraphProps.origin = new PointD(12, 0);
            comp.FindConnectorByIdent("1")._f3a9a_ = label;
            comp.UpdatePosition(5, -3);
            Assert.Equal(15, comp.GraphProps.origin.X, 6);
            Assert.Equal(7, comp.GraphProps.origin.Y, 6);
            Assert.Equal(17, label.GraphProps.origin.X, 6);
            Assert.Equal(-3, label.GraphProps.origin.Y, 6);
        }

        [Fact]
        public void ConnectJoinsBothEndsAndDisconnectReleasesThem()
        {
            FTConnector a = Component(0, 0, "1").FindConnectorByIdent("1");
            FTConnector b = Component(100, 0, "1").FindConnectorByIdent("1");
            FTLine line = a.Connect(b, new[] { new PointD(0, 0), new PointD(100, 0) }, false, false);
            Assert.NotNull(line);
            Assert.Same(b, a.connection);
            Assert.Same(a, b.connection);
            Assert.Equal(2, line.GraphProps.point.Count);
            // An end that is taken can't be connected again.
            Assert.Null(Component(0, 50, "1").FindConnectorByIdent("1").Connect(b, null, false, false));
            Assert.True(a.Disconnect());
            Assert.Null(a.connection);
            Assert.Null(b.connection);
            Assert.False(a.Disconnect());
        }

        [Fact]
        public void RemovedConnectorLeavesTheComponent()
        {
            FTComponent comp = Component(0, 0, "1", "2");
            FTConnector con = comp.FindConnectorByIdent("1");
            Assert.True(comp.RemoveConnector(con));
            Assert.Equal(1, comp.ConnectorCount);
            Assert.Null(con.component);
        }

        [Fact]
        public void ALabelTagIsMadeFromAVisibleTextPastALayerWithoutPrimitives()
        {
            FTComponent comp = Component(0, 0); // its "default" layer holds no primitives
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive text = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            text.AddText(new PointD(5, 5), "Arial", System.Drawing.FontStyle.Regular, 3, ADJUSTMENTTYPE.ADJ_LEFT, ADJUSTMENTTYPE.ADJ_TOP, 0, System.Drawing.Color.Black, System.Drawing.Color.Transparent, new[] { "K1" });
            text.is_flagged = true;
            comp.GraphProps.AddLayer("texts")._f37e6_(text);
            FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
            list.Add(comp);
            FTCircuit.CreateLabelTags(list);
            Assert.Equal("K1", comp.designation);
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void ABlindPlugLineIsFoundByTheCapAtItsFarEndOnly()
        {
            // The line runs from (20, 0) to the connector at (10, 0).
            bool Plugged(LineEndCap start, LineEndCap end)
            {
                FTComponent comp = Component(0, 0, "1");
                FTConnector con = comp.FindConnectorByIdent("1");
                con.GraphProps.Position = new PointD(10, 0);
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive line = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                line.AddLine(20, 0, 10, 0, 1, System.Drawing.Color.Black, LineStyle.STY_STDLINE, start, end);
                comp.GraphProps.Layers[0]._f37e6_(line);
                return comp.GraphProps.SymbolConnectsToBlindPlug(con, true);
            }
            Assert.True(Plugged(LineEndCap.CAP_BLIND_PLUG1, LineEndCap.CAP_NONE));
            // An end cap sits on the connector itself: no blind plug.
            Assert.False(Plugged(LineEndCap.CAP_NONE, LineEndCap.CAP_BLIND_PLUG1));
        }

        [Fact]
        public void ABlindPlugGroupOfTheLastFivePrimitivesIsFound()
        {
            // A multiline, three lines and an 18 by 9 rectangle around the connector at (10, 0) are all of layer 0.
            FTComponent comp = Component(0, 0, "1");
            FTConnector con = comp.FindConnectorByIdent("1");
            con.GraphProps.Position = new PointD(10, 0);
            FTComponent.ComponentGraphics.LayerInfo layer = comp.GraphProps.Layers[0];
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            prim.AddPolyline(new[] { new PointD(0, 0), new PointD(10, 0) }, 1, System.Drawing.Color.Black, System.Drawing.Color.Transparent, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
            layer._f37e6_(prim);
            for (int i = 0; i < 3; i++)
            {
                prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                prim.AddLine(2 + i, -3, 2 + i, 3, 1, System.Drawing.Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                layer._f37e6_(prim);
            }
            prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            prim.AddRectangle(new PointD(1, -4.5), new SizeD(18, 9), 1, System.Drawing.Color.Black, System.Drawing.Color.Transparent, LineStyle.STY_STDLINE);
            layer._f37e6_(prim);

            Assert.True(comp.GraphProps.SymbolConnectsToBlindPlug(con, true));
        }

        [Fact]
        public void AScaledMarkerKeepsTheCentreOfItsOwnRectangle()
        {
            // The component is 20 by 20; its marker is 40 by 60 at (10, 10), drawn at half size.
            FTComponent comp = Component(0, 0);
            comp.GraphProps._f3603_ = new PointD(10, 10);
            comp.GraphProps._f3604_ = new SizeD(40, 60);
            comp.GraphProps.marker_scale_width = comp.GraphProps.marker_scale_height = 0.5;

            RectangleD marker = comp.GraphProps.GetMarkerRect(0, 0, 1);

            Assert.Equal(20, marker.X, 6);
            Assert.Equal(25, marker.Y, 6);
            Assert.Equal(20, marker.Width, 6);
            Assert.Equal(30, marker.Height, 6);
        }

        [Fact]
        public void ASegmentedEllipseIsDrawnTurnedByItsAngle()
        {
            // An ellipse 80 wide and 20 high about (50, 50), turned by 90 degrees, stands 20 wide and 80 high.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(100, 100))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, 1))
                {
                    g.Clear(System.Drawing.Color.White);
                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawEllipse(g, pen, 50, 50, 40, 10, 90, 0, 1, 1, 1, 1);
                }
                int left = 100, right = -1, top = 100, bottom = -1;
                for (int x = 0; x < 100; x++)
                    for (int y = 0; y < 100; y++)
                        if (bitmap.GetPixel(x, y).R < 128)
                        {
                            left = Math.Min(left, x); right = Math.Max(right, x);
                            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                Assert.InRange(right - left, 18, 22);
                Assert.InRange(bottom - top, 78, 82);
            }
        }

        [Fact]
        public void GrafcetTextMarksOverlinesEdgesAndErrors()
        {
            List<int> sb = new List<int>(), se = new List<int>(), lvl = new List<int>(), up = new List<int>(), down = new List<int>(), err = new List<int>();
            Assert.Equal("(a+b)", FTComponent.parse_grafcet_text("/(a+/b)", sb, se, lvl, up, down, err));
            Assert.Equal(new[] { 3, 0 }, sb);
            Assert.Equal(new[] { 4, 5 }, se);
            Assert.Equal(new[] { 0, 1 }, lvl);
            Assert.Empty(err);

            sb.Clear(); se.Clear(); lvl.Clear();
            Assert.Equal("x ·y", FTComponent.parse_grafcet_text("x RE ·y", sb, se, lvl, up, down, err));
            Assert.Equal(new[] { 2 }, up);
            Assert.Equal("a)(", FTComponent.parse_grafcet_text("a)(", sb, se, lvl, up, down, err));
            Assert.Equal(new[] { 1, 2 }, err);
        }

        [Fact]
        public void RectanglesStackedOnTheSameColumnDoNotOverlap()
        {
            PointD[] upper = { new PointD(0, 10), new PointD(10, 10), new PointD(10, 20), new PointD(0, 20) };
            PointD[] lower = { new PointD(0, -5), new PointD(10, -5), new PointD(10, 5), new PointD(0, 5) };
            Assert.False(FTCompare.RectangleIntersectsRect(upper, lower));
        }

        [Fact]
        public void ALinearPolynomialWithoutConstantHasItsRootAtZero()
        {
            double[] re = new double[1], im = new double[1];
            Assert.Equal(0, FTMath.SolvePolynomial(1, new double[] { 0, 2 }, ref re, ref im));
            Assert.Equal(0, re[0], 9);
        }

        [Fact]
        public void ARootAtTheStartRadiusIsFound()
        {
            // x^2 - 1/64 has its roots at -0.125 and 0.125, the solver's start points.
            double[] re = new double[2], im = new double[2];
            Assert.Equal(0, FTMath.SolvePolynomial(2, new double[] { -0.015625, 0, 1 }, ref re, ref im));
            Array.Sort(re);
            Assert.Equal(-0.125, re[0], 9);
            Assert.Equal(0.125, re[1], 9);
        }
    }
}
