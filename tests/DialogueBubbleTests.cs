using Febucci.UI.Core;
using Lifty.DialogueSystem;
using TMPro;
using UnityEngine;
using Xunit;

public class DialogueBubbleTests
{
    private readonly GameScene _scene = new GameScene();
    private readonly TMP_Text _text = GameScene.Make<TMP_Text>();
    private int _calls;

    [Fact]
    public void RichTextBubbleTypesVisibleCharactersPausesAfterTheCommaThenCallsBack()
    {
        var bubble = GameScene.Make<DialogueCharacterBubbleBase_RichText>().Set("textUI", _text).Set("printerDelay", 0.1f);
        Engine.Load();
        bubble.Show(new DialogueTextData("<b>Wait</b>, now.", 0.5f), () => _calls++);
        Engine.Run(0.98f);
        Assert.Equal("<b>Wait</b>,", _text.text);
        Engine.Frame();
        Assert.Equal("<b>Wait</b>, ", _text.text);
        Engine.Run(1.98f);
        Assert.Equal(0, _calls);
        Engine.Frame();
        Assert.Equal(1, _calls);
    }

    [Fact]
    public void AudibleBubbleWaitsForItsAppearAnimationAndSoundsEveryThirdLetter()
    {
        var source = GameScene.Make<AudioSource>();
        var bubble = GameScene.Make<DialogueCharacterBubble_Animated_Audible>().Set("textUI", _text).Set("printerDelay", 0.02f)
            .Set("printerAudio", GameScene.Make<RandomSound>().Set("audioSource", source).Set("clips", new[] { new AudioClip() }))
            .Set("lettersBeforeSound", 2).Set("_appearAnimationTime", 0.1f);
        Engine.Load();
        bubble.Show(new DialogueTextData("<i>Oh,</i> no", 0f), null);
        Engine.Run(0.24f);
        Assert.True(_text.text == "<i>Oh,</i>" && source.PlayCount == 1);
        Engine.Frame();
        Assert.True(_text.text == "<i>Oh,</i> " && source.PlayCount == 2);
    }

    [Fact]
    public void CustomBubbleAppearsOnceCallsBackAfterTheTypewriterAndHideCancelsTheCallBack()
    {
        var animator = GameScene.Make<Animator>();
        var bubble = GameScene.Make<DialogueCharacterBubbleCustom>().Set("textUI", _text).Set("printerDelay", 0f)
            .Set("typewriterCore", _text.gameObject.AddComponent<TypewriterCore>()).Set("animator", animator);
        Engine.Load();
        bubble.Show(new DialogueTextData("Hello", 0.2f), () => _calls++);
        Assert.True(animator.PendingTriggers.Remove("Appear"));
        Engine.Run(0.34f);
        Assert.Equal(0, _calls);
        Engine.Frame();
        Assert.Equal(1, _calls);
        bubble.Show(new DialogueTextData("Bye", 0.2f), () => _calls++);
        Engine.Run(0.2f);
        bubble.Hide();
        Engine.Run(1f);
        Assert.True(animator.PendingTriggers.SetEquals(new[] { "Disappear" }) && _calls == 1 && _text.maxVisibleCharacters == 0);
    }
}
