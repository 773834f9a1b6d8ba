// Stand-in for DOTween's Sequence: an empty timeline whose delay is part of it, so OnUpdate fires through the delay.
namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        float length;

        internal Sequence() { }

        protected override float LoopLength { get { return length; } }

        internal override void SetDelayTime(float seconds)
        {
            length = seconds;
        }
    }
}
