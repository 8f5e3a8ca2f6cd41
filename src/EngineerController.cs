/*
 * Extends ManController with one public spawn position, defaulting to (24, 16).
 */
using UnityEngine;

public class EngineerController: ManController
{

    public Vector2 engineerSpawnPos = new Vector2(24, 16);
	
}
