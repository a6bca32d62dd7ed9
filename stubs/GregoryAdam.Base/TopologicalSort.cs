// Stand-in for GregoryAdam.Base.Graph.TopologicalSort<T> (outside code, not served on NuGet):
// only the members DependencyChecker calls. The sort itself is handed on to the served
// MedallionTopologicalSort package, which throws InvalidOperationException on a cycle.
using System.Collections.Generic;
using System.Linq;
using Medallion.Collections;

namespace GregoryAdam.Base.Graph
{
    public class TopologicalSort<T>
    {
        private readonly List<T> nodes = new List<T>();
        private readonly Dictionary<T, List<T>> dependencies = new Dictionary<T, List<T>>();

        /// <summary>Adds a node that depends on nothing yet.</summary>
        public void Edge(T node)
        {
            if (!dependencies.ContainsKey(node))
            {
                nodes.Add(node);
                dependencies.Add(node, new List<T>());
            }
        }

        /// <summary>Records that <paramref name="node"/> depends on <paramref name="dependsOn"/>.</summary>
        public void Edge(T node, T dependsOn)
        {
            Edge(node);
            Edge(dependsOn);
            if (!dependencies[node].Contains(dependsOn))
                dependencies[node].Add(dependsOn);
        }

        /// <summary>Orders every node after the nodes it depends on; a cycle throws.</summary>
        public bool Sort(out Queue<T> sortedQueue)
        {
            sortedQueue = new Queue<T>(nodes.StableOrderTopologicallyBy(n => dependencies[n]));
            return true;
        }
    }
}
