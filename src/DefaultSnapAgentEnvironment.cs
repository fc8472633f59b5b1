/*
 * Holds an ordered list of snap agents and a single tolerance, and snaps a point by asking each
 * agent in turn until one succeeds. Agents are added without duplicates, using their Equals, and
 * are found or removed by index or by name. The bulk calls switch all agents on or off or give
 * them event handlers, and each of these casts every agent to DefaultFeatureSnapAgent.
 */
using System;
using System.Collections;

namespace IXVOTEC.MSRP.EditorFramework
{
    public class DefaultSnapAgentEnvironment : ISnapAgentEnvironment
    {
        /// <summary>
        /// the capture tolerance in screen accuracy
        /// </summary>
        private double m_tolerance;

        /// <summary>
        /// the snapping agents (array list)
        /// </summary>
        private ArrayList m_snapAgentArray;

        /// <summary>
        /// active view used by this environment
        /// </summary>
        private ESRI.ArcGIS.Carto.IActiveView m_activeView;

        /// <summary>
        /// Default construction without an active view
        /// </summary>
        public DefaultSnapAgentEnvironment()
            : this(null)
        {
        }

        /// <summary>
        /// Allows Construction with an active view
        /// </summary>
        /// <param name="activeView">specified active view</param>
        public DefaultSnapAgentEnvironment(ESRI.ArcGIS.Carto.IActiveView activeView)
        {
            m_snapAgentArray = new ArrayList();
            // The default tolerance of 15 is passed unchanged to each agent's Snap.
            m_tolerance = 15;
            m_activeView = activeView;
        }

        /// <summary>
        /// Allows Construction with an active view and snapping tolerance
        /// </summary>
        /// <param name="activeView">specified active view</param>
        /// <param name="tolerance">the snapping tolerance</param>
        public DefaultSnapAgentEnvironment(ESRI.ArcGIS.Carto.IActiveView activeView, double tolerance)
        {
            m_snapAgentArray = new ArrayList();
            m_tolerance = tolerance;
            m_activeView = activeView;
        }

        public ESRI.ArcGIS.Carto.IActiveView ActivView
        {
            get { return m_activeView; }
            set { m_activeView = value; }
        }

        public void AddSnapAgent(ISnapAgent agent)
        {
            if (agent == null)
            {
                return;
            }

            // ArrayList.Contains compares with Equals, and DefaultFeatureSnapAgent compares by
            // name. A second such agent with an existing name is therefore silently ignored.
            if (m_snapAgentArray.Contains(agent))
            {
                return;
            }

            m_snapAgentArray.Add(agent);
        }

        public void ClearSnapAgent()
        {
            m_snapAgentArray.Clear();
        }

        public ISnapAgent GetSnapAgent(int index)
        {
            // Out-of-range indexes return null instead of throwing. This includes the -1 that the
            // name lookup uses for no match.
            if (index < m_snapAgentArray.Count && index >= 0)
            {
                return (ISnapAgent)m_snapAgentArray[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the first agent whose Name matches exactly, case-sensitive. It then delegates to
        /// the index overload, so a miss yields null rather than the last agent examined.
        /// </summary>
        public ISnapAgent GetSnapAgent(string name)
        {
            ISnapAgent agent = null;
            int index = -1;
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                agent = (ISnapAgent)m_snapAgentArray[i];
                if (agent.Name.Equals(name))
                {
                    index = i;
                    break;
                }
            }

            return GetSnapAgent(index);
        }

        /// <summary>
        /// Removes only the first agent with the given name. A missing name gives -1, which the
        /// index overload ignores.
        /// </summary>
        public void RemoveSnapAgent(string name)
        {
            ISnapAgent agent = null;
            int index = -1;
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                agent = (ISnapAgent)m_snapAgentArray[i];
                if (agent.Name.Equals(name))
                {
                    index = i;
                    break;
                }
            }

            RemoveSnapAgent(index);
        }

        public void RemoveSnapAgent(int index)
        {
            if (index < 0 || index >= m_snapAgentArray.Count)
            {
                return;
            }

            m_snapAgentArray.RemoveAt(index);
        }

        /// <summary>
        /// Agents are tried in the order they were added and the first success wins, so earlier
        /// agents take priority. The successful agent has already moved point and raised its own
        /// event. Null is passed as the geometry argument.
        /// </summary>
        public bool SnapPoint(ESRI.ArcGIS.Geometry.IPoint point, out GeometrySnapEventArgs Args)
        {
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                ISnapAgent agent = (ISnapAgent)m_snapAgentArray[i];
                GeometrySnapEventArgs args = null;
                if (agent.Snap(null,point, m_tolerance,out args))
                {
                    Args = args;
                    return true;
                }
            }
            Args = null;
            return false;
        }

        /// <summary>
        /// Every agent gets the same handler, so it is called by whichever agent snaps.
        /// </summary>
        public void AddAllAgentSnapedEventHandler(GeometrySnapedEventHandler handler)
        {
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                DefaultFeatureSnapAgent agent = m_snapAgentArray[i] as DefaultFeatureSnapAgent;
                agent.AddSnapedEventHandler(handler);
            }
        }

        public void RemoveAllAgentSnapedEventHandler(GeometrySnapedEventHandler handler)
        {
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                DefaultFeatureSnapAgent agent = m_snapAgentArray[i] as DefaultFeatureSnapAgent;
                agent.RemoveSnapedEventHandler(handler);
            }
        }
        #region ISnapAgentEnvironment 成员

        public void TurnOnSnapping()
        {
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                DefaultFeatureSnapAgent agent = m_snapAgentArray[i] as DefaultFeatureSnapAgent;
                agent.TurnOn();
            }
        }

        /// <summary>
        /// Once every agent is off, each Snap returns false, so SnapPoint fails until
        /// TurnOnSnapping is called.
        /// </summary>
        public void TurnOffSnapping()
        {
            for (int i = 0; i < m_snapAgentArray.Count; i++)
            {
                DefaultFeatureSnapAgent agent = m_snapAgentArray[i] as DefaultFeatureSnapAgent;
                agent.TurnOff();
            }
        }

        public int SnapAgentCount
        {
            get { return m_snapAgentArray.Count; }
        }

        public double SnapAgentTolerance
        {
            get { return m_tolerance; }
            // A new tolerance takes effect on the next SnapPoint. DefaultFeatureSnapAgent also
            // multiplies it by ten to size its feature cache.
            set { m_tolerance = value; }
        }
        #endregion
    }
}
