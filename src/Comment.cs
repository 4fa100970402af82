/*
 * Multi-line text field for leaving notes on an object in the inspector.
 */
using UnityEngine;

public class Comment : MonoBehaviour
{
	[TextArea(6, 10)]
	public string m_Comment;
}
