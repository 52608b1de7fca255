using UnityEngine;

public class TextEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float pos_y = Random.Range(-1.2f,3.5f);
		// The int range excludes 1, giving -1 or 0, which maps to left or right evenly.
		int dir = Random.Range(-1,1);
		dir = dir != 0 ? -1:1;
		float pos_x = Random.Range(6.0f,7.0f) * dir;
		transform.position = new Vector3(pos_x,pos_y,0);
		Destroy(gameObject,2.0f);
		iTween.MoveBy(gameObject,new Vector3(0f,0f,2.0f),4.0f);
		iTween.ScaleTo(gameObject,Vector3.zero,4.0f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
