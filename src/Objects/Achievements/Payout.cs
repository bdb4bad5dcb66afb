/*
 * Defines the game's 25 achievements as static objects, registers each one with the social
 * manager, and provides a popup that announces an unlocked achievement. The popup slides a banner
 * in from the left, holds it, slides it back out and then disposes itself. Update drives a
 * three-state machine: each frame it moves one current position, then copies that position, with
 * fixed offsets, onto the background and the two text lines. Touch input is hooked in the
 * constructor and unhooked in Dispose and cuts the hold short, while DismissPopup forces the exit
 * from any state.
 */
using Game.Core.GameClasses.Objects.Achievements.RainbowReels.Core.GameClasses.Objects;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using Kraken.Core.Platform.Analytics;
using Kraken.Core.Social;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Core.GameClasses.Objects.Achievements
{
    static class Achievements
    {
        //Achievement stuff

        static public List<Achievement> AllAchievements
        {
            // Builds a new list on every read. An achievement declared as a field below but not
            // listed here is never passed to DescribeAchievement.
            get
            {
                return new List<Achievement> { FirstLaunch, HundredSpins, ThousandSpins, EnterBoard,
                    PickFeature, FiveConsecWin, FiveConsecBoardMoves, TenConsecBoardMoves, NotCaughtYet,
                    VicCaught, FiveKind, TenTimesBet, TwentyTimesBet, FiftyTimesBet, HundredTimesBet,
                    FiveHundredTimesBet, GoldPot, WinAllPots, FiveVaults, FiveCnR, AllTheWins, HundredTimesFeature,
                    AlwaysLose, RollingFeatures, TenFreespins};
            }
        }

        static public void DefineAchievements()
        {
            foreach (var achieve in AllAchievements)
                SocialManager.DescribeAchievement(achieve);
        }

        /// <summary>
        /// Each achievement takes an identifier, a second identifier string, a display name, a
        /// one-element array of values and a description. The value matches the count named in the
        /// description, for example 100.0 for 100 spins or 15.0 for 15 losing spins, and 1.0 for
        /// one-off events.
        /// </summary>
        static public Achievement FirstLaunch = new Achievement("uk.co.fenveren.copsnrobbers.achievement.1", "GOOGLE_PLAY_ACHIEVEMENT_ID_1", "Let's Get Started", new[] { 1.0 }, description: "First Launch");
        static public Achievement HundredSpins = new Achievement("uk.co.fenveren.copsnrobbers.achievement.2", "GOOGLE_PLAY_ACHIEVEMENT_ID_2", "100th Spin", new[] { 100.0 }, description: "100 Spins");
        static public Achievement ThousandSpins = new Achievement("uk.co.fenveren.copsnrobbers.achievement.3", "GOOGLE_PLAY_ACHIEVEMENT_ID_3", "1000th Spin", new[] { 1000.0 }, description: "1000 Spins");
        static public Achievement EnterBoard = new Achievement("uk.co.fenveren.copsnrobbers.achievement.4", "GOOGLE_PLAY_ACHIEVEMENT_ID_4", "The Chase Is On", new[] { 1.0 }, description: "Board Game Entry");
        static public Achievement PickFeature = new Achievement("uk.co.fenveren.copsnrobbers.achievement.5", "GOOGLE_PLAY_ACHIEVEMENT_ID_5", "Pick-a-Spin Feature", new[] { 1.0 }, description: "Pick A Spin Feature");
        static public Achievement FiveConsecWin = new Achievement("uk.co.fenveren.copsnrobbers.achievement.6", "GOOGLE_PLAY_ACHIEVEMENT_ID_6", "Take Five", new[] { 5.0 }, description: "Five Consecutive Winning Spins");
        static public Achievement FiveConsecBoardMoves = new Achievement("uk.co.fenveren.copsnrobbers.achievement.7", "GOOGLE_PLAY_ACHIEVEMENT_ID_7", "Fleet of Foot", new[] { 5.0 }, description: "Five Consecutive board moves");
        static public Achievement TenConsecBoardMoves = new Achievement("uk.co.fenveren.copsnrobbers.achievement.8", "GOOGLE_PLAY_ACHIEVEMENT_ID_8", "On the Lam", new[] { 10.0 }, description: "Ten Consecutive board moves");
        static public Achievement NotCaughtYet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.9", "GOOGLE_PLAY_ACHIEVEMENT_ID_9", "Butter Wouldn't Melt", new[] { 1.0 }, description: "Caught but not picked in ID parade");
        static public Achievement VicCaught = new Achievement("uk.co.fenveren.copsnrobbers.achievement.10", "GOOGLE_PLAY_ACHIEVEMENT_ID_10", "Angel by Day", new[] { 1.0 }, description: "Caught but vicar picked in ID parade");
        static public Achievement FiveKind = new Achievement("uk.co.fenveren.copsnrobbers.achievement.11", "GOOGLE_PLAY_ACHIEVEMENT_ID_11", "Five Alive", new[] { 1.0 }, description: "5 of a kind win");
        static public Achievement TenTimesBet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.12", "GOOGLE_PLAY_ACHIEVEMENT_ID_12", "Easy Money", new[] { 1.0 }, description: "Win 10x your bet");
        static public Achievement TwentyTimesBet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.13", "GOOGLE_PLAY_ACHIEVEMENT_ID_13", "Twenty's Plenty", new[] { 1.0 }, description: "Win 20x your bet");
        static public Achievement FiftyTimesBet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.14", "GOOGLE_PLAY_ACHIEVEMENT_ID_14", "Nifty Fifty", new[] { 1.0 }, description: "Win 50x your bet");
        static public Achievement HundredTimesBet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.15", "GOOGLE_PLAY_ACHIEVEMENT_ID_15", "Go for the Century", new[] { 1.0 }, description: "Win 100x your bet");
        static public Achievement FiveHundredTimesBet = new Achievement("uk.co.fenveren.copsnrobbers.achievement.16", "GOOGLE_PLAY_ACHIEVEMENT_ID_16", "The Big Score", new[] { 1.0 }, description: "Win 500x your bet");
        static public Achievement GoldPot = new Achievement("uk.co.fenveren.copsnrobbers.achievement.17", "GOOGLE_PLAY_ACHIEVEMENT_ID_17", "At the End of the Rainbow", new[] { 1.0 }, description: "Win Gold pot");
        static public Achievement WinAllPots = new Achievement("uk.co.fenveren.copsnrobbers.achievement.18", "GOOGLE_PLAY_ACHIEVEMENT_ID_18", "Safecracker", new[] { 1.0 }, description: "Win all 3 pots");
        static public Achievement FiveVaults = new Achievement("uk.co.fenveren.copsnrobbers.achievement.19", "GOOGLE_PLAY_ACHIEVEMENT_ID_19", "Big Spinner", new[] { 1.0 }, description: "5 x scatter safe win");
        static public Achievement FiveCnR = new Achievement("uk.co.fenveren.copsnrobbers.achievement.20", "GOOGLE_PLAY_ACHIEVEMENT_ID_20", "The Big Job", new[] { 1.0 }, description: "5 x scatter C'n'R win");
        static public Achievement AllTheWins = new Achievement("uk.co.fenveren.copsnrobbers.achievement.21", "GOOGLE_PLAY_ACHIEVEMENT_ID_21", "The Collector", new[] { 1.0 }, description: "All wins on award card");
        static public Achievement HundredTimesFeature = new Achievement("uk.co.fenveren.copsnrobbers.achievement.22", "GOOGLE_PLAY_ACHIEVEMENT_ID_22", "Show Me the Money", new[] { 1.0 }, description: "Win x100 stake from any feature");
        static public Achievement AlwaysLose = new Achievement("uk.co.fenveren.copsnrobbers.achievement.23", "GOOGLE_PLAY_ACHIEVEMENT_ID_23", "It's the Taking Part That Counts", new[] { 15.0 }, description: "15 consecutive losing spins");
        static public Achievement RollingFeatures = new Achievement("uk.co.fenveren.copsnrobbers.achievement.24", "GOOGLE_PLAY_ACHIEVEMENT_ID_24", "Back to Back", new[] { 2.0 }, description: "Back to back features");
        static public Achievement TenFreespins = new Achievement("uk.co.fenveren.copsnrobbers.achievement.25", "GOOGLE_PLAY_ACHIEVEMENT_ID_25", "Locksmith", new[] { 10.0 }, description: "Trigger the freespins 10 times");

    }
}
namespace Game.Core.GameClasses.Objects.Achievements.RainbowReels.Core.GameClasses.Objects
{
    public sealed class AchievementPopup : GameObject
    {
        #region Constants
        /// <summary>
        /// The width also sets the slide speed when multiplied by MOVE_SPEED: 879 × 5 = 4395 pixels
        /// per second.
        /// </summary>
        private const int BOXWIDTH = 879;
        private const float MOVE_SPEED = 5f;
        /// <summary>
        /// An end X of 521 centres the 879-wide box on the 1920-wide screen, since (1920 − 879) / 2
        /// is 520.5.
        /// </summary>
        private static readonly Vector2 _EndPosition = new Vector2(521, 710);
        /// <summary>
        /// Starting at −879 puts the box's right edge at X 0, fully off the left of the screen. The
        /// slide in covers 1400 pixels, which takes about 0.32 seconds at 4395 pixels per second.
        /// </summary>
        private static readonly Vector2 _StartPosition = new Vector2(-1 * BOXWIDTH, 710);
        #endregion

