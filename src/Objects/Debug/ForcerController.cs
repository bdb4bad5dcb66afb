/*
 * Debug overlay that picks which kind of round outcome to force. It keeps an ordered list of
 * buttons, each wrapping a forcer, and the index _CurrentForcer marks the selected one, drawn in
 * _ChosenColour while the rest are black. The selection moves through the on-screen buttons or the
 * F6 and F7 keys, and F3 cycles the selected forcer's sub-mode. Leaving a forcer calls its
 * CancelForcer and entering one calls OnForcerEnter. Other code reads GetForcer, CheckGameValid
 * and IsForcerActive and sets NumSkippedGames, which Update shows beside the forcer name in a
 * bottom-right label. A transparent menu button toggles the button grid.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.Debug.Forcers;
using Kraken.Core.Assets;
using Kraken.Core.Events;
using Kraken.Core.Events.Defined;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;
using OpenTK.Input;
using Keyboard = Kraken.Core.Input.Keyboard;

namespace Game.Core.GameClasses.Objects.Debug
{
    public sealed class ForcerController : GameObject
    {
        /// <summary>
        /// The on-screen and key order follows the _Forcers list, not this enum order; each value
        /// appears in exactly one list entry.
        /// </summary>
        public enum ForceType
        {
            FORCE_OFF,
            FORCE_LOSE,
            FORCE_ANY_WIN,
            FORCE_PROGRESSIVE_FEATURE,
            FORCE_BIG_WIN,
            FORCE_PREVIOUS_GAME,
            FORCE_GAMBLE_WIN,
            FORCE_ROBBER_FEATURE,
            FORCE_FREESPINS,
            ROBBER_AND_FREESPINS,
            ROBBER_AND_PROGRESSIVE,
            ROBBER_IN_FREESPINS
        }

        public const int UPDATE_RATE = 150;
        public const int MAX_ATTEMPTS = 1000000;

        private const float FORCER_WIDTH = 380f;
        private const float FORCER_HEIGHT = 150f;
        /// <summary>
        /// Used both as the menu button's width and height and as the x and y where the button grid
        /// starts.
        /// </summary>
        private const float MENU_SIZE = 100f;
        /// <summary>
        /// In the layout loop this is the 30 px vertical gap between rows, while BUTTON_Y_OFFSET is
        /// the 50 px horizontal gap between columns.
        /// </summary>
        private const float BUTTON_X_OFFSET = 30f;
        private const float BUTTON_Y_OFFSET = 50f;

        /// <summary>
        /// Index into _Forcers; 0 is the FORCE_OFF entry, which IsForcerActive treats as off.
        /// </summary>
        private int _CurrentForcer = 0;

        private Button _MenuButton;
        private readonly Colour _ChosenColour = new Colour(0.15f, 0.15f, 0.15f, 1f);
        private readonly TextPrinter _ForcerText;
        /// <summary>
        /// Set by other code, cleared by NextForcer and PrevForcer, and appended to the label by
        /// Update.
        /// </summary>
        internal int NumSkippedGames { get; set; }
        /// <summary>
        /// Starts false, so the grid is hidden and ignores input until the menu button is pressed.
        /// </summary>
        private bool _ForcerVisible;
        /// <summary>
        /// Entry 0 must stay FORCE_OFF because IsForcerActive tests for index 0; every button uses
        /// a 380 by 150 white-pixel sprite.
        /// </summary>
        private readonly List<ForcerButton> _Forcers = new List<ForcerButton>
        {
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_OFF)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_LOSE)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_ANY_WIN)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_BIG_WIN)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_PREVIOUS_GAME)),
                     new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new BaseForcer(ForceType.FORCE_GAMBLE_WIN)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new SpecificRobberForcer(ForceType.FORCE_ROBBER_FEATURE)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new SpecificProgressiveForcer(ForceType.FORCE_PROGRESSIVE_FEATURE)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
			{
				Width = FORCER_WIDTH,
				Height = FORCER_HEIGHT
			}, new SpecificFreespinsForcer(ForceType.FORCE_FREESPINS)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
            {
                Width = FORCER_WIDTH,
                Height = FORCER_HEIGHT
            }, new BaseForcer(ForceType.ROBBER_AND_FREESPINS)),
            new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
            {
                Width = FORCER_WIDTH,
                Height = FORCER_HEIGHT
            }, new BaseForcer(ForceType.ROBBER_AND_PROGRESSIVE)),
                new ForcerButton(new Sprite(TextureManager.GetWhitePixel())
            {
                Width = FORCER_WIDTH,
                Height = FORCER_HEIGHT
            }, new FeatureInFreespinsForcer(ForceType.ROBBER_IN_FREESPINS))        
		};

        public ForcerController() : base(true, false)
        {
            // Unhooked in Dispose so key presses no longer reach a disposed controller.
            EventsService.HookEvent(Input.KeyReleased, OnKeyReleased);

            _CurrentForcer = 0;

            WindowInstance window = GraphicsManager.GetWindow();
            float canvasYOffset = window.GetCanvasOffset().Y;
            // Bottom-right corner of the canvas; with right and bottom alignment the label grows
            // leftward and upward from it.
            Vector2 bottomRightPos = new Vector2(window.GetCanvasOffset().X + window.GetWidth(), window.GetCanvasOffset().Y + window.GetHeight());

            _ForcerText = new TextPrinter(LayoutOrders.GetZValue("ForcerFadeBg"), TextureManager.GetDebugFontAddress())
            {
                Position = bottomRightPos,
                HorizontalAlign = Sprite.HorizontalAlignment.Right,
                VerticalAlign = Sprite.VerticalAlignment.Bottom,
                Visible = true
            };

            AddSprite(_ForcerText);

            // Built with int.MaxValue, while shown forcer buttons get Z of int.MaxValue - 1.
            _MenuButton = new Button(int.MaxValue, new Sprite(TextureManager.GetTransparentPixel())
            {
                Width = MENU_SIZE,
                Height = MENU_SIZE,
                Y = canvasYOffset
            });

            // Each press flips visibility: shown buttons get Z of int.MaxValue - 1 and take input,
            // and hidden ones drop to Z of -1 with input off.
            _MenuButton.OnRelease += delegate
            {
                _ForcerVisible = !_ForcerVisible;

                foreach (ForcerButton btn in _Forcers)
                {
                    btn.Z = _ForcerVisible ? int.MaxValue - 1 : -1;
                    btn.InputEnabled = _ForcerVisible;
                }
            };

            _MenuButton.Y = canvasYOffset;

            float xPos = MENU_SIZE;
            float yPos = MENU_SIZE;

            // Buttons fill columns downward, 180 px apart (150 + 30), so y runs 100, 280, 460,
            // 640, 820. After the fifth, yPos reaches 1000, which is above 930, so x moves by 430
            // (380 + 50). Buttons 0 to 4 land at x 100, 5 to 9 at x 530, and 10 and 11 at x 960.
            for (int i = 0; i < _Forcers.Count; i++)
            {
                _Forcers[i].Position = new Vector2(xPos, yPos);
                yPos += _Forcers[i].GetSprite().Height + BUTTON_X_OFFSET;
                if (yPos > 930f)
                {
                    xPos += _Forcers[i].GetSprite().Width + BUTTON_Y_OFFSET;
                    yPos = MENU_SIZE;
                }

                _Forcers[i].Visible = true;
                _Forcers[i].Colour = Colour.Black;
                // Input stays off until the menu button shows the grid.
                _Forcers[i].InputEnabled = false;
                _Forcers[i].OnRelease += OnForcerBtn;
            }

            _Forcers[_CurrentForcer].Colour = _ChosenColour;
        }

        /// <summary>
        /// Pressing the selected button cycles its sub-mode. Pressing another button cancels and
        /// relabels the old one, then enters the new one. Unlike NextForcer and PrevForcer, this
        /// path leaves NumSkippedGames unchanged.
        /// </summary>
        private void OnForcerBtn(Button btn)
        {
            int index = _Forcers.IndexOf((ForcerButton)btn);

            if (_CurrentForcer == index)
            {
                _Forcers[_CurrentForcer].Forcer.ChangeSubForcer();
                _Forcers[_CurrentForcer].UpdateText();
            }
            else
            {
                _Forcers[_CurrentForcer].Forcer.CancelForcer();
                _Forcers[_CurrentForcer].UpdateText();
                _Forcers[_CurrentForcer].Colour = Colour.Black;

                _CurrentForcer = index;
                _Forcers[_CurrentForcer].Forcer.OnForcerEnter();
                _Forcers[_CurrentForcer].Colour = _ChosenColour;
            }
        }

        public void OnKeyReleased(object obj)
        {
            // obj is cast to a Keyboard.Key, and keys without a case are ignored.
            switch ((Keyboard.Key)obj)
            {
                case Keyboard.Key.F6:
                    PrevForcer();
                    break;

                case Keyboard.Key.F7:
                    NextForcer();
                    break;

                case Keyboard.Key.F2:
                    // Outside a game, F2 starts one, books a bank win of (Currency)1000L and ends
                    // it.
                    if (!PalGateway.ActivePal.IsInGame()) // Incase the logic is well off
                    {
                        PalGateway.ActivePal.StartGame();
                        PalGateway.ActivePal.NormalBankWin((Currency)1000L, true);
                        PalGateway.ActivePal.EndGame();
                    }
                    break;

				case Keyboard.Key.F3:
					// The bottom-right label picks up the new sub-mode name on the next Update.
					_Forcers[_CurrentForcer].Forcer.ChangeSubForcer();
				
					break;
			}
		}

        public BaseForcer GetForcer()
        {
            return _Forcers[_CurrentForcer].Forcer;
        }

        public void NextForcer()
        {
            _Forcers[_CurrentForcer].Forcer.CancelForcer();
            _Forcers[_CurrentForcer].Colour = Colour.Black;
            // Wraps past the last entry to 0, so from ROBBER_IN_FREESPINS at index 11 the next is
            // FORCE_OFF.
            _CurrentForcer++;

            if (_CurrentForcer >= _Forcers.Count)
            {
                _CurrentForcer = 0;
            }

            _Forcers[_CurrentForcer].Forcer.OnForcerEnter();
            _Forcers[_CurrentForcer].Colour = _ChosenColour;
            NumSkippedGames = 0;
        }

        public void PrevForcer()
        {
            _Forcers[_CurrentForcer].Forcer.CancelForcer();
            _Forcers[_CurrentForcer].Colour = Colour.Black;
            _CurrentForcer--;

            // Wraps below 0 to the last entry, index 11.
            if (_CurrentForcer < 0)
            {
                _CurrentForcer = _Forcers.Count - 1;
            }

            _Forcers[_CurrentForcer].Forcer.OnForcerEnter();
            _Forcers[_CurrentForcer].Colour = _ChosenColour;
            NumSkippedGames = 0;
        }

        public bool CheckGameValid()
        {
            return _Forcers[_CurrentForcer].Forcer.IsGameValid();
        }

        public bool IsForcerActive()
        {
            // Any selection other than index 0 counts as active, including a forcer whose
            // IsGameValid always returns true.
            return _CurrentForcer != 0;
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            // For example, FORCE_LOSE with three skipped games shows "FORCE LOSE (skipped 3
            // games)".
            string forcerName = _Forcers[_CurrentForcer].Forcer.GetForcerName();
            if (NumSkippedGames > 0)
            {
                forcerName += " (skipped " + NumSkippedGames + " games)";
            }
            _ForcerText.Text = forcerName;
        }

        /// <summary>
        /// Calls to Update, GetForcer or CheckGameValid after this would index into the emptied
        /// list.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            EventsService.UnHookEvent(Input.KeyReleased, OnKeyReleased);

            foreach (ForcerButton fb in _Forcers)
            {
                fb.Dispose();
            }

            _Forcers.Clear();

            _MenuButton?.Dispose();
            _MenuButton = null;
        }
    }
}
