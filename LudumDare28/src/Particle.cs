/*
 * Short-lived sprite effect entity that moves, spins, grows and fades a little on every update. It
 * removes itself when its life runs out or, for DestroyOnFinish, when its strip of frames has
 * played once. The frames sit side by side in one texture, each frameSize wide, so the frame count
 * is the texture width divided by that width.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Particle : Entity
    {
        public enum AnimateType
        {
            Static,
            Loop,
            DestroyOnFinish
        }

        private Texture2D _sprite;
        private int _frame;
        private int _frameTime;
        private int _frameCount;
        /// <summary>
        /// Number of extra updates each frame is held; a frame lasts _frameDelay + 1 updates.
        /// </summary>
        private int _frameDelay = 1;

        private int _life = 1;
        private float _scale = 1;
        private float _spin;
        private float _grow;
        private float _fade;
        private float _rotation;
        /// <summary>
        /// Alpha on a 0 to 255 scale; Draw divides it by 255.
        /// </summary>
        private float _opacity = 255;

        private Point _frameSize;
        private AnimateType _animateType;

        private Color _color = Color.White;

        public Particle(Texture2D sprite, Point frameSize, int frameDelay, Vector3 velocity, int life, float rotation, float spin, float scale, float grow, float fade, Color color, AnimateType animateType)
        {
            _sprite = sprite;
            _frameSize = frameSize;
            _velocity = velocity;
            _frameDelay = frameDelay;
            _rotation = rotation;
            _spin = spin;
            _grow = grow;
            _fade = fade;
            _scale = scale;
            _frameTime = frameDelay;
            _animateType = animateType;
            _life = life;
            _color = color;

            _frameCount = sprite.Width / frameSize.X;

            if (animateType == AnimateType.DestroyOnFinish)
            {
                // Sizes life to the whole animation. With 4 frames and a delay of 4, each frame
                // lasts 5 updates and life is 20, which runs out on the same update that _frame
                // reaches 4.
                _life = _frameCount * (_frameDelay + 1);
            }

            _drawShadow = false;
        }

        /// <summary>
        /// Shorter form without a delay or a life. Here _frameDelay stays 1 and _frameTime starts
        /// at 0, so an animated particle advances a frame on its first update.
        /// </summary>
        public Particle(Texture2D sprite, Point frameSize, Vector3 velocity, float rotation, float spin, float scale, float grow, float fade, Color color, AnimateType animateType)
        {
            _sprite = sprite;
            _frameSize = frameSize;
            _velocity = velocity;
            _spin = spin;
            _fade = fade;
            _rotation = rotation;
            _scale = scale;
            _grow = grow;
            _color = color;
            _animateType = animateType;

            _frameCount = sprite.Width / frameSize.X;

            if (animateType == AnimateType.DestroyOnFinish)
            {
                _life = _frameCount * (_frameDelay + 1);
            }

            _drawShadow = false;
        }

        public override void Update(GameTime gameTime)
        {
            if (_animateType != AnimateType.Static)
            {
                // Counts _frameTime down to 0, then on the next update moves on one frame and
                // reloads the delay.
                if (_frameTime > 0)
                {
                    _frameTime--;
                }
                else
                {
                    _frameTime = _frameDelay;
                    _frame++;
                    if (_animateType == AnimateType.Loop)
                    {
                        if (_frame >= _frameCount)
                        {
                            _frame = 0;
                        }
                    }
                    else if (_animateType == AnimateType.DestroyOnFinish)
                    {
                        if (_frame >= _frameCount)
                        {
                            Delete();
                        }
                    }
                }
            }

            _rotation += _spin;

            _position += _velocity;
            _scale += _grow;

            _life--;
            _opacity -= _fade;

            if (_life <= 0) { Delete(); }

            // Clamped so Draw never gets a negative size or alpha.
            if (_scale <= 0) _scale = 0;
            if (_opacity <= 0) _opacity = 0;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Rectangle spriteRect = new Rectangle(_frame * _frameSize.X, 0, _frameSize.X, _frameSize.Y);

            // The source rectangle picks frame _frame from the strip. The origin is the frame's
            // center, so the particle rotates and scales about its position.
            spriteBatch.Draw(_sprite, new Rectangle((int)_position.X, (int)_position.Y, (int)(_frameSize.X * _scale), (int)(_frameSize.Y * _scale)), spriteRect, new Color(_color.R / 255f, _color.G / 255f, _color.B / 255f, _opacity / 255), _rotation, new Vector2(_frameSize.X / 2, _frameSize.Y / 2), SpriteEffects.None, _depth);

            base.Draw(spriteBatch);
        }
    }
}