        #region Enums
        /// <summary>
        /// IN is the first member and therefore the enum's default, which is why a new popup starts
        /// sliding in without its state being set.
        /// </summary>
        private enum ShowState
        {
            IN,
            HOLD,
            OUT
        }
        #endregion

        private readonly TextPrinter _AchievementText;
        // Graphics to display
        private readonly TextPrinter _AchievementTitle;
        private readonly Sprite _Background;
        /// <summary>
        /// Vector2 is a struct, so this field is a copy, and changing its X in Update leaves
        /// _StartPosition unchanged.
        /// </summary>
        private Vector2 _CurrentPosition = _StartPosition;
        private ShowState _CurrentShowState;
        /// <summary>
        /// Accumulates only in HOLD. HOLD is entered at most once per popup, because nothing leads
        /// from OUT back to IN or HOLD.
        /// </summary>
        private TimeSpan _TimeStationary;

        public AchievementPopup(Achievement achievement)
            : base(true)
        {
            // All three sprites clip to the 1920x1080 screen rectangle, so any part of the banner
            // left of X 0 during a slide is cut off.
            _Background = new Sprite(LayoutOrders.GetZValue("AchievementPopupBg"), TextureManager.GetTexture("Graphics/GameWide/ACHIEVEMENT_POPUP.png"))
                              {
                                  Position = _CurrentPosition,
                                  ClipperState = true,
                                  ClipperBounds = new Vector4(0, 0, 1920, 1080),
                                  Visible = true
                              };
            AddSprite(_Background);

            _AchievementTitle = new TextPrinter(LayoutOrders.GetZValue("AchievementPopupTitle"),
                                                     @"Graphics/Fonts/OutlinedFont",
                                                    null)
                                {
                                    Text = "Achievement!",
                                    HorizontalAlign = Sprite.HorizontalAlignment.Centre,
                                    VerticalAlign = Sprite.VerticalAlignment.Top,
                                    Scale = 0.55f,
                                    Visible = true,
                                    Position = _CurrentPosition,
                                    Colour = Colour.White,
                                    ClipperState = true,
                                    ClipperBounds = new Vector4(0, 0, 1920, 1080)
                                };
            AddSprite(_AchievementTitle);

            _AchievementText = new TextPrinter(LayoutOrders.GetZValue("AchievementPopupText"),
                                                     @"Graphics/Fonts/OutlinedFont",
                                                    null)
            {
                Text = achievement.Name,
                HorizontalAlign = Sprite.HorizontalAlignment.Centre,
                VerticalAlign = Sprite.VerticalAlignment.Top,
                Scale = 0.4f,
                Visible = true,
                TextAlign = TextPrinter.TextAlignment.Centered,
                Position = _CurrentPosition,
                ClipperState = true,
                ClipperBounds = new Vector4(0, 0, 1920, 1080),
                Colour = new Colour(1, 1, 0)
            };
            AddSprite(_AchievementText);

            // Logs one analytics event per popup created, with the displayed name stored under the
            // key Name.
            AnalyticsManager.LogEvent("Achievement",new List<Tuple<string,string>>(){new Tuple<string, string>("Name", _AchievementText.Text)});

            // The handler stays hooked until Dispose, which Update calls when the slide out ends.
            EventsService.HookEvent(Kraken.Core.Events.Defined.Input.MousePressed, OnTouch);
        }

