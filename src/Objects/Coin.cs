/*
 * Models a coin as a circular physics body with a sprite that follows it, worth a power-of-ten
 * value that picks its texture and scale. Each coin adds itself to a shared list on creation and
 * leaves it on disposal, and Cashbox reads copies of that list to pull, merge and count coins.
 * Update pushes the body by screen orientation and copies its position and rotation to the sprite.
 * Disposal, on falling past the window bottom or being merged, removes the body, claims the value
 * once through Cashbox.ClaimCoin and plays a throttled drop sound.
 */
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Graphics.Sprites.Effects;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using OpenTK;
using System;
using System.Collections.Generic;

namespace Game.Core.GameClasses.Objects
{
    public sealed class Coin : GameObject, IAlphable
    {
        /// <summary>
        /// Holds every constructed coin until it is disposed; reads go through
        /// GetListOfActiveCoins, which copies under a lock.
        /// </summary>
        private static readonly List<Coin> _ActiveCoins = new List<Coin>();
        private static readonly Random _Rng = new Random();

        #region Constants

        /// <summary>
        /// Minimum gap between drop sounds, shared by all coins through the static timestamp below.
        /// </summary>
        private static readonly TimeSpan _MinCoinDropInterval = new TimeSpan(0, 0, 0, 0, 150);

        private const string COIN_ASSET_NAME = "Graphics/GameWide/BottomBar/{0}_COIN.png";
        private const float FRICTION = 0.8f;
        private const float ANGULAR_DAMPING = 1.6f;
        private const float RESTITUTION = 0.23f;

        private const float CIRCLE_RADIUS = 45f;
        private const float BOTTOM_BOUNDS = 1000f;

        private const int MIN_VOLUME = 5;
        private const int MAX_VOLUME = 11;

        private const int MIN_PITCH = 7;
        private const int MAX_PITCH = 12;

        #endregion

        #region Fields

        private FarseerPhysics.Dynamics.Fixture _PhysicsFixture;
        private readonly Sprite _Sprite;
        private readonly int _Value;
        private bool _PhysicsActive;

        private float _BottomBounds;

        #endregion

        #region Properties

        /// <summary>
        /// Enables or disables the body. Cashbox turns it off for coins in a merge group, and while
        /// it is off ApplyImpulse and Update do nothing.
        /// </summary>
        public bool PhysicsActive
        {
            get
            {
                return _PhysicsActive;
            }
            set
            {
                _PhysicsActive = value;
                // The constructor sets this before the fixture exists, so at that point only the
                // flag is stored.
                if (_PhysicsFixture == null)
                {
                    return;
                }
                _PhysicsFixture.Body.Enabled = value;
            }
        }

        //Stored in defined unit (Penny)
        public int Value
        {
            get { return _Value; }
        }

        public bool Temp { get; set; }

        public bool ValueCollected { get; private set; }

        /// <summary>
        /// Writing moves the sprite and the body together, which is how Cashbox slides merging
        /// coins. It needs the fixture, so it is usable only before disposal.
        /// </summary>
        public Vector2 CoinPosition
        {
            get { return _Sprite.Position; }
            set
            {
                _Sprite.Position = value;
                _PhysicsFixture.Body.Position = ConvertUnits.ToSimUnits(value);
            }
        }

        #endregion

        #region Constructor

        public Coin(Texture tex, float scale, Vector2 startPos, int value, Vector4 velocityRange, bool isTemp)
        {
            _Value = value;
            Temp = isTemp;
            _Sprite = new Sprite()
            {
                Z = LayoutOrders.GetZValue("BottomCoins"),
                Visible = true,
                HorizontalAlign = Sprite.HorizontalAlignment.CENTER,
                VerticalAlign = Sprite.VerticalAlignment.MIDDLE,
                Texture = tex,
                Scale = scale
            };

            PhysicsActive = true;

            // Body radius is half the texture width times the scale, converted to simulation
            // units, so smaller scales give smaller bodies.
            _PhysicsFixture = Game.PhysicsWorld.CreateCircle(ConvertUnits.ToSimUnits(_Sprite.Width / 2f * _Sprite.ScaleX), ConvertUnits.ToSimUnits(startPos));
            _PhysicsFixture.Body.BodyType = BodyType.Dynamic;
            _PhysicsFixture.Body.AngularDamping = ANGULAR_DAMPING;
            _PhysicsFixture.Body.Friction = FRICTION;
            _PhysicsFixture.Body.Restitution = RESTITUTION;
            _PhysicsFixture.UserData = this;
            // Coins sit in Cat2 and collide only with Cat1, so Farseer's category filter keeps
            // coins from hitting each other.
            _PhysicsFixture.CollidesWith = FarseerPhysics.Dynamics.Category.Cat1;
            _PhysicsFixture.CollisionCategories = FarseerPhysics.Dynamics.Category.Cat2;
            _PhysicsFixture.Body.LinearDamping = 5;

            // Random kick within the range: x from X to Z and y from Y to W, upper bounds
            // excluded. With (-20,0,20,0) the kick is sideways only, between -20 and 19.
            ApplyImpulse(new Vector2(_Rng.Next((int)velocityRange.X, (int)velocityRange.Z), _Rng.Next((int)velocityRange.Y, (int)velocityRange.W)));
            _Sprite.Position = ConvertUnits.ToDisplayUnits(_PhysicsFixture.Body.Position);

            
            AddSprite(_Sprite);

            // Once the coin falls below the canvas offset plus the window height, it is disposed.
            var windowHeight = GraphicsManager.GetWindow().GetCanvasOffset().Y + GraphicsManager.GetWindow().GetHeight();
            _BottomBounds = windowHeight;
            _ActiveCoins.Add(this);
        }

