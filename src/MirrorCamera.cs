using UnityEngine;

/* flips the main camera's projection horizontally before culling
 * (mainCamera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1f, 1f, 1f))),
 * resetting the matrices first so the flip doesn't stack up, and inverts
 * culling while rendering so the mirrored faces are drawn.
 */

[RequireComponent(typeof(Camera))]
public class MirrorCamera : MonoBehaviour
{
    public Camera mainCamera;

    void OnPreCull()
    {
        mainCamera.ResetWorldToCameraMatrix();
        mainCamera.ResetProjectionMatrix();
        // Resetting first means each frame flips the default projection only once; without it the
        // flip would build up and undo itself on alternate frames.
        mainCamera.projectionMatrix = mainCamera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
    }

    void OnPreRender()
    {
        // The mirror reverses the triangle winding, so culling has to be inverted or the front
        // faces would be culled.
        GL.invertCulling = true;
    }

    void OnPostRender()
    {
        // This is restored after rendering so other cameras cull normally.
        GL.invertCulling = false;
    }
}
