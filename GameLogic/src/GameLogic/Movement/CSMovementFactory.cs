/*
 * Maps a movement type name from config to a new movement object bound to the given entity, one
 * class per name.
 */
using UnityEngine;
using GameLogic.Entity;

namespace GameLogic.Movement
{
    class CSMovementFactory
    {
        public static CSBaseMovement CreateMovement(IMoveableEntity moveableEntiy, string sMovementType)
        {
            CSBaseMovement movement = null;
            switch (sMovementType)
            {
                case "匀速移动自旋转":
                    movement = new CSUniSelfRotateMovement(moveableEntiy);
                    break;
                case "匀速移动":
                    movement = new CSUniformMovement(moveableEntiy);
                    break;
                case "抛物线":
                    movement = new CSParabolicMovement(moveableEntiy);
                    break;
                case "垂直降落":
                    movement = new CSVerticalMovement(moveableEntiy);
                    break;
                case "奔流":
                    movement = new CSTorrentMovement(moveableEntiy);
                    break;
                case "半抛物线":
                    movement = new CSHalfParabolicMovement(moveableEntiy);
                    break;
                case "反弹":
                    movement = new CSBounceMovement(moveableEntiy);
                    break;
                // Unmatched names, null included, end here and return null, so callers must handle
                // a missing movement.
                default:
                    break;
            }
            return movement;
        }
    }
}