        public Coin(Vector2 startPos, int value, Vector4 velocityRange, bool isTemp = false):this(GetTexture(value), GetScale(value), startPos, value,velocityRange, isTemp)
        {
        }

        /// <summary>
        /// The listed ten million and hundred million use platinum, ten thousand to a million use
        /// gold, and 100 and 1000 use silver. Any other value uses bronze.
        /// </summary>
        private static Texture GetTexture(int value)
        {
            switch (value)
            {
                case 100000000:   
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "PLATINUM"));
                case 10000000:      
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "PLATINUM"));
                case 1000000:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "GOLD"));
                case 100000:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "GOLD"));
                case 10000:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "GOLD"));
                case 1000:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "SILVER"));
                case 100:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "SILVER"));
                case 10:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "BRONZE"));
                case 1:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "BRONZE"));
                default:
                    return TextureManager.GetTexture(string.Format(COIN_ASSET_NAME, "BRONZE"));
            }
        }
        /// <summary>
        /// Scales alternate within a texture tier, so denominations that share a texture differ in
        /// size: silver 1000 is 0.9 and silver 100 is 0.8.
        /// </summary>
        private static float GetScale(int value)
        {
            switch (value)
            {
                case 100000000:
                    return 0.9f;
                case 10000000:
                    return 0.8f;
                case 1000000:
                    return 1.0f;
                case 100000:
                    return 0.9f;
                case 10000:
                    return 0.8f;
                case 1000:
                    return 0.9f;
                case 100:
                    return 0.8f;
                case 10:
                    return 0.9f;
                case 1:
                    return 0.8f;
                default:
                    return 0.8f;
            }
        }
        #endregion

        #region Core Methods

        /// <summary>
        /// Called when another fixture enters this fixture
        /// </summary>
        /// <param name="coin"></param>
        /// <param name="collidedFixture"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool OnCoinCollision(Fixture coin, Fixture collidedFixture, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // Keeps the contact only against static bodies.
            return collidedFixture.Body.BodyType == BodyType.Static;
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            if (PhysicsActive)
            {
                // Scaled by the sprite's scale, so smaller coins receive a proportionally smaller
                // push.
                _PhysicsFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(impulse * _Sprite.ScaleX));
            }
        }

        public Vector2 GetSpritePosition()
        {
            return _Sprite.Position;
        }
        
        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            if (PhysicsActive)
            {
                var x = Game.GetCurrentScreenOrientation().X;
                var y = Game.GetCurrentScreenOrientation().Y;

                // Per-second push of 60 along -x and 200 along -y, weighted by the orientation
                // components and scaled by frame time, so the push direction follows the screen
                // orientation.
                ApplyImpulse((new Vector2(-60 * 1, 0) * x + new Vector2(0f, -200 * 1) * y) * (float)timeSinceLastUpdate.TotalSeconds);
                _Sprite.Rotation = _PhysicsFixture.Body.Rotation;
                _Sprite.Position = ConvertUnits.ToDisplayUnits(_PhysicsFixture.Body.Position);

                // Passing the bottom bound disposes the coin, and disposal claims its value.
                if (_Sprite.Position.Y > _BottomBounds)
                {
                    Dispose();
                }
            }
        }

        public void CollectValue()
        {
            // The guard ensures the value reaches Cashbox at most once, even if disposal runs
            // again.
            if (ValueCollected)
            {
                return;
            }

            ValueCollected = true;
            Cashbox.ClaimCoin(_Value,Temp);
        }
        
        public override void Dispose()
        {
            // The parameterless form always asks for the sound, still subject to the throttle.
            Dispose(true);
        }

        static DateTime _LastCoinDropPlayTime;

        public void Dispose(bool playAudio)
        {
            // Removes the coin from the registry under the same lock the snapshot uses.
            lock (_ActiveCoins)
            {
                _ActiveCoins.Remove(this);
            }
            Game.PhysicsWorld.RemoveFixture(_PhysicsFixture);
            _PhysicsFixture = null;

            // Claims after leaving the registry, so handlers of the event that ClaimCoin raises
            // already see the coin gone.
            CollectValue();

            // A sound plays only if 150 ms have passed since the last one. Volume is 0.5 to 1.0
            // and pitch is 0.7 to 1.1, in steps of 0.1, because Next excludes its upper bound.
            if(playAudio && (DateTime.Now - _LastCoinDropPlayTime > _MinCoinDropInterval))
            { 
              AudioManager.PlayAudio("CoinIn", -1,
                  _Rng.Next(MIN_VOLUME, MAX_VOLUME) / 10f,
                  _Rng.Next(MIN_PITCH, MAX_PITCH) / 10f);

                _LastCoinDropPlayTime = DateTime.Now;
            }

            base.Dispose();
        }

        internal static List<Coin> GetListOfActiveCoins()
        {
            lock (_ActiveCoins)
            {
                // Returns a copy so callers can iterate while coins are being disposed.
                return _ActiveCoins.ToList();
            }
        }
        #endregion

        #region Implementation of IAlphaable

        public float Alpha
        {
            get { return _Sprite.Alpha; }
            set { _Sprite.Alpha = value; }
        }

        #endregion
    }
}
