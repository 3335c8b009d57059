/*
 * Runs a linked pair of portals. Entering one portal's trigger fades in the screen on the player's
 * side on both portals, swings the doors and starts both rendering; leaving fades all screens out
 * and stops rendering. Each frame, a rendering portal calls Render on its partner, which places
 * that partner's camera where the player camera would be relative to it and matches its render
 * texture to the screen. Activate only marks the portal usable and plays the door animation.
 */
using System;
using System.Threading;
using PrimeTween;
using UnityEngine;
using VContainer;

public class Portal : MonoBehaviour, ITriggerEnterHandler, ITriggerExitHandler
{
    public enum PortalScreen
    {
        Back,
        Front
    }

    private static readonly int PortalFade = Shader.PropertyToID("_PortalFade");

    /// <summary>
    /// While false, both trigger handlers return early; Activate sets it.
    /// </summary>
    [SerializeField] private bool active = true;
    /// <summary>
    /// When set, Awake starts rendering with the front screen shown, and both trigger handlers
    /// return early, so the view stays on.
    /// </summary>
    [SerializeField] private bool alwaysRendering;
    [SerializeField] private Portal linkedPortal;

    [Header("Visuals")]
    [SerializeField] private Camera portalCam;
    [SerializeField] private Transform portalCenter;
    [SerializeField] private MeshRenderer screenBack;
    [SerializeField] private MeshRenderer screenFront;
    
    [Header("Door Animation")]
    [SerializeField] private Transform doorHinge;
    [SerializeField] private Transform doorHingeRotated;
    [SerializeField] private float fadeTime = 0.5f;
    [SerializeField] private Animator doorAnim;
    
    [Header("Sounds")]
    [SerializeField] private AudioSource doorOpenSound;
    [SerializeField] private AudioSource doorCloseSound;
    
    [Header("Advanced Settings")]
    public float nearClipOffset = 0.05f;
    public float nearClipLimit = 0.2f;

    // Cached variables
    private Camera _playerCam;
    /// <summary>
    /// The portal the player is looking through: Render takes the player's pose relative to it and
    /// only draws while its screens are in view. StartRender swaps it, and EndRender restores
    /// linkedPortal.
    /// </summary>
    private Portal _currentLinkedPortal;
    private bool _rendering;

    private void Awake()
    {
        // The camera stays off until Render finds the source portal's screens visible.
        portalCam.enabled = false;
        _currentLinkedPortal = linkedPortal;
        
        if (active)
            Activate();
        
        if (!alwaysRendering)
            return;
        StartRender(linkedPortal);
        DisplayTexture(PortalScreen.Front);
    }
    
    [Inject]
    public void Construct(PlayerController playerController)
    {
        // The player camera comes from VContainer injection; Render, IsVisible and
        // ProtectScreenFromClipping read it, so they rely on this having run.
        _playerCam = playerController.GetPlayerCamera();
    }

    public Portal GetLinkedPortal()
    {
        return linkedPortal;
    }

    private void Update()
    {
        if (!_rendering)
            return;
        
        // This portal's flag drives the linked portal's Render, which poses the linked portal's
        // camera, not this one.
        linkedPortal?.Render();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (linkedPortal == null)
            return;
        
        if (!other.CompareTag("Player"))
            return;
        
        if (!active)
           return;

        if (alwaysRendering)
            return;
        
        // The sign of the player's offset along this portal's forward picks the screen: behind
        // gives Back, while in front or exactly on the plane gives Front.
        PortalScreen screen = Math.Sign(Vector3.Dot(other.transform.position - transform.position, transform.forward)) < 0 ? PortalScreen.Back : PortalScreen.Front;

        doorCloseSound.Stop();
        
        DisplayTexture(screen);
        StartRender(linkedPortal);
      
        // Both portals show the same side's screen, and each starts rendering with the other as
        // its current link, so each portal's Update keeps the other portal's camera posed.
        linkedPortal?.DisplayTexture(screen);
        linkedPortal?.StartRender(this);
    }

