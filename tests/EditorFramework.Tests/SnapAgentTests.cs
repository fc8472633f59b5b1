/*
 * Checks that a feature snap agent over ROADWAY_L, added to a snap environment, moves a point onto
 * a vertex, an edge or a line end only when the point is near enough. It also checks that the
 * environment's snapped event fires, and that the agent survives a save and load through a variant
 * stream. Env builds a fresh geodatabase, agent and environment for each test. It hands the agent
 * back through an out parameter so a test can change its hit type after the agent has been added.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // Snapping, the agent part: DefaultFeatureSnapAgent in a DefaultSnapAgentEnvironment.
    public class SnapAgentTests
    {
        private static DefaultSnapAgentEnvironment Env(EnumHitPartType hitType, out DefaultFeatureSnapAgent agent)
        {
            IFeatureClass fc = TestGdb.Open().OpenFeatureClass("ROADWAY_L");
            agent = new DefaultFeatureSnapAgent(fc);
            agent.HitPartType = hitType;
            // The second argument, 5, acts as the snap distance: a point 3 away snaps and one 6
            // away does not.
            DefaultSnapAgentEnvironment env = new DefaultSnapAgentEnvironment(null, 5);
            env.AddSnapAgent(agent);
            return env;
        }

        [Fact]
        public void SnapsToVertexWithinTolerance_MovesThePoint_AndFiresTheEvent()
        {
            DefaultFeatureSnapAgent agent;
            DefaultSnapAgentEnvironment env = Env(EnumHitPartType.Vertex, out agent);
            GeometrySnapEventArgs fired = null;
            env.AddAllAgentSnapedEventHandler((s, a) => fired = a);
            // (102,3) is sqrt(2²+3²) ≈ 3.61 from the vertex (100,0), inside the distance, so
            // SnapPoint moves p itself onto that vertex.
            IPoint p = SpatialGeoOpUtilTests.Pt(102, 3);
            GeometrySnapEventArgs args;
            Assert.True(env.SnapPoint(p, out args));
            Assert.Equal(100, p.X, 6);
            Assert.Equal(0, p.Y, 6);
            Assert.Equal(esriGeometryHitPartType.esriGeometryPartVertex, args.esriGeometryHitPartType);
            // The handler registered on the environment receives the very args object that
            // SnapPoint hands back.
            Assert.Same(args, fired);
            // The agent's Name comes from the feature class alias in TestGdb.Xml, not from its
            // table name.
            Assert.Equal("巷道", agent.Name);
        }

        [Fact]
        public void EdgeAndEnd_SnapOnlyWithinTolerance()
        {
            DefaultFeatureSnapAgent agent;
            DefaultSnapAgentEnvironment env = Env(EnumHitPartType.Edge, out agent);
            GeometrySnapEventArgs args;
            // (50,3) lies 3 above the first edge, so the edge snap drops it straight down to
            // (50,0); (50,6) lies 6 away, so it fails, leaves args null and leaves the point where
            // it was.
            IPoint p = SpatialGeoOpUtilTests.Pt(50, 3);
            Assert.True(env.SnapPoint(p, out args));
            Assert.Equal(50, p.X, 6); Assert.Equal(0, p.Y, 6);
            p = SpatialGeoOpUtilTests.Pt(50, 6);
            Assert.False(env.SnapPoint(p, out args));
            Assert.Null(args);
            Assert.Equal(6, p.Y, 6);

            // End counts only the two endpoints of the line: (97,98) is about 3.6 from the end
            // (100,100), while (97,2) lies near the middle vertex (100,0).
            agent.HitPartType = EnumHitPartType.End;
            p = SpatialGeoOpUtilTests.Pt(97, 98);
            Assert.True(env.SnapPoint(p, out args));
            Assert.Equal(100, p.X, 6); Assert.Equal(100, p.Y, 6);
            Assert.False(env.SnapPoint(SpatialGeoOpUtilTests.Pt(97, 2), out args));   // a vertex, not an end
        }

        [Fact]
        public void Agent_SavedToAVariantStream_LoadsBack()
        {
            DefaultFeatureSnapAgent agent;
            Env(EnumHitPartType.EdgeEnd, out agent);
            // Turning the agent off before saving checks that its on/off state is written too; the
            // loaded agent starts from the name "x", which Load has to replace.
            agent.TurnOff();
            IVariantStream vs = new VariantStreamClass();
            agent.Save(vs);
            DefaultFeatureSnapAgent loaded = new DefaultFeatureSnapAgent("x");
            loaded.Load(vs);
            Assert.Equal(agent.Name, loaded.Name);
            Assert.False(loaded.IsWorking());
            Assert.Equal(EnumHitPartType.EdgeEnd, loaded.HitPartType);
            Assert.Equal(((IDataset)agent.FeatureClass).Name, ((IDataset)loaded.FeatureClass).Name);
        }
    }
}
