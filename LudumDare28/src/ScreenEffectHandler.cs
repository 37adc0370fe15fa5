/*
 * Global full-screen color overlay. FadeIn and FadeOut set the color and jump opacity to one end,
 * Update eases opacity toward the other end, and Draw paints the overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class ScreenEffectHandler
    {
        private static Color _screenColor = new Color(0,0,0,0);

        private static float _opacity = 1;
        private static float _targetOpacity = 0;
        private static float _speed = 0.05f;

        public static void FadeIn(Color color, float speed = 0.05f)
        {
            _screenColor = color;
            _targetOpacity = 0;
            _opacity = 1;
            _speed = speed;
        }

        public static void FadeOut(Color color, float speed = 0.05f)
        {
            _screenColor = color;
            _targetOpacity = 1;
            _opacity = 0;
            _speed = speed;
        }

        public static void Update(GameTime gameTime)
        {
            // Moves a fixed fraction of the remaining gap each update. From 1 at speed 0.05,
            // opacity is 0.95 after one update and about 0.36 after 20, approaching the target but
            // never reaching it.
            _opacity = MathHelper.Lerp(_opacity, _targetOpacity, _speed);
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            _screenColor.A = (byte)(255 * _opacity);
            spriteBatch.Draw(Global.pixel, new Rectangle(-1000, -1000, 10000, 10000), _screenColor);
        }
    }
}
