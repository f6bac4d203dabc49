/*
 * Shows a damage text. DestroyLabel removes the object after the position tween's duration, so the
 * label finishes its movement first.
 */
using UnityEngine;

public class SCR_DamageNum : MonoBehaviour {
    public TweenPosition    _goTweenPosition;
    public UILabel          _goDamageNumLabel;
    public void Init(string sDamageNum) 
    {
        _goDamageNumLabel.text = sDamageNum;
        
    }
    public void DestroyLabel()
    {
        Destroy(this.gameObject , _goTweenPosition.duration);
    }
}
