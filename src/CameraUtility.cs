using UnityEngine;

public static class CameraUtility
{
    /// <summary>
    /// True when the renderer's bounds lie at least partly inside the camera's frustum.
    /// </summary>
    public static bool VisibleFromCamera(Renderer renderer, Camera camera)
    {
        var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(frustumPlanes, renderer.bounds);
    }
}
