/*
 * Shared timing constants, with frameRate derived as 1 / 0.04 = 25.
 */
using UnityEngine;

public static class Const
{
	public static readonly float timeStep = 0.04f;
	public static float frameRate
	{
		get{return 1.0f / timeStep;}
	}

	public static int ROWS_IN_DESK = 5;
}
