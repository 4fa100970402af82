/*
 * Holds one integer set in the Inspector and does nothing on its own.
 */
using UnityEngine;

public class TutorialQuadMaterial : MonoBehaviour {

    public int m_MaterialIndex;
}
