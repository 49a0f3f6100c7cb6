using UnityEngine;

/// <summary>
/// Scene entry component with empty Start and Update.
/// </summary>
public class DataSceneStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