    public void OnTriggerExit(Collider other)
    {
        if (linkedPortal == null)
            return;
        
        if (!other.CompareTag("Player"))
            return;
        
        if (!active)
            return;
        
        if (alwaysRendering)
            return;
        
        var sign = Math.Sign(Vector3.Dot(other.transform.position - transform.position, transform.forward));
        PortalScreen screenDisable = sign > 0 ? PortalScreen.Back : PortalScreen.Front;
        PortalScreen screenEnable = sign < 0 ? PortalScreen.Back : PortalScreen.Front;
        
        doorCloseSound.Play();
        
        // Both screens on each side are hidden whichever side the player left by.
        HideTexture(screenDisable);
        HideTexture(screenEnable);
        
        EndRender();
        
        linkedPortal?.HideTexture(screenDisable);
        linkedPortal?.HideTexture(screenEnable);
        linkedPortal?.EndRender();
    }

    public void DisplayTexture(PortalScreen screenDirection)
    {
        MeshRenderer screen = screenDirection switch
        {
            PortalScreen.Back => screenBack,
            _ => screenFront
        };
        
        if (screen == null)
            return;
        
        // A running fade is stopped and its current value read, so a tween started mid-fade
        // continues from the shown value instead of jumping.
        Tween.StopAll(screen.material);
        var opacity = screen.material.GetFloat(PortalFade);

        if (fadeTime <= 0f)
        {
            screen.material.SetFloat(PortalFade, 1f);
        }
        else
        {
            Tween.Custom(screen.material, opacity, 1f, fadeTime, (material, value) =>
            {
                material.SetFloat(PortalFade, value);
            });
        }

        // The open sound plays only when the screen started at or below 0.1 opacity, so entering
        // again during a fade-in stays silent.
        if (opacity <= 0.1f)
        {
            doorOpenSound.Play();
        }

        // Door tweens are skipped while the hinge object is inactive in the hierarchy; the screen
        // fade still runs.
        if (!doorHinge.gameObject.activeInHierarchy)
            return;

        Tween.StopAll(doorHinge);
        // The door swings to the doorHingeRotated pose over the same fadeTime as the screen;
        // HideTexture returns it to identity.
        Tween.LocalRotation(doorHinge, doorHingeRotated.localRotation, fadeTime);
    }

    public void HideTexture(PortalScreen screenDirection)
    {
        MeshRenderer screen = screenDirection switch
        {
            PortalScreen.Back => screenBack,
            _ => screenFront
        };
        
        if (screen == null)
            return;
        
        Tween.StopAll(screen.material);
        var opacity = screen.material.GetFloat(PortalFade);

        if (fadeTime <= 0f)
        {
            screen.material.SetFloat(PortalFade, 0f);
        }
        else
        {
            Tween.Custom(screen.material, opacity, 0f, fadeTime, (material, value) =>
            {
                material.SetFloat(PortalFade, value);
            });
        }

        if (!doorHinge.gameObject.activeInHierarchy)
            return;

        Tween.StopAll(doorHinge);
        Tween.LocalRotation(doorHinge, Quaternion.identity, fadeTime);
    }

    private void UpdateTexture()
    {
        if (_playerCam is null)
            return;
        
        if (portalCam is null)
            return;
        
        portalCam.fieldOfView = _playerCam.fieldOfView;
        
        RenderTexture tex = portalCam.targetTexture;
        
        // Unity does not allow resizing a created RenderTexture, so it is released, resized to the
        // screen and recreated, and only when the size differs.
        if (tex.width == Screen.width && tex.height == Screen.height)
            return;
        
        tex.Release();
        
        tex.width = Screen.width;
        tex.height = Screen.height;
        
        tex.Create();
    }

    public void StartRender(Portal newLinkedPortal)
    {
        _rendering = true;
        _currentLinkedPortal = newLinkedPortal;
    }

    public void EndRender()
    {
        _rendering = false;
        portalCam.enabled = false;
        _currentLinkedPortal = linkedPortal;
    }
    
    public CancellationTokenSource CancellationToken { get; private set; } = new CancellationTokenSource();
    
    public bool IsVisible()
    {
        // Counts as visible if either screen passes CameraUtility.VisibleFromCamera for the player
        // camera.
        if (!CameraUtility.VisibleFromCamera(screenBack, _playerCam) &&
            !CameraUtility.VisibleFromCamera(screenFront, _playerCam))
        {
            return false;
        }

        return true;
    }

