/*
 * Fills an equipment slot view: sets the icon and quality sprites, hides the mask, and shows only
 * the first Level children of the enchant-level object. Example: Level 2 with five children shows
 * children 0 and 1 and hides the other three.
 */
using UnityEngine;

public class SCR_EnchantEquip : MonoBehaviour {
    public UnityEngine.GameObject _goEnchantLevel;
    public UISprite _Img;
    public GameObject _Mask;
    public UISprite _Quality;

    public void InitEquipInfo(string sImgID,string sQulity,int Level)
    {
        _Img.spriteName = sImgID;
        _Quality.spriteName = sQulity;
        _Mask.SetActive(false);
        for (int i = 0; i < _goEnchantLevel.transform.childCount; i++)
        {
            bool bEnabled = false;

            if(i < Level)
            {
                bEnabled = true;
            }

            _goEnchantLevel.transform.GetChild(i).gameObject.SetActive(bEnabled);
        }
    }

}
