/*
 * A scene that plays a big-win celebration. The constructor slides the robber and police sprites
 * two window widths across, sets up a coin particle system and plays the tune. After 0.4 s, a
 * timer runs RobberReachedMiddle, which scales in the winnings box, bag, shadow and text. When the
 * box is full size, the currency field counts up the spin's line win, and its completion callback
 * ShowFinalValue stops the pulsing loops and schedules EndBigWin, which slides the container away
 * and then sets BigWinFinished. Each timer and action is kept in a field or in _AnimationActions
 * so Dispose can cancel it.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.CurrencyField;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Graphics.Sprites.Effects;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using OpenTK;

namespace Game.Core.GameClasses.Scenes
{	
	public class SBigWinScene : Scene
	{
		/// <summary>
		/// Set only in the completion callback of the container slide in EndBigWin, so it stays
		/// false if the scene is disposed before the sequence ends.
		/// </summary>
		public bool BigWinFinished{ get; set; }

		private readonly Container _BigWinContainer;
		private readonly Sprite _BigWinningsBank;
		private readonly CurrencyField _BigWinCurrencyField;
		private readonly Sprite _BigWinText;
		/// <summary>
		/// The repeating text pulse; it is null until the text's intro scale completes, which is
		/// why ShowFinalValue checks it before cancelling.
		/// </summary>
		private TAction _BigWinTextScaleAction;
		private readonly Sprite _BigWinBag;
		private readonly Sprite _BigWinBagMask;
		private readonly Sprite _BigWinShadow;
		/// <summary>
		/// The repeating bag squash; it is null until the bag's intro scale completes.
		/// </summary>
		private TAction _BigWinBagScaleAction;

		private CpuParticleSystem _CoinParticles;

		private TimedCallback _RobberMovingToMiddle;
		private TimedCallback _StopCoinsEmittingCallback;
		private TimedCallback _EndBigWinCallback;

		/// <summary>
		/// Holds every action the scene starts so Dispose can cancel any still running; entries are
		/// never removed.
		/// </summary>
		private List<TAction> _AnimationActions;

		public SBigWinScene() : base ("BigWinScene")
		{
			Visible = true;
			_AnimationActions = new List<TAction> ();

			_BigWinContainer = Container.GetContainerByName ("BigWinSceneContainer");
			var robber = (AnimSprite)GetSpriteFromScene("BigWinRobber");
			var police = (AnimSprite) GetSpriteFromScene("BigWinCopper");
			_BigWinningsBank = GetSpriteFromScene ("BigWinningsBox");
			_BigWinCurrencyField = new CurrencyField (GetTextPrinterFromScene ("BigWinningsText"), TimeSpan.FromSeconds (4.3));
			_BigWinText = GetSpriteFromScene ("BigWinText");
			_BigWinBag = GetSpriteFromScene ("BigWinBag");
			_BigWinBagMask = GetSpriteFromScene ("BigWinBagMask");
			_BigWinShadow = GetSpriteFromScene ("BigWinShadow");

			// Coins burst from 60 units left of the text's X position, at a fixed Y of -76.
			var coinBurstPosition = new Vector2(_BigWinText.Position.X - 60f, -76f);

			//Create a particle system
			_CoinParticles = new CpuParticleSystem(50, 8, LayoutOrders.GetZValue("VaultCoins"))
			{
				AnimMode = CpuParticleSystem.AnimationMode.Looping,
				AnimationSpeed = 0.001f, //animates xframes per second
				ParticleAge = .5f, //Lifetime of each particle
				HorizontalAlign = Sprite.HorizontalAlignment.Center,
				VerticalAlign = Sprite.VerticalAlignment.Center,
				VelocityRange = new Vector4(-1, 700, 1, 700),
				Alpha = 1.0f, //Starting alpha
				ColourMode = CpuParticleSystem.ColourChangeMode.None,
				LinearDrag = new Vector2(0, 600),
				Scale = 1f
			};
			_CoinParticles.Visible = true;
			_CoinParticles.Position = coinBurstPosition;
			_CoinParticles.SpawnRange = new Vector4(-140, -2, 1, 20);
			_CoinParticles.Z = LayoutOrders.GetZValue("BigWinCoins");

			//Set the particle systems texture page
			_CoinParticles.SetTexturePage(TextureManager.GetTexture("Graphics/GameWide/Animations/Coin/CoinBurst.png"), 75, 76, 1, 10, 10);
			// The system is created without setting Emitting here; RobberReachedMiddle turns
			// emission on.
			AddObjectToScene(_CoinParticles);
			//Robber and Copper Animation
			float robberMoveSpeed = 3;

			var gS = GraphicsManager.GetWindow (0);

			// An offset of twice the window width, applied to both sprites over the value 3 in
			// robberMoveSpeed.
			var movingOn = new Vector2 (gS.GetWidth () * 2, 0);
			_AnimationActions.Add(AnimationController.AddTranslatableOffsetAction(police,police.Offset,police.Offset+movingOn,robberMoveSpeed,TAction.AnimType.Linear,TAction.AnimType.Linear));
			_AnimationActions.Add(AnimationController.AddTranslatableOffsetAction(robber,robber.Offset,robber.Offset+movingOn,robberMoveSpeed,TAction.AnimType.Linear,TAction.AnimType.Linear));

			// Kept in a field so Dispose can cancel it if the scene ends before 0.4 s.
			_RobberMovingToMiddle = new TimedCallback(TimeSpan.FromSeconds(0.4), RobberReachedMiddle);

			AudioManager.PlayAudio ("BigWinTune");
		}

		protected void RobberReachedMiddle()
		{
			_CoinParticles.Emitting = true;
			_BigWinningsBank.Scale = 0;
			_BigWinningsBank.Visible = true;
			// The box grows from zero to full size over 0.3 s, and only then does the count-up
			// start, so the value never counts while the box is hidden.
			_AnimationActions.Add (AnimationController.AddScalingAction (_BigWinningsBank, Vector2.Zero, Vector2.One, 0.3f, TAction.AnimType.Linear, TAction.AnimType.Linear, () => {
				// ShowFinalValue is passed as the count-up's completion callback and drives the
				// rest of the sequence.
				_BigWinCurrencyField.ChangeValueBy ((long)Game.GameController.CurrentRoundModel.CurrentSpin.LineWinTotal, false, ShowFinalValue);
				//Start a timer to hide the coins
				_StopCoinsEmittingCallback = new TimedCallback (_BigWinCurrencyField.AnimationTime - TimeSpan.FromSeconds (0.7), () => {
					_CoinParticles.Emitting = false;
				});
			}));

			_BigWinBag.Scale = 0;
			// The origin is the left edge at mid-height, so the bag and its mask grow out from
			// their left side.
			_BigWinBag.ScaleOriginPercent = new Vector2 (0,0.5f);
			_BigWinBag.Visible = true;

			_BigWinBagMask.Scale = 0;
			_BigWinBagMask.ScaleOriginPercent = new Vector2 (0,0.5f);
			_BigWinBagMask.Visible = true;

			_BigWinShadow.Scale = 0;
			_BigWinShadow.Visible = true;

			float bagScaleTime = 0.3f;
			float bagScaleSpeed = 0.12f;

			// Wraps the three sprites as IScalable so that one action scales them together.
			var bags = new List<IScalable>(new List<Sprite>{_BigWinBag,_BigWinBagMask,_BigWinShadow});

			_AnimationActions.Add (AnimationController.AddScalingAction(bags,Vector2.Zero,Vector2.One,bagScaleTime, TAction.AnimType.Linear, TAction.AnimType.Linear, () => {
				// After the intro, this loops between full size and 90% height over 0.12 s,
				// squashing the bag vertically.
				_BigWinBagScaleAction = AnimationController.AddScalingAction(bags,Vector2.One,new Vector2(1,0.9f),bagScaleSpeed, TAction.AnimType.Linear, TAction.AnimType.Linear,null,TAction.EndBehaviour.RepeatCycle);
				_AnimationActions.Add (_BigWinBagScaleAction);
			}));
			//Big Win Text Animation
			_BigWinText.Scale = 0;
			_BigWinText.Visible = true;

			float bigWinScaleTime = .3f;
			float bigWinClampScaleLength = .4f;
			_AnimationActions.Add(AnimationController.AddScalingAction(_BigWinText,Vector2.Zero,Vector2.One,bigWinScaleTime, TAction.AnimType.Linear, TAction.AnimType.Linear, () => {
				 // Pulses the text between full size and 0.6 with inverse-exponential easing until
				 // ShowFinalValue cancels it.
				 _BigWinTextScaleAction = AnimationController.AddScalingAction(_BigWinText, Vector2.One, new Vector2(.6f,.6f), bigWinClampScaleLength, TAction.AnimType.InverseExponential, TAction.AnimType.InverseExponential, null, TAction.EndBehaviour.RepeatCycle);
				 _AnimationActions.Add (_BigWinTextScaleAction);
			}));
		}

		protected void ShowFinalValue()
		{	
			//Stop any scaling animations on the big win text
			if(_BigWinTextScaleAction != null)
				_BigWinTextScaleAction.Cancel();

			//Stop any scaling animations on the big win bag
			if(_BigWinBagScaleAction != null)
				_BigWinBagScaleAction.Cancel();

			// Starts from the text's current scale, wherever the pulse was cancelled, so the grow
			// to 1.1 over 2 s doesn't snap.
			_AnimationActions.Add(AnimationController.AddScalingAction (_BigWinText, new Vector2 (_BigWinText.ScaleX, _BigWinText.ScaleY), new Vector2 (1.1f, 1.1f), 2, TAction.AnimType.Linear, TAction.AnimType.Linear));


			// EndBigWin fires 1.2 s after the count-up ends, while the 2 s grow is still running.
			_EndBigWinCallback = new TimedCallback (TimeSpan.FromSeconds (1.2), EndBigWin);
		}

		protected void EndBigWin()
		{
			// Coins fly to the cashbox from the bag's position only outside a gamble and free
			// spins, using PreGambleWin as the amount.
			if (!Game.GameController.GambleActive && !Game.GameController.CurrentRoundModel.InFreeSpins ()) {
				Cashbox.CreateCoins ((long)Game.GameController.CurrentRoundModel.PreGambleWin,_BigWinBag.Position,Vector2.Zero,new Vector4 (-80, -250, 80, -90),true);
			}

			// Shrinks the text from its current scale to zero over 0.2 s, then pins the scale at
			// zero.
			_AnimationActions.Add(AnimationController.AddScalingAction(_BigWinText,new Vector2(_BigWinText.ScaleX, _BigWinText.ScaleY),Vector2.Zero,.2f, TAction.AnimType.Linear, TAction.AnimType.Linear, () => {
				_BigWinText.Scale = 0;
			}));

			_BigWinShadow.Visible = false;
			// Shifts the container's Y offset by twice the window height over 0.3 s; its
			// completion hides the text and marks the big win finished.
			var bgSize = new Vector2(0, GraphicsManager.GetWindow(0).GetHeight()*2);
			_AnimationActions.Add (AnimationController.AddTranslatableOffsetAction (_BigWinContainer, _BigWinContainer.Offset, _BigWinContainer.Offset + bgSize, 0.3f, TAction.AnimType.Linear, TAction.AnimType.Linear, (() => {
				_BigWinText.Visible = false;
				BigWinFinished = true;
			})));
		}

		/// <summary>
		/// Left empty because the scene is driven entirely by timers and AnimationController
		/// actions.
		/// </summary>
		public override void Update (TimeSpan timeSinceLastUpdate)
		{

		}

		public override void Dispose ()
		{
			base.Dispose ();

			_BigWinCurrencyField.Dispose ();

			//Cancel timers
			if (_RobberMovingToMiddle != null && !_RobberMovingToMiddle.IsComplete())
				_RobberMovingToMiddle.CancelTimer ();

			// The coin-stop and end timers stay null if the sequence never reached them, so each
			// timer is checked and is cancelled only if it is still pending.
			if (_StopCoinsEmittingCallback != null && !_StopCoinsEmittingCallback.IsComplete())
				_StopCoinsEmittingCallback.CancelTimer ();

			if (_EndBigWinCallback != null && !_EndBigWinCallback.IsComplete ())
				_EndBigWinCallback.CancelTimer ();

			//Cancel Animations
			foreach (var action in _AnimationActions) {
				// Entries can be null if an Add call returned no action.
				if(action != null)
					action.Cancel ();
			}

			//Stop audio
			if (AudioManager.IsAudioPlaying ("BigWinTune")) {
				// The tune is stopped only if it is still playing.
				AudioManager.StopAudio ("BigWinTune");
			}
		}
	}
}
