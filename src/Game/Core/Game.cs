/*
 * Provides the shared startup sequence and process-wide state for the game through overrides of
 * Init, LoadContent and PostLoadContent, while a concrete subclass supplies its windows and its
 * stats XML through two abstract hooks. LoadContent loads graphic asset packs, registers sounds
 * under lookup keys, sets up layout ordering and feeds the subclass's stats XML into GameModel.
 * PostLoadContent then keeps a persistent analytics id, builds the physics world, controllers,
 * gamble state and main scene, shifts window 0 and two named containers by RootScreenOffset,
 * restores the running win total and starts the initial game state. Static fields hold these
 * objects so other classes can reach them without a Game reference, and a lock shares the latest
 * gravity-sensor reading between its event handler and its readers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cops.Core.GameClasses.Controller;
using FarseerPhysics;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Scenes;
using Game.Core.GameClasses.States;
using Game.Core.GameClasses.States.Board.Copper;
using Game.Core.GameClasses.States.Board.Robber;
using Game.Core.GameClasses.States.Gamble;
using Game.Core.GameClasses.Stats.Controllers;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Events.Defined;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Physics;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.GameModel;
using OpenTK;

namespace Game.Core
{
    /// <summary>
    /// Base class for all games to inherit from.
    /// </summary>
    public abstract class Game : GameCore
    {
        /// <summary>
        /// Guid of base class
        /// </summary>
        private static readonly Guid _Guid = new Guid("8047030A-AE3F-4FC7-8A42-E5512CE3A809");

        /// <summary>
        /// The display to simulation unit ratio
        /// </summary>
        private const float DISPLAY_UNIT_RATIO = 324f;

        /// <summary>
        /// The desired level of gravity in a mobile environment (m/sec^2)
        /// </summary>
        private const float MOBILE_GRAVITY = 0;
        /// <summary>
        /// The desired level of gravity (m/sec^2)
        /// </summary>
        public const float GRAVITY = 0f;

        /// <summary>
        /// Random System
        /// </summary>
        public static System.Random Random;

        /// <summary>
        /// PhysicsWorld
        /// </summary>
        public static PhysicsSystem PhysicsWorld;

        /// <summary>
        /// IState printer
        /// </summary>
        public static TextPrinter StatePrinter;

        /// <summary>
        /// Shared state and scene objects reachable from anywhere through Game. In this class
        /// PostLoadContent assigns GSGamble, MainScene, Tracker and the controllers, and
        /// EndOptionsScene clears OptionsScene; the remaining fields stay at their defaults unless
        /// assigned elsewhere.
        /// </summary>
        public static GSGamble GSGamble;
        public static GSBoardSpinCopper GSBoardSpinCopper;
        public static GSBoardSpinRobber GSBoardSpinRobber;
        public static GSBoardRunCopper GSBoardRunCopper;
        public static GSBoardRunRobber GSBoardRunRobber;
        public static SOptionsScene OptionsScene = null;
        public static SHelpScene HelpScene;
        public static SStoreScene StoreScene;
        public static SVaultScene VaultScene;
        public static SBoardScene BoardScene;
        public static SMainScene MainScene;
        public static StatsTracker Tracker;
        public static GameController GameController;
        /// <summary>
        /// Stays null unless Constants.DEBUG is true when PostLoadContent runs, so any use of it
        /// must allow for null.
        /// </summary>
        public static ForcerController ForcerController;
        public static AchievementPopupController AchievementPopupController;

        /// <summary>
        /// Checks for the screen size of the device
        /// </summary>
        public static bool LargeScreen = false;

        /// <summary>
        /// Looked up by name in PostLoadContent; it is the same container that is later shifted by
        /// RootScreenOffset.
        /// </summary>
        public static Container BackgroundTopContainer;

        /// <summary>
        /// Guards _CurrentGyroInput so that the sensor event handler and
        /// GetCurrentScreenOrientation never see a vector with only some of its components written.
        /// </summary>
        private static readonly object _InputLock = new object();
        /// <summary>
        /// Latest gravity-sensor reading; stays zero until the first GravitySensorChange event
        /// arrives.
        /// </summary>
        private static Vector3 _CurrentGyroInput = new Vector3(0.0f, 0.0f, 0.0f);

        /// <summary>
        /// Restored from the stored "CurrentTotal" value in PostLoadContent, or 0 if nothing is
        /// stored; only code in the same assembly can set it.
        /// </summary>
        public static long CurrentTotalWon
        {
            get;
            internal set;
        }

        /// <summary>
        /// Three nullable slots, all null at start.
        /// </summary>
        public static int?[] PreviouslyWonPots = new int?[3];

        /// <summary>
        /// Starts empty; a symbol with no entry and a symbol mapped to null are distinct cases for
        /// anyone reading it.
        /// </summary>
        public static Dictionary<char, Nullable<int>> PreviouslyWonSymbols = new Dictionary<char, int?>();

        public static char[] AchievementTrackedSymbolWins = new char[] { 'C', 'I', 'T', 'J', 'Q', 'K', 'A' };

        /// <summary>
        /// Defaults to true; turning it off makes GetCurrentScreenOrientation return zero, but
        /// sensor readings are still recorded and reappear when it is turned back on.
        /// </summary>
        public static bool GyroEnabled
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Read once in PostLoadContent, so it has to be set before that runs to have any effect;
        /// the default zero vector leaves the window and containers unshifted.
        /// </summary>
        public static Vector2 RootScreenOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new instance of Game
        /// </summary>
        protected Game()
            : base(_Guid, waitForLastFrame: false, requiresOpenGL: true)
        {
            // Random is static, so each Game instance created replaces the generator shared by all
            // callers.
            Random = new Random();
        }

        /// <summary>
        /// Initialisation method
        /// </summary>
        protected override bool Init()
        {
            // Windows are created here, before any content loads; later steps address window 0
            // through GraphicsManager.GetWindow(0).
            GenerateWindows();
            return true;
        }

        /// <summary>
        /// Load content protected method (Pause dr if we need to get text from a device)
        /// </summary>
        protected override bool LoadContent()
        {
            AssetPack.LoadAssetPack("Content/Graphics/Backgrounds.pack", "Background");
            AssetPack.LoadAssetPack("Content/Graphics/Fonts.pack", "Fonts");
            AssetPack.LoadAssetPack("Content/Graphics/GameWide.pack", "GameWide");
            AssetPack.LoadAssetPack("Content/Graphics/OptionsMenu.pack", "OptionsMenu");
            AssetPack.LoadAssetPack("Content/Graphics/HelpScreen.pack", "HelpScreen");

            AssetPack.LoadAssetPack("Content/Graphics/BigWin.pack", "BigWin");

            AssetPack.LoadAssetPack("Content/Graphics/Freespins.pack", "Freespins");
            
            AudioManager.RegisterAudioFile("ReelSpin", "Content/Audio/ReelSpin.wav");
            AudioManager.RegisterAudioFile("ReelStop", "Content/Audio/ReelStop.wav");
            AudioManager.RegisterAudioFile("TitleSiren", "Content/Audio/Carsiren.wav");

            // Key and file name come from the same entry: a key "X" maps to "Content/Audio/X.wav".
            // FSTOP needs at least five entries, otherwise indexing throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 5; i++)
            {
                AudioManager.RegisterAudioFile(Constants.Sound.FSTOP[i], string.Format("Content/Audio/{0}.wav", Constants.Sound.FSTOP[i]));
            }
            AudioManager.RegisterAudioFile("SafeStop", "Content/Audio/safestop.wav");

            AudioManager.RegisterAudioFile("WildWin", "Content/Audio/WildWin.wav");
            AudioManager.RegisterAudioFile("SymbolWin", "Content/Audio/Win.wav");

            AudioManager.RegisterAudioFile("Tease", "Content/Audio/TeaseBg.wav");
            AudioManager.RegisterAudioFile("RobberAlarm", "Content/Audio/Alarmbel.wav");
            AudioManager.RegisterAudioFile("BoardMusic", "Content/Audio/feattune.wav");
            AudioManager.RegisterAudioFile("DiceRoll", "Content/Audio/Diceshrt.wav");

            AudioManager.RegisterAudioFile("SpawnCopper", "Content/Audio/Sound7.wav");
            AudioManager.RegisterAudioFile("BoardRun", "Content/Audio/run1.wav");
            AudioManager.RegisterAudioFile("LetsHaveYou", "Content/Audio/letsbeha.wav");
            AudioManager.RegisterAudioFile("SlideScoop", "Content/Audio/slide.wav");
            AudioManager.RegisterAudioFile("BoardReward", "Content/Audio/featwin.wav");
            AudioManager.RegisterAudioFile("BoardScoopPayin", "Content/Audio/cash2.wav");
            AudioManager.RegisterAudioFile("BoardFight", "Content/Audio/punchup.wav");
            AudioManager.RegisterAudioFile("YourNicked", "Content/Audio/yournick.wav");
            AudioManager.RegisterAudioFile("CellDoor", "Content/Audio/celldoor.wav");
            AudioManager.RegisterAudioFile("IDParadeMusic", "Content/Audio/loop2.wav");
            AudioManager.RegisterAudioFile("PickIDParade", "Content/Audio/bright4.wav");

            AudioManager.RegisterAudioFile("Chuckle", "Content/Audio/chuckle.wav");
            AudioManager.RegisterAudioFile("DropBoardText", "Content/Audio/Sound35.wav");

            AudioManager.RegisterAudioFile("CorBlimey", "Content/Audio/corblim.wav");

            AudioManager.RegisterAudioFile("BoardCountUp", "Content/Audio/featclck.wav");
            AudioManager.RegisterAudioFile("EndBoardBars", "Content/Audio/PRISDOOR.wav");

            AudioManager.RegisterAudioFile("PickFreespins", "Content/Audio/loop4.wav");
            AudioManager.RegisterAudioFile("FreespinsMessageDrop", "Content/Audio/freespin.wav");
            AudioManager.RegisterAudioFile("FreespinCountUp", "Content/Audio/blue2.wav");
            AudioManager.RegisterAudioFile("FreespinsMusic", "Content/Audio/loop8.wav");

            // Same key-to-file pattern as FSTOP, with PSTOP needing at least three entries.
            for (int i = 0; i < 3; i++)
            {
                AudioManager.RegisterAudioFile(Constants.Sound.PSTOP[i], string.Format("Content/Audio/{0}.wav", Constants.Sound.PSTOP[i]));
            }

            AudioManager.RegisterAudioFile("BagsOpen", "Content/Audio/bagsopen.wav");
            AudioManager.RegisterAudioFile("BagSwapping", "Content/Audio/bagdapl.wav");

            // Same key-to-file pattern, with DROP_VAULT needing at least three entries.
            for (int i = 0; i < 3; i++)
            {
                AudioManager.RegisterAudioFile(Constants.Sound.DROP_VAULT[i], string.Format("Content/Audio/{0}.wav", Constants.Sound.DROP_VAULT[i]));
            }

            AudioManager.RegisterAudioFile("PickVaultMusic", "Content/Audio/loop7.wav");
            AudioManager.RegisterAudioFile("PressWinVault", "Content/Audio/Sound10.wav");
            AudioManager.RegisterAudioFile("OpenWinVault", "Content/Audio/vaultop.wav");
            AudioManager.RegisterAudioFile("VaultBagPay", "Content/Audio/bagpay.wav");
            AudioManager.RegisterAudioFile("BigWinTune", "Content/Audio/jpot.wav");

            AudioManager.RegisterAudioFile("StakeUp", "Content/Audio/Button_Positive.wav");
            AudioManager.RegisterAudioFile("StakeDown", "Content/Audio/Button_Negative.wav");
            AudioManager.RegisterAudioFile("CoinIn", "Content/Audio/CoinIn.wav");

            AudioManager.RegisterAudioFile("GambleBg", "Content/Audio/Gamble/loop1.wav");
            AudioManager.RegisterAudioFile("GambleCollect", "Content/Audio/Gamble/SND_ON_GAMBLE_BUTTON_COLLECT.wav");
            AudioManager.RegisterAudioFile("GambleMinus", "Content/Audio/Gamble/SND_ON_GAMBLE_BUTTON_MINUS.wav");
            AudioManager.RegisterAudioFile("GamblePlus", "Content/Audio/Gamble/SND_ON_GAMBLE_BUTTON_PLUS.wav");
            AudioManager.RegisterAudioFile("GambleSpin", "Content/Audio/Gamble/SND_ON_GAMBLE_BUTTON_SPIN.wav");
            AudioManager.RegisterAudioFile("GambleSwap", "Content/Audio/Gamble/SND_ON_GAMBLE_BUTTON_SWAP.wav");
            AudioManager.RegisterAudioFile("GambleLose", "Content/Audio/Gamble/SND_ON_GAMBLE_LOSE.wav");
            AudioManager.RegisterAudioFile("GambleWin", "Content/Audio/Gamble/SND_ON_GAMBLE_WIN.wav");

            AudioManager.RegisterAudioFile("MenuButton", "Content/Audio/MainMenu/MainMenu.wav");
            AudioManager.RegisterAudioFile(Constants.Sound.STEP[0], "Content/Audio/MainMenu/step1.wav");
            AudioManager.RegisterAudioFile(Constants.Sound.STEP[1], "Content/Audio/MainMenu/step2.wav");
            AudioManager.RegisterAudioFile("BrokenGlass", "Content/Audio/MainMenu/BrokenGlass.wav");
            AudioManager.RegisterAudioFile("TransIn", "Content/Audio/MainMenu/TransIn.wav");
            AudioManager.RegisterAudioFile("BagDrop", "Content/Audio/MainMenu/bagdrop.wav");

            // The same file is already registered as "BoardScoopPayin"; this adds a second key for
            // it.
            AudioManager.RegisterAudioFile("cash2", "Content/Audio/cash2.wav");

            LayoutOrders.Init("Content/XML/", "Z_Orders", 5);

            // The XML pack is loaded before GameModel.LoadXML runs.
            AssetPack.LoadAssetPack("Content/XML/XML.pack", "XML");
            // The subclass returns its stats XML as a string, and it is wrapped in a stream
            // because LoadXML takes a Stream.
            GameModel.LoadXML(GenerateStreamFromString(GetStatsXml()));

            return true;
        }

        /// <summary>
        /// Writes the text through a StreamWriter, whose default encoding is UTF-8. Flush pushes
        /// the buffered characters into the MemoryStream, and resetting Position to 0 lets the
        /// reader start from the first byte instead of the end.
        /// </summary>
        public static Stream GenerateStreamFromString(string text)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(text);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Sets a global game offset for main window
        /// </summary>
        public static void SetGlobalOffset(Vector2 offset)
        {
            // Sets only the canvas offset of window 0; unlike PostLoadContent it does not shift
            // the bottom bar or background containers.
            GraphicsManager.GetWindow(0).SetCanvasOffset(offset);
        }

        /// <summary>
        /// Called from Init; the implementation must create the windows that later code reaches by
        /// index.
        /// </summary>
        protected abstract void GenerateWindows();

        /// <summary>
        /// The returned string is parsed by GameModel.LoadXML at the end of LoadContent.
        /// </summary>
        protected abstract string GetStatsXml();

        /// <summary>
        /// Load content protected method (Pause dr if we need to get text from a device)
        /// </summary>
        protected override bool PostLoadContent()
        {
            // The id is created once and saved, so every later launch reuses the same id for
            // analytics sessions. A stored value that is not a string would make the cast below
            // throw InvalidCastException.
            var aValue = DataManager.GetGameValue("NewAnalyticsId");
            var idString = "";
            if (aValue == null)
            {
                var aId = Guid.NewGuid();
                idString = aId.ToString();
                DataManager.SetGameValue("NewAnalyticsId", idString);
            }
            else
            {
                idString = (string)aValue;
            }

            AnalyticsManager.StartSession("UA-00000000-0", idString);

            BackgroundTopContainer = Container.GetContainerByName("MainScreenBackgroundContainer");

            PhysicsWorld = new PhysicsSystem();
            // Sets how many display units make one physics unit: at 324, a body 648 display units
            // wide is 2 simulation units wide.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(DISPLAY_UNIT_RATIO);
            // Both gravity constants are zero, so the world has no gravity whichever game mode is
            // active.
            PhysicsWorld.GetWorld().Gravity = new Vector2(0f, CurrentGameMode == GameMode.MOBILE ? MOBILE_GRAVITY : GRAVITY);

            GameController = new GameController();
            AchievementPopupController = new AchievementPopupController();
            // The test overlay for forcing rounds exists only in debug builds.
            if (Constants.DEBUG)
            {
                ForcerController = new ForcerController();
            }
            Achievements.DefineAchievements();

            GameStates.DebugLogVerbose = true;

            // Create the pieces of the GSGamble
            GSGamble = new GSGamble();

            // The printer is built visible with placeholder text and then hidden on the next line,
            // so it starts invisible until code sets Visible again.
            StatePrinter = new TextPrinter(Int16.MaxValue, TextureManager.GetDebugFontAddress())
            {
                Position = GraphicsManager.GetWindow(0).GetCanvasOffset(),
                Visible = true,
                Scale = 2.0f,
                Text = "No State"
            };
            StatePrinter.Visible = false;

            // The handler is hooked only where the platform registers the event; without it the
            // stored orientation stays zero.
            if (EventsService.IsEventRegistered(Mobile.GravitySensorChange))
            {
                EventsService.HookEvent(Mobile.GravitySensorChange, HandleOrientationInput);
            }

            MainScene = new SMainScene
            {
                Visible = true
            };

            // Applies RootScreenOffset as relative shifts: with an offset of (0, 40), window 0
            // gets offset (0, 40), the bottom bar moves by (0, -40) and the background by (0, 40).
            // Running this again would shift the containers a second time.
            GraphicsManager.GetWindow(0).SetCanvasOffset(RootScreenOffset);
            Container aBottomContainer = Container.GetContainerByName("BottomBarContainer");
            aBottomContainer.Offset = aBottomContainer.Offset - RootScreenOffset;
            Container bgContainer = Container.GetContainerByName("MainScreenBackgroundContainer");
            bgContainer.Offset = bgContainer.Offset + RootScreenOffset;

            // The stored value must be a boxed long or null: null gives 0, while a boxed value of
            // another numeric type would make the unboxing cast throw InvalidCastException.
            CurrentTotalWon = (long?)DataManager.GetGameValue("CurrentTotal") ?? 0;
            GameStateService.StartState(TemplateState<GSInitialStart>.Instance);
            Tracker = new StatsTracker();

            // Hooked only where the platform registers the app-rate event.
            if (EventsService.IsEventRegistered(Pal.OnAppRate))
            {
                EventsService.HookEvent(Pal.OnAppRate, OnAppRate);
            }

            return true;
        }

        /// <summary>
        /// Ends the options scene
        /// </summary>
        public static void EndOptionsScene()
        {
            // Does nothing when no options scene is open, and clearing the field lets a later call
            // open a fresh scene.
            OptionsScene?.Dispose();
            OptionsScene = null;
        }

        /// <summary>
        /// Returns the current screen orientation
        /// </summary>
        /// <returns></returns>
        public static Vector3 GetCurrentScreenOrientation()
        {
            lock (_InputLock)
            {
                // Returns a new vector built from the stored one, so later sensor updates do not
                // change a value the caller already holds.
                return GyroEnabled ? new Vector3(_CurrentGyroInput) : Vector3.Zero;
            }
        }

        /// <summary>
        /// Handles Controller Input
        /// </summary>
        public static void HandleOrientationInput(object data)
        {
            // The event payload must be a float array with at least three elements, ordered X, Y,
            // Z; anything else throws on the cast or the indexing.
            float[] values = (float[]) data;

            lock (_InputLock)
            {
                _CurrentGyroInput.X = values[0];
                _CurrentGyroInput.Y = values[1];
                _CurrentGyroInput.Z = values[2];
            }
        }

        /// <summary>
        /// An app rate has been registered, lets apply a bonus of 500 pounds
        /// </summary>
        /// <param name="data">An unused parameter contained within the event. Required to make it an Event Delegate</param>
        private void OnAppRate(object data)
        {
            // The 500 credit is paid inside a StartGame/EndGame pair on the active platform layer,
            // so it is booked as one complete game round.
            AnalyticsManager.LogEvent("AppRateAccepted");
            PalGateway.ActivePal.StartGame();
            PalGateway.ActivePal.NormalBankWin(500);
            PalGateway.ActivePal.EndGame();
        }
    }
}
