// Stands in for A*'s GraphNode: a node of a graph, at an integer position.
namespace Pathfinding
{
    public class GraphNode
    {
        public Int3 position;

        public GraphNode(Int3 position)
        {
            this.position = position;
        }
    }
}
