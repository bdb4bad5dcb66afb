/*
 * Shows the big-win scene and waits until the scene reports it is finished or the player presses
 * the start button to skip it, then moves on to GSShowWins. OnEnter ducks the free-spins music,
 * creates the scene, and hooks SkipBigWin to the button. IsComplete reads the skip flag and the
 * scene. OnExit undoes these steps and restores the music.
 */
using Game.Core.GameClasses.Scenes;
using Game.Core.GameClasses.States.Board;
using Game.Core.GameClasses.States.Freespins;
using Game.Core.GameClasses.States.Vault;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;

using Kraken.Core.Audio;
using Kraken.Core.Input;

namespace Game.Core.GameClasses.States
{
    public class GSBigWin : TemplateState<GSBigWin>
    {
        SBigWinScene _Scene;
		
		bool _SkipBigWin = false;
				
        protected override void OnEnter()
        {
			Game.StatePrinter.Text = StateName;
			Kraken.Core.Platform.Analytics.AnalyticsManager.SetGameState("BigWin");
			
			if(Game.GameController.CurrentRoundModel.InFreeSpins())
				AudioManager.SetSoundVolume("FreespinsMusic",0.01f);

            // Cleared on every entry because the state is reached through a shared Instance. A
            // skip left over from the previous big win would otherwise end this one at once.
            _SkipBigWin = false;

			//The game will always be in GSShowWins state after a BigWin
            SetNextGameState(TemplateState<GSShowWins>.Instance);

            _Scene = new SBigWinScene();
            
			Game.MainScene.StartButton.OnRelease += SkipBigWin;
			Game.MainScene.StartButton.InputEnabled = true;
			Game.MainScene.StartButton.State = Kraken.Core.Input.Button.ButtonState.NORMAL;
        }



		public void SkipBigWin(Kraken.Core.Input.Button butt)
		{
			// Ignores presses that arrive while this state is not the active one.
			if(!GameStateService.IsGameStateActive(this))
				return;
			
			_SkipBigWin = true;
			
            Game.MainScene.StartButton.InputEnabled = false;
			Game.MainScene.StartButton.State = Kraken.Core.Input.Button.ButtonState.DISABLED;
		}
        
        public override bool IsComplete()
        {
			return _SkipBigWin || (_Scene != null && _Scene.BigWinFinished);
        }

        protected override void OnExit()
        {			
			if(Game.GameController.CurrentRoundModel.InFreeSpins())
				AudioManager.SetSoundVolume("FreespinsMusic",1f);
			
			_Scene?.Dispose();
			
			// Without unhooking, each later entry would add the handler again, and one press would
			// then call it several times.
			Game.MainScene.StartButton.OnRelease -= SkipBigWin;

			if(Game.GameController.CurrentRoundModel.InFreeSpins())
			{
				//If we didn't do this the player could possibly 
				//enter an already started freespin game by clicking the button before the next
				//GSShowWins State kicked in...
				Game.MainScene.StartButton.State = Kraken.Core.Input.Button.ButtonState.DISABLED;
				Game.MainScene.StartButton.InputEnabled = false;
			}

            base.OnExit();
        }
    }
}
