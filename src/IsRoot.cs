/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

public class IsRoot : MonoBehaviour
{
	// このコンポーネントがついているOjectがルートだという目印。
}
