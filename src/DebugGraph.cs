/*
 * List of floats that FpsMeasure appends to and trims in step with its own history.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugGraph : MonoBehaviour
{
	public List<float> m_Data = new List<float>();
}
