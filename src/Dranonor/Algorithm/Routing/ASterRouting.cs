/*
 * Computes shortest paths over a directed, weighted graph with a Dijkstra-style search. Graph
 * holds the Nodes, each Node owns its outgoing Edges, and FindShortestPath fills per-node distance
 * and predecessor tables for one start node. GetPath then walks those predecessors back from an
 * end node, so it needs FindShortestPath to have been run first on the same instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Dranonor.Algorithm.Routing
{
    public class ASterRouting
    {
        private Dictionary<Node, float> _distances = new Dictionary<Node, float>();
        private Dictionary<Node, Node> _previous = new Dictionary<Node, Node>();

        /// <summary>
        /// Each pass sorts the remaining nodes by distance and takes the closest one. A node that
        /// cannot be reached keeps Infinity, and adding an edge cost to Infinity relaxes nothing.
        /// </summary>
        public void FindShortestPath(Graph graph, Node start)
        {
            var queue = new List<Node>();
            foreach (var node in graph.Nodes)
            {
                if (node == start) _distances[node] = 0;
                else _distances[node] = Mathf.Infinity;
                queue.Add(node);
                _previous[node] = null;
            }
            while (queue.Count != 0)
            {
                queue.Sort((node1, node2) => _distances[node1].CompareTo(_distances[node2]));
                var current = queue[0];
                queue.Remove(current);
                foreach (var edge in current.Edges)
                {
                    var alt = _distances[current] + edge.Cost;
                    // Every edge target has to be in graph.Nodes, because _distances is read by
                    // key; edges with a null target are skipped.
                    if (edge.To != null && alt < _distances[edge.To])
                    {
                        _distances[edge.To] = alt;
                        _previous[edge.To] = current;
                    }
                }
            }
        }

        /// <summary>
        /// Example: with edges A→B (2) and B→C (3) and start A, the walk from C gives [A, B, C]. If
        /// end was never reached, the list is just [end], which does not begin with start, so an
        /// empty list is returned.
        /// </summary>
        public List<Node> GetPath(Node start, Node end)
        {
            var path = new List<Node>();
            Node temp = end;
            while (temp != null)
            {
                path.Insert(0, temp);
                temp = _previous[temp];
            }
            if (path.Count != 0 && path[0] != start)
            {
                return new List<Node>();
            }

            return path;
        }
    }

    public class Node
    {
        public string Name;
        public float ShortestDistance = 0f;
        public List<Edge> Edges = new List<Edge>();

        public Node(string name)
        {
            Name = name;
        }
    }

    public class Edge
    {
        public Node From;
        public Node To;
        public float Cost;

        public Edge(Node from, Node to, float cost)
        {
            From = from;
            To = to;
            Cost = cost;
        }
    }

    public class Graph
    {
        public List<Node> Nodes = new List<Node>();

        public void AddNode(Node node)
        {
            Nodes.Add(node);
        }

        public Node GetNode(string name)
        {
            // Returns the first node with that name, or null if there is none; AddNode does not
            // enforce unique names.
            return Nodes.FirstOrDefault(x => x.Name == name);
        }

        public void AddEdge(Node from, Node to, float cost)
        {
            // A zero cost is stored as 0.01; any other cost is kept exactly as given.
            if(cost==0) cost = 0.01f;
            from.Edges.Add(new Edge(from, to, cost));
        }
    }
}
