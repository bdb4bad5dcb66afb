/*
 * Wild reel symbol that, while highlighted, hides its normal sprite and shows a bulldog sprite
 * whose texture alternates between calm and barking every 0.2 seconds, plus a text sprite that
 * fades and shrinks. HighlightStart builds the dog and text sprites and starts the text actions.
 * Update drives the texture swap; the symbol registers for it in its constructor and leaves in
 * Dispose. HighlightStop cancels the actions, hides the highlight sprites and shows the normal
 * sprite again.
 */
using System;
using System.Collections.Generic;
using Kraken.Core.Assets;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.Layout;
using OpenTK;
using Game.Core.GameClasses.Objects;

namespace Game.Core.GameClasses.Objects.Reels.Symbols
{
	internal class WildSymbol : DefaultSymbol
	{
		public override void HighlightStart ()
		{

			// Each highlight restarts on the calm texture with a full 0.2 s.
			_CurrentBarkTime = _ShowNiceDogTime; 
			_CurrentDogState = DogState.NICE_DOG;

			CreateWildData();

			_Highlighted = true;
			// A fresh list is made, so HighlightStop cancels only the actions of the latest
			// highlight.
			_HighlightActions = new List<TAction>();

            //hide the old sprite
            _CurrentSprite.Visible = false;

			//Create the new highlights
			Highlight ();
		}

		public void CreateWildData()
		{
			// A repeated highlight replaces the sprites of the one before.
			_DogSprite?.Dispose();
			_WildText?.Dispose();
			_NiceDog = TextureManager.GetTexture(SYM_PATH + "SYM_WILD/SYM_WILD_BULLDOG.png");
			_BarkDog = TextureManager.GetTexture(SYM_PATH + "SYM_WILD/SYM_WILD_BULLDOG_BARK.png");

			// The dog sits half the current sprite's width to the left of its position, at the
			// same height, and the text is offset from that point by (43, 126).
			Vector2 dogPos = new Vector2(_CurrentSprite.Position.X - _CurrentSprite.Size.X / 2, _CurrentSprite.Position.Y);
			_DogSprite = new Sprite(_NiceDog);
			_DogSprite.Position = dogPos;
			_DogSprite.ScaleOriginPercent = new Vector2(0.5f,0.5f);
			_DogSprite.Visible = true;
			_DogSprite.Z = LayoutOrders.GetZValue("GameDetails");

			_WildText = new Sprite(TextureManager.GetTexture(SYM_PATH + "SYM_WILD/SYM_WILD_TEXT.png"));
			_WildText.Position = dogPos + new Vector2(43, 126);
			_WildText.Visible = true;
			_WildText.Alpha = 1f;
			_WildText.ScaleOriginPercent = new Vector2(0.5f,0.5f);
			_WildText.Z = LayoutOrders.GetZValue("GameDetailsText");
		}

		private enum DogState
        {
			NICE_DOG,
			BARK_DOG,
        }

		private Texture _NiceDog;
		private Texture _BarkDog;
		private Sprite _DogSprite;
		private Sprite _WildText;
		private List<TAction> _HighlightActions;
		private DogState _CurrentDogState;

		private TimeSpan _CurrentBarkTime;
		private readonly TimeSpan _ShowNiceDogTime = TimeSpan.FromSeconds(0.2f);
		private readonly TimeSpan _ShowBarkDogTime = TimeSpan.FromSeconds(0.2f);

		public override void Update(TimeSpan timeSinceUpdate)
		{
			base.Update(timeSinceUpdate);

			//Don't go further if not highlighted
			if (!this._Highlighted)
			{
				return;
			}

			// The timer counts down. At zero or below, the state flips and the timer restarts at
			// the full duration, dropping any overshoot: a 0.25 s frame gives −0.05 s, switches to
			// bark and starts a fresh 0.2 s.
			_CurrentBarkTime -= timeSinceUpdate;

			switch (_CurrentDogState)
			{
				case DogState.NICE_DOG:
				{
					//Don't switch mode until the time has ran out
					if (_CurrentBarkTime > TimeSpan.Zero)
					{
						return;
					}

					_CurrentBarkTime = _ShowBarkDogTime;
					_DogSprite.Texture = _BarkDog;
					_CurrentDogState = DogState.BARK_DOG;

					break;
				}
				case DogState.BARK_DOG:
				{
					//Don't switch mode until the time has ran out
					if (_CurrentBarkTime > TimeSpan.Zero)
					{
						return;
					}
					
					_CurrentBarkTime = _ShowNiceDogTime;	
					_DogSprite.Texture = _NiceDog;	
					_CurrentDogState = DogState.NICE_DOG;

					break;
				}
			}
		}

		/// <summary>
		/// Both actions run over 0.5 s on the text, alpha from 1 to 0 and scale from 1 to 0.8, and
		/// are kept in _HighlightActions so HighlightStop can cancel them.
		/// </summary>
		private void Highlight()
		{
			//Make Texts fade
			_HighlightActions.Add(AnimationController.AddAlphaAction(_WildText, 1f, 0f, 0.5f, TAction.AnimType.StartToFinish, null, TAction.EndBehaviour.Destroy));

			//scale text down
			_HighlightActions.Add(AnimationController.AddScalingAction(_WildText, Vector2.One, new Vector2(0.8f,0.8f), 0.5f, TAction.AnimType.StartToFinish, TAction.AnimType.StartToFinish, null, TAction.EndBehaviour.Destroy));
		}

		public override void HighlightStop()
		{
			//Make sure we cancel all highlights 
			_Highlighted = false;
			// The list only exists once HighlightStart has run.
			foreach (var action in _HighlightActions ?? new List<TAction>())
			{
				if (action != null)
				{
					action.Cancel();
				}
			}

			//Remove Graphics
			if (_DogSprite != null && !_DogSprite.IsDisposed())
            {
				_DogSprite.Visible = false;
            }

			if (_WildText != null && !_WildText.IsDisposed())
			{
				_WildText.Visible = false;
			}

			if (_CurrentSprite != null && !_CurrentSprite.IsDisposed())
			{
				_CurrentSprite.Visible = true;
			}
		}

		/// <summary>
		/// The dog and label sprites are not copied; a copy of a highlighted symbol starts its own
		/// highlight to get them.
		/// </summary>
		public override Symbol Copy(Reel parentReel = null)
		{
			// Copies the sprite, stats symbol, parent reel, colour and flags; the copy's own
			// constructor registers it for updates.
			var symbol = new WildSymbol((Sprite) this._CurrentSprite.Copy(), this._StatsSymbol, parentReel)
			{
                _GraphicColour = this._GraphicColour,
                _Highlighted = this._Highlighted,
				_Dimmed = this._Dimmed
			};
			symbol.SetHorizontalAlignment(this._CurrentSprite.HorizontalAlign);
			if (_Highlighted) symbol.HighlightStart();
			return symbol;
		}

		public override void Dispose()
		{
			base.Dispose();
			_DogSprite?.Dispose();
			_DogSprite = null;

			_WildText?.Dispose();
			_WildText = null;
		 
			// Unregistering stops Update calls on a disposed symbol.
			UpdateService.UnRegisterUpdateableObject(this);
		}

		public WildSymbol(Sprite sprite, char statsChar, Reel parentReel = null) : base(sprite, statsChar, parentReel)
		{
			// Registering here lets UpdateService call Update; Dispose undoes it.
			UpdateService.RegisterUpdateableObject(this);
		}
	}
}
