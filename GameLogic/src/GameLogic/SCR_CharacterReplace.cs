using UnityEngine;
using GameEngine.Pool;
using GameLogic.ConcretEntity.Character;

namespace GameLogic
{
    /// <summary>
    /// A stand-in model played in place of a character for a while (the swallowing hero's
    /// "Hero13A"): it rides on the character, hides the character's own model, and after the
    /// given seconds gives the model back and returns to its pool. Its key frames act for the
    /// real character.
    /// </summary>
    class SCR_CharacterReplace : MonoBehaviour
    {
        private CSCharacter m_realityCharacter;

        public void Init(CSCharacter realityCharacter, string sModelName, int uShowTime)
        {
            m_realityCharacter = realityCharacter;
            gameObject.name = sModelName;
            transform.parent = realityCharacter.f_transRVOModel;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            gameObject.SetActive(true);
            realityCharacter.f_gModel.SetActive(false);

            Animation ani = gameObject.GetComponentInChildren<Animation>();
            if (ani != null)
            {
                ani.Play();
            }
            Invoke("OnReplaceEnd", uShowTime);
        }

        private void OnReplaceEnd()
        {
            if (m_realityCharacter != null && !m_realityCharacter.f_bIsDie)
            {
                m_realityCharacter.f_gModel.SetActive(true);
            }
            transform.parent = null;
            CSPoolManager.Despawn(gameObject);
        }

        public GameObject GetChildren(string sName)
        {
            Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < arrTrans.Length; i++)
            {
                if (arrTrans[i].gameObject.name == sName)
                {
                    return arrTrans[i].gameObject;
                }
            }
            return null;
        }

        public CSCharacter f_realityCharacter
        {
            get { return m_realityCharacter; }
        }
    }
}
