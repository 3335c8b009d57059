/*
 * Builds the shared fixture for the game tests. The constructor makes a player standing on ground
 * and wires it to a PlayerController and a GameInstaller. Static helpers create components,
 * ground, assets and read private fields. Tests configure extra components, register them with
 * With or Inject, and only then call Load, so the installer holds its settings before loading.
 * Test parallelization is off for the assembly, so tests that use the engine run one at a time.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene as the game's scenes join it: a GameInstaller scope with the controllers set, a
/// player tagged Player (rigidbody, box collider, camera) auto-injected, standing on ground.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Ground is put on this layer, so tests build their ground masks as 1 &lt;&lt; GroundLayer,
    /// which is 8.
    /// </summary>
    public const int GroundLayer = 3;

    public readonly GameInstaller Installer;
    public readonly PlayerController Controller;
    public readonly GameObject Player;
    public readonly Rigidbody Body;
    public readonly Camera Camera;
    public readonly Transform Feet;

    public InputActions_PlayerInput Inputs => Controller.PlayerInputs;

    public GameScene(bool activateOnStart = true)
    {
        // The reset runs before any object is created, so each scene is built on a reset engine.
        Engine.Reset();
        Player = new GameObject("Player", typeof(Rigidbody), typeof(BoxCollider)) { tag = "Player" };
        Player.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        // The 1 by 2 by 1 box centred at y 1 spans y 0 to 2 and rests on the ground, whose top is
        // at y 0. That puts the camera at world y 1.6 and the feet at y 0.1.
        Player.transform.position = new Vector3(0f, 1f, 0f);
        Body = Player.GetComponent<Rigidbody>();
        Camera = Child<Camera>("Camera", Player.transform, new Vector3(0f, 0.6f, 0f));
        Camera.tag = "MainCamera";
        Feet = new GameObject("Feet").transform;
        Feet.SetParent(Player.transform);
        Feet.localPosition = new Vector3(0f, -0.9f, 0f);
        Controller = Make<PlayerController>("Controller").Set("player", Player).Set("playerCamera", Camera)
            .Set("activateOnStart", activateOnStart);
        Installer = Make<GameInstaller>("Scope").Set("playerController", Controller);
        Inject(Player);
        Ground(new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f));
    }

    public static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    public static T Child<T>(string name, Transform parent, Vector3 localPosition = default) where T : Component
    {
        var component = Make<T>(name);
        component.transform.SetParent(parent);
        component.transform.localPosition = localPosition;
        return component;
    }

    public static BoxCollider Ground(Vector3 center, Vector3 size, PhysicsMaterial material = null)
    {
        var ground = Make<BoxCollider>("Ground");
        ground.gameObject.layer = GroundLayer;
        ground.transform.position = center;
        ground.size = size;
        ground.sharedMaterial = material;
        return ground;
    }

    public static T Asset<T>(Action<T> fill = null) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        fill?.Invoke(asset);
        return asset;
    }

    public T Add<T>() where T : Component
    {
        // Returns a component the player already has, so helpers asking for the same type share a
        // single instance.
        return Player.GetComponent<T>() ?? Player.AddComponent<T>();
    }

    public GameScene With<T>(T controller, string field) where T : Component
    {
        Installer.Set(field, controller);
        return this;
    }

    public GameObject Inject(GameObject target)
    {
        Installer.autoInjectGameObjects.Add(target);
        return target;
    }

    public static T Read<T>(object target, string field)
    {
        // Walks up through the base types because GetField does not return private fields declared
        // on a base class. It throws MissingFieldException when no type declares the field, and
        // the cast fails if the value is not a T.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (info != null)
                return (T)info.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public GameScene Load()
    {
        Engine.Load();
        return this;
    }
}
