using UnityEngine;

public class TargetHolder : MonoBehaviour {
	/// <summary>
	/// Static fields outlive any scene load, so the chosen goal and level stay readable anywhere.
	/// </summary>
	public static Match3Target target;
	public static int level = 0;

	// Use this for initialization
	void Start () {
		// Keeps this component's GameObject alive when a new scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
