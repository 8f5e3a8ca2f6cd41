using UnityEngine;

/// <summary>
/// The main game's camera.
/// </summary>
public class CamController : MonoBehaviour
{
	public bool processUpdate = true;
	public Vector3 defaultPosition;	//Положение камеры по умолчанию

	/// <summary>
	/// True on a phone whose rounded corners or notch narrow the screen.
	/// </summary>
	public static bool ScreenHasSafeAreaWidth
	{
		get { return Screen.safeArea.width < Screen.width; }
	}

	public void SetDefaultValuesMainGameCam()
	{
		transform.position = defaultPosition;
	}
}
