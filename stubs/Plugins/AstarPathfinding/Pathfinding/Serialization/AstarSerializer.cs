// Stands in for A*'s AstarSerializer: reads saved graphs. The graph file format is not read here, so opening reports failure.
namespace Pathfinding.Serialization
{
    public class AstarSerializer
    {
        public AstarSerializer(AstarData data)
        {
        }

        public bool OpenDeserialize(byte[] bytes)
        {
            return false;
        }

        public void CloseDeserialize()
        {
        }
    }
}
