/*
 * Advances GameInput's countdown once per frame. Without it in the scene, gameplay input never
 * unlocks.
 */
using UnityEngine;

public class GameInputUpdater : MonoBehaviour
{
	void Update()
	{
		GameInput.Instance.Update();
	}
}
