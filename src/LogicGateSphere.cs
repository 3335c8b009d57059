/*
 * A puzzle sphere that registers with its LogicGate on Awake and toggles between shown and hidden
 * by scaling its graphic. Once the gate freezes it, it stays put and its statue fades in.
 */
using PrimeTween;
using UnityEngine;

public class LogicGateSphere : MonoBehaviour
{
    [SerializeField] private LogicGate logicGate;
    [SerializeField] private Transform gfx;
    [SerializeField] private bool activeByDefault;

    public bool Active { get; private set; }

    private bool _frozen;

    [Header("Activated")]
    [SerializeField] private InvisibleObject statue;
    [SerializeField] private ParticleSystem activatedParticles;
    private void Awake()
    {
        logicGate.Add(this);
        // Inverting first and then calling Toggle leaves Active equal to activeByDefault and
        // starts the matching scale tween. The initial look therefore takes the same path as a
        // player toggle.
        Active = !activeByDefault;
        Toggle();
    }

    public void Toggle()
    {
        // A frozen sphere keeps its state; Freeze is only called once every sphere is active.
        if (_frozen)
            return;
        
        Active = !Active;

        if (Active)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Freeze()
    {
        _frozen = true;
        statue.Show();
        activatedParticles.Play();
    }
    
    public void Show()
    {
        Tween.Scale(gfx, Vector3.one, 1f, Ease.OutBack);
    }

    public void Hide()
    {
        Tween.Scale(gfx, Vector3.zero, 1f, Ease.InBack);
    }
}
