using System.Collections.Generic;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Dlg004
{
    // Distributing a drawing over pages (FluidTools.DistributePagesHelpers, the helpers MainFrame's "distribute" command uses).
    public class DistributePagesTests
    {
        [Fact]
        public void EachClusterOfAPageIsShiftedByOneMoreOffset()
        {
            var a = new FTComponent(FTObject.ObjectType.Component);
            var b = new FTComponent(FTObject.ObjectType.Component);
            var group = new FTComponent(FTObject.ObjectType.Component);
            b.GroupParent = group;
            var page = new FluidTools.DistributePagesHelpers.PageClusters();
            page.Clusters.Add(new List<FTComponent> { a });
            page.Clusters.Add(new List<FTComponent> { b });
            var all = new Dictionary<long, FTComponent> { { a.ID, a }, { b.ID, b }, { group.ID, group } };
            var move = new Dictionary<long, FTComponent>();
            var offset = new Dictionary<long, double>();

            FluidTools.DistributePagesHelpers.Calc_move_comps_lst(all, page, move, offset, 200);

            Assert.Equal(0, offset[a.ID]);
            Assert.Equal(200, offset[b.ID]);
            // The group of a moved object moves with it, by the same offset.
            Assert.Same(group, move[group.ID]);
            Assert.Equal(200, offset[group.ID]);
        }

        [Fact]
        public void ClusterMembershipFollowsTheSavedIdAndAGroupsMembers()
        {
            var comp = new FTComponent(FTObject.ObjectType.Component);
            comp.SetAttribute("$tmp_ID$", "42", "$fd_temp$");
            var cluster = new Dictionary<long, FTComponent> { { 42, comp } };
            Assert.True(FluidTools.DistributePagesHelpers.ParentInCluster(comp, cluster));

            var other = new FTComponent(FTObject.ObjectType.Component);
            other.SetAttribute("$tmp_ID$", "7", "$fd_temp$");
            Assert.False(FluidTools.DistributePagesHelpers.ParentInCluster(other, cluster));

            var group = new FTComponent(FTObject.ObjectType.Component);
            group.group_members = new FTCircuit.ComponentList<FTComponent> { other, comp };
            Assert.True(FluidTools.DistributePagesHelpers.ParentInCluster(group, cluster));
        }

        // The dialog as MainFrame prepares it (InitializeDialog): the default gap of 96 stays and counts in the automatic breaks,
        // so two groups of 400 with 100 between them no longer fit one page of 1000 once the gaps are added.
        [Fact]
        public void TheDefaultGapStaysAndCountsInTheAutomaticBreaks()
        {
            var a = new FTComponent(FTObject.ObjectType.Component);
            var b = new FTComponent(FTObject.ObjectType.Component);
            var rects = new Dictionary<long, RectangleD> { { a.ID, new RectangleD(0, 0, 400, 100) }, { b.ID, new RectangleD(500, 0, 400, 100) } };
            var clusters = new List<List<FTComponent>> { new List<FTComponent> { a }, new List<FTComponent> { b } };
            using (var dlg = new DistributePagesDialog(null, clusters, rects, FTUnitLength.Unit_mm, 1, 1000))
            {
                dlg.InitializeDialog();
                Assert.Equal(96, dlg.BlockDistance);
                Assert.Equal(2, dlg.UserClusters.Count);
            }
        }

        // A single group wider than the page gets no break before it: it stays one page.
        [Fact]
        public void AGroupWiderThanThePageStaysOnePage()
        {
            var a = new FTComponent(FTObject.ObjectType.Component);
            var rects = new Dictionary<long, RectangleD> { { a.ID, new RectangleD(0, 0, 1200, 100) } };
            var clusters = new List<List<FTComponent>> { new List<FTComponent> { a } };
            using (var dlg = new DistributePagesDialog(null, clusters, rects, FTUnitLength.Unit_mm, 1, 1000))
            {
                dlg.InitializeDialog();
                Assert.Single(dlg.UserClusters);
            }
        }
    }
}
