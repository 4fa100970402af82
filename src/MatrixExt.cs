/*
 * Overwrites a 4x4 matrix in place with a pure rotation about the Z axis, clearing any
 * translation.
 */
using UnityEngine;

public static class MatrixExt {

    public static void SetRotateZ_Degree( ref Matrix4x4 self , float deg ){
        self.m02 = 0.0f;
        self.m03 = 0.0f;
        self.m12 = 0.0f;
        self.m13 = 0.0f;
        self.m20 = 0.0f;
        self.m21 = 0.0f;
        self.m23 = 0.0f;
        self.m30 = 0.0f;
        self.m31 = 0.0f;
        self.m32 = 0.0f;
        self.m22 = 1.0f;
        self.m33 = 1.0f;
        
        float rad = Mathf.Deg2Rad * deg;
        // With deg = 90, cos is 0 and sin is 1, so m10 = 1 and m01 = -1, which turns the X axis
        // onto Y.
        self.m00 = self.m11 = Mathf.Cos( rad );
        self.m10 = Mathf.Sin( rad );
        self.m01 = -self.m10;
    }
}
