/*
 * Draws a van that crosses the background once with a pulsing headlight, then disposes itself. The
 * Offset, Visible and Z overrides carry the headlight along with the body. The constructor creates
 * the headlight and its looping alpha animation before it sets these properties. Move chooses a
 * side, puts the van off screen there and animates it across with Dispose as the completion
 * callback. Dispose cancels the headlight animation before the base teardown.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.BackgroundController;
using Kraken.Core.Assets;
using Kraken.Core.Events;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using OpenTK;

namespace Game.Core.GameClasses.Objects.BackgroundController
{
    public class RobberVan : BackgroundVehicle
    {
        /// <summary>
        /// The constructor draws one of these layer names at random to set the van's Z.
        /// </summary>
        protected string[] _VehicleZOrders = new String[4] { "VehicleLayerA", "VehicleLayerB", "VehicleLayerC", "VehicleLayerD" };

        /// <summary>
        /// Looping animations started in the constructor. Only Dispose stops them.
        /// </summary>
        protected List<TAction> _LightActions = new List<TAction>();

        private Sprite _HeadLight;

        /// <summary>
        /// Direction of the last Move. It chooses which side of the body the headlight is placed
        /// on.
        /// </summary>
        private bool _Left;

        public override Vector2 Offset
        {
            get { return base.Offset; }
            set
            {
                base.Offset = value;
                if (_HeadLight != null)
                {
                    // The headlight sits 33 units to the side of the body's offset: to the right
                    // when Move sends the van left (_Left), otherwise to the left.
                    _HeadLight.Offset = value + (_Left ? new Vector2(33f, 0f) : new Vector2(-33f, 0f));
                }
            }
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                if (_HeadLight != null)
                {
                    _HeadLight.Visible = value;
                }
            }
        }

        public override int Z
        {
            get { return base.Z; }
            set
            {
                if (_HeadLight != null)
                {
                    _HeadLight.Z = value;
                }
                base.Z = value;
            }
        }

        public RobberVan()
            : base(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/ROBBER_VAN.png"))
        {
            string freeSpinToken = BackgroundController.IN_FREESPINS ? "_FS" : "";
            // Free-spins mode replaces the base-constructor texture with the _FS variant.
            // UpdateTextures makes the same swap later and leaves the headlight unchanged.
            Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/ROBBER_VAN{freeSpinToken}.png");

            VerticalAlign = VerticalAlignment.BOTTOM;
            HorizontalAlign = HorizontalAlignment.LEFT;

            _HeadLight = new Sprite(TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Background/Vehicles/WHITE_LIGHT.png"), registerSprite: true)
            {
                ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor,
                VerticalAlign = VerticalAlignment.BOTTOM,
                HorizontalAlign = HorizontalAlignment.LEFT,
                Alpha = 0f,
                Visible = true
            };
            AddSprite(_HeadLight);
            // The headlight fades in over 0.8 s and back out, looping until Dispose cancels it.
            _LightActions.Add(AnimationController.AddAlphaAction(_HeadLight, 0f, 1f, 0.8f, TAction.AnimType.LINEAR, null, TAction.EndBehaviour.REVERSE_LOOP));

            ParentAnchor = Game.BackgroundTopContainer.TopLeftAnchor;
            // Assigned after the headlight exists so the override positions it too. The van starts
            // one body width left of the anchor at height 158 until Move repositions it.
            Offset = new Vector2(-Width, 158f);
            Z = LayoutOrders.GetZValue(Game.Random.GetFromCollection(_VehicleZOrders));
            Visible = true;
        }

        /// <summary>
        /// Drives across the background: from the right edge to the left when left is true, otherwise
        /// from the left edge to the right, taking time seconds, then removes itself.
        /// </summary>
        public void Move(bool left, float time)
        {
            // Set before Offset is assigned so the headlight goes on the correct side for this
            // trip.
            _Left = left;
            Vector2 offLeft = new Vector2(-Width, Offset.Y);
            // With a 1280-wide window and a 100-wide van, Move(true, t) runs from x = 1280 to x =
            // -100 and Move(false, t) runs the reverse, at the current Y.
            Vector2 offRight = new Vector2(GraphicsManager.GetWindow(0).GetWidth(), Offset.Y);
            Offset = left ? offRight : offLeft;
            Visible = true;
            AnimationController.AddTranslatableOffsetAction(this, Offset, left ? offLeft : offRight, time, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, Dispose);
        }

        protected override void UpdateTextures(bool freespins)
        {
            string freeSpinToken = freespins ? "_FS" : "";
            Texture = TextureManager.GetTexture($"Graphics/GameWide/Reelscreen/Background/Vehicles/ROBBER_VAN{freeSpinToken}.png");
        }

        public override void Dispose()
        {
            foreach (TAction t in _LightActions)
            {
                // Stops the endless headlight loop before the base teardown. Null entries are
                // skipped.
                t?.Cancel();
            }
            base.Dispose();
        }
    }
}
