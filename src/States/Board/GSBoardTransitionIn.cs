/*
 * Sets up the board feature and fades it in. On entry it marks the analytics state and loads the
 * "Board" asset pack. It then builds a new board scene and the four copper and robber spin/run
 * states on Game, and starts a 0.5 second Fader that shows the board scene and hands on to
 * GSBoardSpawnRobber. On exit it stops the free-spins music during free spins and hides the main
 * scene's feature assets. GSBoardTransitionOut disposes these same objects and unloads the pack by
 * the same name.
 */
using Game.Core.GameClasses.States.Board.Copper;
using Game.Core.GameClasses.States.Board.Robber;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.GameLogic.States.BuiltIn;
using Kraken.Core.Layout;
using Kraken.Core.Platform.Analytics;
using System;
using System.Collections.Generic;
using Kraken.Core.Audio;
using Game.Core.GameClasses.Objects.Reels;
using Kraken.Core.Social;
using Game.Core.GameClasses.Objects.Achievements;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardTransitionIn : TemplateState<GSBoardTransitionIn>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;
            
            AnalyticsManager.SetGameState("BoardFeature");

            // The pack is unloaded by its name "Board" in GSBoardTransitionOut.
            AssetPack.LoadAssetPack("Content/Graphics/Board.pack", "Board");

            Game.BoardScene = new global::Game.Core.GameClasses.Scenes.SBoardScene();
            
            // New instances are made on each entry. Later board states reach them through these
            // Game fields, for example GSBoardWaitInput and GSBoardSpinRobber.
            Game.GSBoardSpinCopper = new Copper.GSBoardSpinCopper();
            Game.GSBoardRunCopper = new Copper.GSBoardRunCopper();

            Game.GSBoardSpinRobber = new Robber.GSBoardSpinRobber();
            Game.GSBoardRunRobber = new Robber.GSBoardRunRobber();

            List<Scene> scenesToFadeIn = new List<Scene>() { Game.BoardScene };
            GameStateService.StartState(new Fader(this, GSBoardSpawnRobber.Instance,
                TimeSpan.FromSeconds(0.5f), null, scenesToFadeIn, 0.0f, 0));
        }
        
        protected override void OnExit()
        {
            if (Game.GameController.CurrentRoundModel.InFreeSpins() == true)
            {
                Kraken.Core.Audio.AudioManager.StopAudio("FreespinsMusic");
            }
            Game.MainScene.VisibleMainSceneAssetsForFeatures(false);

            base.OnExit();
        }
    }
}
