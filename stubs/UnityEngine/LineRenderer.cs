// Stands in for UnityEngine.LineRenderer: a line through positions.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_arrPositions = new Vector3[2];

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref m_arrPositions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the array in this stub, whereas Unity rejects it with an
            // out-of-bounds error.
            if (index >= m_arrPositions.Length) System.Array.Resize(ref m_arrPositions, index + 1);
            m_arrPositions[index] = position;
        }
    }
}
