/*
 * Lets characters that land on the floor move again: on a collision it looks for SCR_Character on
 * the colliding object's parent. A living character is then set kinematic and, unless its attack
 * is paused, allowed to move and resume.
 */
#region

using GameLogic.ConcretEntity.Character;
using UnityEngine;

#endregion

/// <summary>
///     挂在战场的地板上的，通过脚本产生的敌人没有挂这个脚本
/// </summary>
public class SCR_Floor : MonoBehaviour
{
    public static int ms_iInstanceId;


    // Use this for initialization
    private void Start()
    {
        // The static id holds the floor whose Start ran last.
        ms_iInstanceId = gameObject.GetInstanceID();
    }


    // Update is called once per frame
    private void Update()
    {
    }

    private void OnCollisionEnter(Collision other)
    {
        // 取到碰撞Collision的父节点
        if (null == other || other.transform.parent == null) return;

        // The collider sits on a child object, so the character script is looked up on its parent.
        var o = other.transform.parent.gameObject;
        var scrC = o.GetComponent<SCR_Character>();
        if (scrC != null)
        {
            var character = scrC.f_character;
            if (character != null && !character.f_bIsDie)
            {
                character.SetIsKinematic();
                if (!character.IsPauseAttack)
                {
                    character.canMove = true;
                    character.DoResumeMove(); //英雄落下来后才能继续移动. 
                }
            }
        }
    }
}
