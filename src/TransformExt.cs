/*
 * Provides extension methods that change one coordinate of a Transform's world or local position
 * and keep the other two.
 */
using UnityEngine;

public static class TransformExt
{
	// position
	public static void SetPositionX( this Transform transform, float x ) {
		// position returns a Vector3 copy, so the axis is changed on a local copy and the whole
		// vector is written back. Assigning transform.position.x directly does not compile.
		var v = transform.position;
		v.x = x;
		transform.position = v;
	}
	
	public static void SetPositionY( this Transform transform, float y ) {
		var v = transform.position;
		v.y = y;
		transform.position = v;
	}
	
	public static void SetPositionZ( this Transform transform, float z ) {
		var v = transform.position;
		v.z = z;
		transform.position = v;
	}

	// localPosition
	public static void SetLocalPositionX( this Transform transform, float x ) {
		// The local variants work the same way on localPosition, that is, relative to the parent.
		// Player uses SetLocalPositionZ to move its light.
		var v = transform.localPosition;
		v.x = x;
		transform.localPosition = v;
	}
	
	public static void SetLocalPositionY( this Transform transform, float y ) {
		var v = transform.localPosition;
		v.y = y;
		transform.localPosition = v;
	}
	
	public static void SetLocalPositionZ( this Transform transform, float z ) {
		var v = transform.localPosition;
		v.z = z;
		transform.localPosition = v;
	}
}
