// Stands in for A*'s Int3: a position in thousandths of a world unit.
using UnityEngine;

namespace Pathfinding
{
    public struct Int3
    {
        public const float FloatPrecision = 1000f;
        public const float PrecisionFactor = 0.001f;

        public int x;
        public int y;
        public int z;

        public Int3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static explicit operator Int3(Vector3 v)
        {
            return new Int3((int)System.Math.Round(v.x * FloatPrecision), (int)System.Math.Round(v.y * FloatPrecision), (int)System.Math.Round(v.z * FloatPrecision));
        }

        public static explicit operator Vector3(Int3 ob)
        {
            return new Vector3(ob.x * PrecisionFactor, ob.y * PrecisionFactor, ob.z * PrecisionFactor);
        }
    }
}
