// Stand-in for DOTween's DG.Tweening.Tweener: one value eased from its start to its end over a duration, playable both ways.
using System;

namespace DG.Tweening
{
    public class Tweener
    {
        internal object target;
        internal bool killed;
        private float duration;
        private Action startup;
        private Action<float> apply;
        private Ease ease = Ease.OutQuad;
        private bool autoKill = true;
        private bool playing = true;
        private bool backwards;
        private bool started;
        private float position;
        private TweenCallback onComplete;
        private TweenCallback onStepComplete;

        /// <summary>
        /// startup takes the start value; apply sets the value at an eased fraction (0 start, 1 end).
        /// </summary>
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// Runs each time the tween reaches its end playing forward.
        /// </summary>
        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Runs each time a play reaches either end, before OnComplete.
        /// </summary>
        public Tweener OnStepComplete(TweenCallback action)
        {
            onStepComplete = action;
            return this;
        }

        public Tweener Pause()
        {
            playing = false;
            return this;
        }

        public bool IsPlaying()
        {
            return playing;
        }

        /// <summary>
        /// Plays on in the current direction, unless already at that direction's end.
        /// </summary>
        internal void Play()
        {
            playing = backwards ? position > 0f : position < duration;
        }

        internal void PlayForward()
        {
            backwards = false;
            Play();
        }

        internal void PlayBackwards()
        {
            backwards = true;
            Play();
        }

        internal void Killed()
        {
            killed = true;
            playing = false;
        }

        internal void Update(float deltaTime)
        {
            if (!playing)
            {
                return;
            }
            if (!started)
            {
                started = true;
                startup();
            }
            position += backwards ? -deltaTime : deltaTime;
            if (!backwards && position >= duration)
            {
                position = duration;
                apply(1f);
                playing = false;
                if (onStepComplete != null)
                {
                    onStepComplete();
                }
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill)
                {
                    DOTween.Kill(this);
                }
            }
            else if (backwards && position <= 0f)
            {
                position = 0f;
                apply(0f);
                playing = false;
                if (onStepComplete != null)
                {
                    onStepComplete();
                }
            }
            else
            {
                apply(Evaluate(position / duration));
            }
        }

        /// <summary>
        /// The eased fraction for a linear one, f from 0 to 1.
        /// </summary>
        private float Evaluate(float f)
        {
            switch (ease)
            {
                case Ease.InOutCirc:
                    return f < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - 4f * f * f)) / 2f
                        : ((float)Math.Sqrt(1f - (2f - 2f * f) * (2f - 2f * f)) + 1f) / 2f;
                case Ease.OutElastic:
                    return (float)(Math.Pow(2, -10 * f) * Math.Sin((f * 10 - 0.75) * 2 * Math.PI / 3) + 1);
                default:
                    return 1f - (1f - f) * (1f - f);
            }
        }
    }
}
