/*
 * Sets the current level's game status to Playing when EndAnimGamField runs.
 */
using UnityEngine;

public class GameFieldAnim : MonoBehaviour
{
    private void EndAnimGamField()
    {
        LevelManager.THIS.gameStatus = Match3GameState.Playing;
    }
}