        public void DismissPopup()
        {
            // Setting OUT during IN reverses the slide from wherever the box currently is,
            // skipping the hold.
            _CurrentShowState = ShowState.OUT;
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            switch (_CurrentShowState)
            {
                case ShowState.IN:
                    // Movement is scaled by frame time so the speed does not depend on frame rate.
                    // At 60 frames per second each frame moves about 4395 / 60 ≈ 73 pixels, and
                    // any overshoot past the end is clamped below.
                    _CurrentPosition.X += (float)(timeSinceLastUpdate.TotalSeconds * BOXWIDTH * MOVE_SPEED);
                    if (_CurrentPosition.X >= _EndPosition.X)
                    {
                        _CurrentPosition.X = _EndPosition.X;
                        _CurrentShowState = ShowState.HOLD;
                    }
                    break;
                case ShowState.HOLD:
                    _TimeStationary += timeSinceLastUpdate;
                    // More than 3 seconds of accumulated frame time must pass before the exit
                    // starts, unless a touch or DismissPopup ends the hold sooner.
                    if (_TimeStationary.TotalSeconds > 3)
                    {
                        _CurrentShowState = ShowState.OUT;
                    }
                    break;
                case ShowState.OUT:
                    _CurrentPosition.X -= (float)(timeSinceLastUpdate.TotalSeconds * BOXWIDTH * MOVE_SPEED);
                    if (_CurrentPosition.X <= _StartPosition.X)
                    {
                        _CurrentPosition.X = _StartPosition.X;
                        // Dispose runs inside this Update, so the position copies below still run
                        // once more for this frame.
                        Dispose();
                    }
                    break;
            }

            if (_Background != null)
            {
                _Background.Position = _CurrentPosition;
            }
            if (_AchievementTitle != null)
            {
                // The texts sit 450 pixels right of the box's left edge, with the title 15 pixels
                // and the name 83 pixels below its top. They move with the box because they are
                // recomputed from the shared position every frame.
                _AchievementTitle.Position = new Vector2(_CurrentPosition.X + 450, _CurrentPosition.Y + 15);
            }
            if (_AchievementText != null)
            {
                _AchievementText.Position = new Vector2(_CurrentPosition.X + 450, _CurrentPosition.Y + 83);
            }
        }

        public void OnTouch(object data)
        {
            // Touches during IN or OUT are ignored, so only a resting banner can be tapped away.
            if (_CurrentShowState == ShowState.HOLD)
                _CurrentShowState = ShowState.OUT;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Unhooks the same handler the constructor hooked, so a disposed popup no longer
            // receives touch events.
            EventsService.UnHookEvent(Kraken.Core.Events.Defined.Input.MousePressed, OnTouch);
        }
    }
}
