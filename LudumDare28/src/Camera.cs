using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Camera : Entity
    {
        #region Fields
        // Handles screen size, so the camera knows the extents
        private GraphicsDeviceManager _graphics;

        // Transforms the position of objects to draw
        private Matrix _transform;

        // Where the camera wants to be/go to
        private Vector3 _targetPos;

        // The zoom level
        private float _zoom;

        // The target zoom level that the camera goes to
        private float _targetZoom;
        
        // Rotation of the scene
        private float _rotation;

        // Target rotation of the camera in the scene
        private float _targetRot;

        // The amount of shake to give the camera
        private float _shakeAmount;
        #endregion

        #region Getters and setters
        public float TargetZoom
        {
            get { return _targetZoom; }
            set { _targetZoom = value; }
        }

        // The size of the area the camera is viewing, depending on the zoom level
        public Vector2 ViewSize
        {
            get 
            {
                // Get the height and width of the current screen
                float width = this._graphics.PreferredBackBufferWidth;
                float height = this._graphics.PreferredBackBufferHeight;

                // Return what'll be shown
                return new Vector2((int)(width / _zoom), (int)(height / _zoom));
            }
        }

        public Vector2 CornerPos
        {
            // Returns the corner of the camera's view
            get { return new Vector2((int)(Position.X - ViewSize.X / 2), (int)(Position.Y - ViewSize.Y / 2)); }
        }

        // Zooms the camera
        public float Zoom
        {
            get
            {
                return _zoom;
            }
            set
            {
                // Set the zoom
                _zoom = value;

                // Don't go into zero and do a reverse view of the scene!
                if (_zoom < 0.1f)
                    _zoom = 0.1f;
            }
        }

        public Matrix GetTransformation()
        {
            // Get the height and width of the current screen
            float width = this._graphics.PreferredBackBufferWidth;
            float height = this._graphics.PreferredBackBufferHeight;

            // Get the transformation, which depends on the position and rotation of this Camera, as well as the 
            // GraphicsDeviceManager, which determines how big the screen is
            this._transform = Matrix.CreateTranslation(new Vector3(-Position.X, -Position.Y, 0.0f)) *
                        Matrix.CreateRotationZ(_rotation) *
                        Matrix.CreateScale(new Vector3(Zoom, Zoom, 1)) *
                        Matrix.CreateTranslation(new Vector3(width * 1.0f/Constants.gameZoom * .5f, height * 1.0f/Constants.gameZoom * .5f, 0));

            // Return the transformation
            return _transform;
        }

        // Translation of the camera
        public Vector3 TargetPos        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }

        // Rotation of the camera
        public float TargetRot
        {
            get { return _targetRot; }
            set { _targetRot = value; }
        }
        #endregion

        #region Constructors
        public Camera(GraphicsDeviceManager graphics)
        {
            // Set the zoom level to 1
            this._zoom = 1;
            this._targetZoom = 1;

            // Set the position and target position to ZERO
            this._position = Vector3.Zero;
            this._targetPos = Vector3.Zero;

            // Set rotation to 0
            this._rotation = 0;

            // Set the graphicsDeviceManager
            this._graphics = graphics;
        }

        public Camera(GraphicsDeviceManager graphics, float zoom, Vector3 position, float rotation)
        {
            // Set the target zoom to the defaults
            this._targetZoom = zoom;
            this._zoom = zoom;

            // Set the position and target position
            this._targetPos = position;

            // Rotation
            this._rotation = rotation;

            // Set the graphicsDeviceManager
            this._graphics = graphics;
        }
        #endregion

        public void Shake(int amount)
        {
            this._shakeAmount = amount;
        }

        #region Methods
        // Override the Update function, so we can do the cool stuff like
        // control the camera's zoom and translation over a period of time
        // and in a nice cool fluid way
        public override void Update(GameTime gameTime)
        {
            // Do some linear interpolation, that way it creates periods of deceleration
            // since we're taking a fraction of the difference between the target position and the absolute
            // position over and over until they're (practically) the exact same position
            _position = Vector3.Lerp(_position, _targetPos, 0.05f);

            // Zoom, yo
            _zoom = MathHelper.Lerp(_zoom, _targetZoom, 0.05f);

            // Update the targetpos!
            if (Global.player != null)
                _targetPos = Global.player.Position;

            // DA CAMERA SHAKING
            _position.X += Global.random.Next((int)-_shakeAmount, (int)_shakeAmount);
            _position.Y += Global.random.Next((int)-_shakeAmount, (int)_shakeAmount);
            if (_shakeAmount > 0)
                _shakeAmount -= 1f;
            else
                _shakeAmount = 0f;
        }
        #endregion
    }
}