    public void Render()
    {
        if (_currentLinkedPortal is null)
            return;
        
        // When none of the source portal's screens are in view, the camera is switched off and
        // nothing else is updated this frame.
        if (!_currentLinkedPortal.IsVisible())
        {
            portalCam.enabled = false;
            return;    
        }

        if (!portalCam.enabled)
            portalCam.enabled = true;
        
        UpdateTexture();
        
        // Maps the player camera's pose out of the source portal's frame into this portal's frame:
        // world to the source's local space, then local to this portal's world space.
        var worldMatrix = transform.localToWorldMatrix * _currentLinkedPortal.transform.worldToLocalMatrix * _playerCam.transform.localToWorldMatrix;
        
        // The 180° yaw is multiplied on the left, so it turns the mapped rotation about the world
        // Y axis.
        var rot = Quaternion.Euler(0f, 180f, 0f) * worldMatrix.rotation;
        
        var playerPos = _currentLinkedPortal.transform.InverseTransformPoint(_playerCam.transform.position);
        // The position gets the same half turn in the source portal's local space. A player 2
        // units in front of it, at local (0, 0, 2), becomes (0, 0, -2), which is 2 units behind
        // this portal once transformed.
        playerPos = Quaternion.Euler(0f, 180f, 0f) * playerPos;
        
        var pos = transform.TransformPoint(playerPos);

        portalCam.transform.SetPositionAndRotation(pos, rot);
        
        ProtectScreenFromClipping(portalCam.transform.position);
    }

    public void ProtectScreenFromClipping(Vector3 viewPoint)
    {
        // Computes the distance from the camera to a corner of its near plane. With near 0.3, a
        // 60° field of view and a 16:9 aspect, the half height is about 0.173, the half width
        // about 0.308, and the distance about 0.46.
        float halfHeight = _playerCam.nearClipPlane * Mathf.Tan(_playerCam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float halfWidth = halfHeight * _playerCam.aspect;
        float dstToNearClipPlaneCorner = new Vector3(halfWidth, halfHeight, _playerCam.nearClipPlane).magnitude;
        
        Transform screenT = portalCenter;
        // True when the view point lies behind the portal relative to its forward direction.
        bool camFacingSameDirAsPortal = Vector3.Dot(transform.forward, transform.position - viewPoint) > 0f;
        screenT.localScale = new Vector3(screenT.localScale.x, screenT.localScale.y, dstToNearClipPlaneCorner);
        // The screen is stretched to that depth and shifted by half of it away from the view
        // point. With a depth of 0.46, it moves 0.23 forward or back.
        screenT.localPosition = Vector3.forward * (dstToNearClipPlaneCorner * ((camFacingSameDirAsPortal) ? 0.5f : -0.5f));
    }

    public void SetNearClipPlane()
    {
        Transform clipPlane = transform;
        // Sign that turns the plane normal to point away from the portal camera.
        int dot = Math.Sign(Vector3.Dot(clipPlane.forward, transform.position - portalCam.transform.position));

        Vector3 camSpacePos = portalCam.worldToCameraMatrix.MultiplyPoint(clipPlane.position);
        Vector3 camSpaceNormal = portalCam.worldToCameraMatrix.MultiplyVector(clipPlane.forward) * dot;
        float camSpaceDst = -Vector3.Dot(camSpacePos, camSpaceNormal) + nearClipOffset;

        // Clip plane is too short to make sense - as if camera has just enough room to squeeze in... So need to disable clip...
        if (Mathf.Abs(camSpaceDst) > nearClipLimit)
        {
            Vector4 clipPlaneCameraSpace = new Vector4(camSpaceNormal.x, camSpaceNormal.y, camSpaceNormal.z, camSpaceDst);
            // Update projection based on new clip plane
            // Calculate matrix with player cam so that player camera settings (fov, etc) are used
            portalCam.projectionMatrix = _playerCam.CalculateObliqueMatrix(clipPlaneCameraSpace);
        }
        else
        {
            portalCam.projectionMatrix = _playerCam.projectionMatrix;
        }
    }

    public void Activate()
    {
        active = true;
        // Activation only sets the flag and fires the door animation; screens and rendering are
        // driven by the triggers.
        doorAnim.SetTrigger("Activate");
    }
}
