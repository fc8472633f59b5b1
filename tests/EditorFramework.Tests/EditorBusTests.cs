/*
 * Tests the editor bus. A reflection-built listener binds an On overload to each bus event whose
 * delegate signature it matches. The tests then check three things: every Raise method reaches the
 * other listeners but not the sender; attaching a component of an already active kind deactivates
 * the earlier one, and unattaching it reactivates that one; and the bus's current command state
 * (feature, geometry, selection state, layer) follows a sequence of raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.EditorFramework;
using Xunit;

namespace EditorFramework.Tests
{
    // EditorBusComp.
    public class EditorBusTests
    {
        // A bus listener: one handler for each delegate shape; counts what it hears.
        public class Listener : IEditorComponent
        {
            /// <summary>
            /// One tag is added per handled call, so the change in Count shows how many handlers
            /// fired for a single raise.
            /// </summary>
            public readonly List<string> Heard = new List<string>();
            public string CurEditorCompName { get { return "listener"; } }
            public EnumEditorCompType CurEditorCompType { get { return EnumEditorCompType.LayerController; } }
            public void On(EditorControllerUIArgs e) { Heard.Add("ui"); }
            public void On(IFeatureLayer l) { Heard.Add("layer"); }
            public void On(IEditorComponent c, IFeature n, IFeature o, EnumFeatureSelectedState s) { Heard.Add("feature"); }
            public void On(IFeature f) { Heard.Add("f"); }
            public void On(EnumEditorControlOperation op) { Heard.Add("op"); }
            public void On(EditorCmdToolBase t) { Heard.Add("cmd"); }
            public void On(IPoint p, int i) { Heard.Add("vertex"); }
            public void On(int i) { Heard.Add("select"); }
            public void On(IFeature f, IGeometry g) { Heard.Add("geometry"); }
            public void On(double a) { Heard.Add("1"); }
            public void On(double a, double b) { Heard.Add("2"); }
            public void On(double a, double b, double c) { Heard.Add("3"); }

            public void Subscribe(EditorBusComp bus)
            {
                // For each public event, the delegate's Invoke parameter types select the On
                // overload with exactly those types. An event whose shape has no overload is
                // skipped, which later shows up as a failed count in the first test.
                foreach (EventInfo evt in typeof(EditorBusComp).GetEvents())
                {
                    Type[] args = evt.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).ToArray();
                    // The type array must match exactly: an event shaped (double, double) binds
                    // On(double, double), never On(double).
                    MethodInfo m = GetType().GetMethod("On", args);
                    if (m != null)
                        evt.AddEventHandler(bus, Delegate.CreateDelegate(evt.EventHandlerType, this, m));
                }
            }
        }

        [Fact]
        public void EachRaise_ReachesEveryListenerButTheSender()
        {
            EditorBusComp bus = new EditorBusComp(null);
            Listener sender = new Listener(), other = new Listener();
            sender.Subscribe(bus);
            other.Subscribe(bus);
            MethodInfo[] raises = typeof(EditorBusComp).GetMethods().Where(m => m.Name.StartsWith("Raise")).ToArray();
            // This pins the number of public Raise methods, so adding or removing one means
            // updating this count and, for a new delegate shape, Listener.
            Assert.Equal(23, raises.Length);
            foreach (MethodInfo raise in raises)
            {
                // Value-type parameters get their default (0, 0.0, enum value 0) and reference
                // parameters get null. Slot 0 is then replaced by sender, which assumes every
                // Raise takes the sending component first.
                object[] args = raise.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                args[0] = sender;
                int before = other.Heard.Count;
                raise.Invoke(bus, args);
                // Exactly one new tag is required, so a raise that fires two events, or none,
                // fails here.
                Assert.True(other.Heard.Count == before + 1, raise.Name + " did not reach the other listener");
            }
            // The sender heard nothing across all raises, so the bus skips the listener that
            // raised.
            Assert.Empty(sender.Heard);
        }

        [Fact]
        public void AttachingAnActiveComponent_DeactivatesItsKind_UnattachReactivatesTheFirst()
        {
            GeoPropEditUICtrl first = new GeoPropEditUICtrl(), second = new GeoPropEditUICtrl();
            ManagePropEditUICtrl manage = new ManagePropEditUICtrl();
            EditorHelpUICtrl help = new EditorHelpUICtrl();
            // The bus is built with one component of each kind, and first is already active after
            // construction.
            EditorBusComp bus = new EditorBusComp(null, new EditorControllerUICtrl(), first, manage, help);
            List<object> attached = new List<object>();
            // Subscribed after construction, so the constructor's components are not counted in
            // attached.
            bus.OnComponentAttached += c => attached.Add(c);
            Assert.True(first.IsActived);

            // second is the same kind as first, so activating it turns first off while manage
            // stays on.
            Assert.True(bus.AttachComponent(second, true));
            Assert.False(first.IsActived);
            Assert.True(second.IsActived);
            Assert.Same(bus, second.CurEditorBus);
            Assert.True(manage.IsActived);          // another kind is left alone
            // A repeated attach still returns true but raises OnComponentAttached only once.
            Assert.True(bus.AttachComponent(second, true));
            Assert.Single(attached);                // attaching twice adds nothing

            // Unattaching reactivates first, clears second's bus reference and leaves one entry in
            // the GeoPropEdit list.
            Assert.True(bus.UnAttachComponent(second));
            Assert.True(first.IsActived);
            Assert.Null(second.CurEditorBus);
            Assert.Single(bus.GeoPropEditUIList);
            // An object that is not a component is refused with false.
            Assert.False(bus.AttachComponent(new object(), true));
        }

        [Fact]
        public void CommandState_FollowsTheRaises()
        {
            // Feature 1 of ROADWAY_L in the test geodatabase has a three-point shape.
            IFeatureClass fc = TestGdb.Open().OpenFeatureClass("ROADWAY_L");
            IFeature feature = fc.GetFeature(1);
            IFeatureLayer layer = new FeatureLayerClass();
            layer.FeatureClass = fc;
            EditorBusComp bus = new EditorBusComp(null);
            Listener sender = new Listener();

            // After the change the bus holds the feature itself but a geometry object distinct
            // from feature.Shape.
            bus.RaiseEditedFeatureChanged(sender, feature, null, EnumFeatureSelectedState.Vertex);
            Assert.Same(feature, bus.CurCmdEditedFeature);
            Assert.Equal(3, ((IPointCollection)bus.CurCmdEditedGeometry).PointCount);
            Assert.NotSame(feature.Shape, bus.CurCmdEditedGeometry);
            Assert.Equal(EnumFeatureSelectedState.Vertex, bus.CurCmdFeatureSelectedState);

            IGeometry moved = feature.ShapeCopy;
            // A geometry modification stores the passed object itself, not a new one.
            bus.RaiseModifyGeometry(sender, feature, moved);
            Assert.Same(moved, bus.CurCmdEditedGeometry);

            // Deleting the edited feature clears the feature, the geometry and the state.
            bus.RaiseEditedFeatureDeleted(sender, feature);
            Assert.Null(bus.CurCmdEditedFeature);
            Assert.Null(bus.CurCmdEditedGeometry);
            Assert.Equal(EnumFeatureSelectedState.None, bus.CurCmdFeatureSelectedState);

            // Adding a vertex node sets the Vertex state even when no feature is held.
            bus.RaiseAddVertexNode(sender, null, 0);
            Assert.Equal(EnumFeatureSelectedState.Vertex, bus.CurCmdFeatureSelectedState);
            bus.RaiseEditedFeatureChanged(sender, feature, null, EnumFeatureSelectedState.Vertex);
            // Changing the layer drops the held feature and resets the state to None.
            bus.RaiseEditedCmdFeatureLayerChanged(sender, layer);
            Assert.Same(layer, bus.CurCmdEditedFeatureLayer);
            Assert.Null(bus.CurCmdEditedFeature);
            Assert.Equal(EnumFeatureSelectedState.None, bus.CurCmdFeatureSelectedState);
        }
    }
}
