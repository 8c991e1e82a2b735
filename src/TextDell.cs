using UnityEngine;

public class TextDell : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	Destroy(gameObject,1.3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
