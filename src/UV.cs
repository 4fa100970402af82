/*
 * Pairs an index with the UV position read from the given array at that index. The index must be
 * within the array.
 */
using UnityEngine;

[System.Serializable]
public class UV
{
	public int index;
	public Vector2 position;

	public UV( int index, Vector2[] position )
	{
		this.index = index;
		this.position = position[index];
	}
}
