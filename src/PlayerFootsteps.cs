/*
 * Plays surface-specific footstep sounds. While the player is moving and grounded, Update advances
 * a timer scaled by the speed multiplier. Each time the timer passes stepTiming, Step raycasts
 * down from groundPoint and plays the sound mapped to the hit collider's physics material. A jump
 * input on the ground also plays one step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerFootsteps : MonoBehaviour
{
    [SerializeField] private float stepTiming = 0.15f;
    [SerializeField] private Transform groundPoint;
    [SerializeField] private LayerMask layerMask;
    [SerializeField] private List<FootstepMaterial> footstepMaterials;
    
    private float _stepTimer;
    private Dictionary<PhysicsMaterial, RandomSound> _footsteps;
    private PlayerMovement _playerMovement;
    private PlayerJump _playerJump;

    [Serializable]
    private struct FootstepMaterial
    {
        [field: SerializeField] public PhysicsMaterial PhysMaterial { get; private set; }
        [field: SerializeField] public RandomSound AudioPlayer { get; private set; }
    }

    private void Awake()
    {
        _footsteps = new Dictionary<PhysicsMaterial, RandomSound>();
        foreach (var e in footstepMaterials)
        {
            // Dictionary.Add throws on a repeated key, so each physics material may appear only
            // once in the list.
            _footsteps.Add(e.PhysMaterial, e.AudioPlayer);
        }
    }

    private void Start()
    {
        _playerMovement = GetComponent<PlayerMovement>();
        _playerJump = GetComponent<PlayerJump>();
        // PlayerJump is optional. Without it no jump step is added, and Update treats the player
        // as always grounded.
        if (_playerJump == null)
        {
            return;
        }

        _playerJump.JumpInputCalled += (() =>
        {
            if (!_playerJump.IsGrounded())
            {
                return;
            }
            Step();
        });
    }

    private void Update()
    {
        if (!_playerMovement.IsMoving())
        {
            return;
        }

        if (_playerJump && !_playerJump.IsGrounded())
        {
            return;
        }
            
        // Faster movement fills the timer sooner; e.g. with stepTiming 0.15 and a multiplier of 2,
        // a step plays about every 0.075 seconds.
        _stepTimer += Time.deltaTime * _playerMovement.GetSpeedMultiplier();

        if (!(_stepTimer >= stepTiming))
        {
            return;
        }

        _stepTimer = 0f;
        Step();
    }

    private void Step()
    {
        if (!Physics.Raycast(groundPoint.position, Vector3.down, out var hit, 5, layerMask))
        {
            return;
        }

        var mat = hit.collider.sharedMaterial;
        if (!mat)
        {
            return;
        }

        // Surfaces whose material has no entry stay silent.
        if (!_footsteps.ContainsKey(mat))
        {
            return;
        }

        _footsteps[mat].PlaySound();
    }
}
