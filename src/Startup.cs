/*
 * Caps the application's frame rate at 30 in Awake.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
	void Awake()
	{
		Application.targetFrameRate = 30;
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
}
