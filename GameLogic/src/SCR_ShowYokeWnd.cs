/*
 * A popup that reparents itself under the object tagged UIRoot at zero position and unit scale,
 * and destroys itself immediately when clicked.
 */
using UnityEngine;

public class SCR_ShowYokeWnd : MonoBehaviour {

	public UIGrid _grid;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onClick= OnBtnClick;
		GameObject goUIRoot = GameObject.FindGameObjectWithTag("UIRoot");
		transform.parent = goUIRoot.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
	}

	public void OnBtnClick(GameObject go){
		DestroyImmediate(gameObject);
	}
}
