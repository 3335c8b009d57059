// Stand-in for PrimeTween's Sequence (the package is not available here): a sequence wrapping a single tween.
namespace PrimeTween
{
    public struct Sequence
    {
        private readonly Tween _tween;

        private Sequence(Tween tween)
        {
            _tween = tween;
        }

        public bool isAlive => _tween.isAlive;

        public static Sequence Create(Tween firstTween)
        {
            return new Sequence(firstTween);
        }

        public void Stop()
        {
            _tween.Stop();
        }
    }
}
