/*
 * Closes the panel that holds this element by destroying its parent object on click.
 */
using UnityEngine;
using GameLogic.Common;



namespace GameLogic.Guide
{
    class SCR_CloseTemporaryPanel : MonoBehaviour
    {

        void OnClick()
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
