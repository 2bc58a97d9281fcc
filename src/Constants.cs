/*
 * Exposes a single compile-time constant, CellsOffset, set to 2.
 */
using UnityEngine;

public class Constants
{
	public const float CellsOffset = 2f;
}
