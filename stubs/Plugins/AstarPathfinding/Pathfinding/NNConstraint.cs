// Stands in for A*'s NNConstraint: which graphs a nearest-node query may use (bit mask by graph index).
namespace Pathfinding
{
    public class NNConstraint
    {
        public int graphMask = -1;

        // A fresh constraint each time, so callers may change it.
        public static NNConstraint Default
        {
            get { return new NNConstraint(); }
        }
    }
}
