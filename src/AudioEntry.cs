/*
 * Serializable pair of an audio clip and its Inspector-set volume.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AudioEntry
{
    public AudioClip m_Clip;
    [Range( 0.0f, 1.0f )]
    public float m_Volume;
}
