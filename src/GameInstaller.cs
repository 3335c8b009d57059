/*
 * Registers the controllers assigned in the inspector as instances in this VContainer lifetime
 * scope, so objects injected by this scope receive them.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class GameInstaller : LifetimeScope
{
    [SerializeField] private PlayerController playerController;
    [SerializeField] private CursorController cursorController;
    [SerializeField] private MaskController maskController;
    [SerializeField] private WorldAtmosphereController worldAtmosphereController;
    [SerializeField] private TransitionController transitionController;
    
    // Installs instances to all the classes
    protected override void Configure(IContainerBuilder builder)
    {
        // Unity's object-to-bool conversion is false for an unassigned or destroyed object, so
        // each missing controller is simply left unregistered.
        if (playerController)
            builder.RegisterInstance(playerController);
        if (cursorController)
            builder.RegisterInstance(cursorController);
        if (maskController)
            builder.RegisterInstance(maskController);
        if (worldAtmosphereController)
            builder.RegisterInstance(worldAtmosphereController);
        if (transitionController)
            builder.RegisterInstance(transitionController);
    }
}
