using UnityEngine;

/// <summary>
/// The pre-failed menu's animations: going on after the advert with more moves or time.
/// </summary>
public class AnimationManager : MonoBehaviour
{
	public const int EXTRA_MOVES = 5;
	public const int EXTRA_SECONDS = 30;

	public void GoOnFailed()
	{
		LevelManager lLevel = LevelManager.THIS;
		lLevel.limit += lLevel.limitType == Match3LimitType.MOVES ? EXTRA_MOVES : EXTRA_SECONDS;
		lLevel.menuPreFailed.SetActive(false);
		lLevel.gameStatus = Match3GameState.Playing;
	}
}
