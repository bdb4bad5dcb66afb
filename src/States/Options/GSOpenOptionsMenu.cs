/*
 * Opens the options menu with an animated sequence. On entry it locks the start, autoplay and
 * options buttons, shrinks every row button to nothing and bounces the options container down.
 * When the bounce ends, the title and banks move off screen and two characters run across in
 * opposite directions, while timed callbacks throw in each row's bags. When Joe's run ends, the
 * step sounds fade, Joe hides, Bob settles idle on the container, and GSInputOptionsMenu follows.
 * OnExit hands control back to the option buttons.
 */
using Game.Core.GameClasses.Objects;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.GameLogic;
using OpenTK;
using System;

namespace Game.Core.GameClasses.States.Options
{
    /// <summary>
    /// Open the whole option menu panels.
    /// </summary>
    public class GSOpenOptionsMenu : TemplateState<GSOpenOptionsMenu>
    {
        /// <summary>
        /// Seconds each character takes to cross, and the base from which MoveCharacterAndDropBags
        /// derives the bag-drop delays.
        /// </summary>
        private const float RUN_TIME = 1;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;

            AudioManager.PlayAudio("TransIn");

            //Disable start and autoplay buttons.
            Game.MainScene.StartButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.StartButton.InputEnabled = false;

            Game.MainScene.AutoplayButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.AutoplayButton.InputEnabled = false;

            Game.OptionsScene.FreeCreditButton.BringOnScreen();
            Game.OptionsScene.EnableButtons(false);
            Game.OptionsScene.SetFreeCreditVisible(false);

            Game.MainScene.OptionsButton.InputEnabled = false;
            Game.MainScene.OptionsButton.State = Button.ButtonState.Unavailable;

            //Set the initial scale of the buttons.
            foreach (Button button in Game.OptionsScene.AllRowButtons)
            {
                // Scale zero keeps each button hidden until ThrowBag grows it from zero to one as
                // its bag lands.
                button.SetScaleOrigin();
                button.Scale = 0;
            }

            //Get the root object for the peices we will move
            Container container = Game.OptionsScene.OptionsContainer;
            MultiAnimSprite bob = Game.OptionsScene.OptionsRobber;
            MultiAnimSprite joe = Game.OptionsScene.OptionsCopper;

            //Move them in a bounce action. onComplete will make the characters move and start the bag dropping.
            float characterMoveAmountX = 2164;
            // The target keeps the container's X and lies 200 units below its bottom edge
            // (Position.Y plus Height plus 200), corrected by RootScreenOffset.
            Vector2 boxMoveTo = new Vector2(container.X, container.Position.Y + container.Height + 200) - Game.RootScreenOffset;
            AnimationController.AddBouncingAction(container, 20, 0, container.Position, boxMoveTo, TAction.EndBehaviour.Hold, () =>
            {
                MoveAwayTitleAndSwagBanks(); //Only call when char is coming in.

                bob.Position = new Vector2(-bob.Width, boxMoveTo.Y + (bob.Size.Y * bob.ScaleY) / 2);
                // Joe starts 2164 units right of Bob, on the bottom-row anchor, and the negative
                // ScaleX mirrors him. Each runs 2164 units in opposite directions, so Joe ends
                // where Bob began and the two cross.
                joe.Position = new Vector2(bob.Position.X + characterMoveAmountX, Game.OptionsScene.BotRowAnchor.Position.Y + joe.Size.Y * joe.ScaleY);
                joe.ScaleX = -1.5f;

                AudioManager.PlayAudio(Constants.Sound.STEP[0], -1, 0.05f, 1, true);
                AudioManager.PlayAudio(Constants.Sound.STEP[1], -1, 0.05f, 1, true);

                // Only Joe's run carries a finish action; both last RUN_TIME, so his completion
                // ends the whole opening.
                MoveCharacterAndDropBags(bob, bob.Position, bob.Position + new Vector2(characterMoveAmountX, 0), RUN_TIME, Game.OptionsScene.TopRowButtons);
                MoveCharacterAndDropBags(joe, joe.Position, joe.Position - new Vector2(characterMoveAmountX, 0), RUN_TIME, Game.OptionsScene.BotRowButtons, false, () =>
                {
                    // Steps fade to 0.1 over half a second, and the callback stops both once that
                    // fade has had time to end.
                    AudioManager.FadeTo(Constants.Sound.STEP[0], 0.1f, TimeSpan.FromSeconds(0.5));
                    AudioManager.FadeTo(Constants.Sound.STEP[1], 0.1f, TimeSpan.FromSeconds(0.5));

                    new TimedCallback(TimeSpan.FromSeconds(0.5), () =>
                    {
                        AudioManager.StopAudio(Constants.Sound.STEP[0]);
                        AudioManager.StopAudio(Constants.Sound.STEP[1]);
                    });

                    joe.Visible = false;
                    bob.SetNextAnim("Idle", false);

                    bob.Fps = 24;

                    // Re-parenting to the container's centre anchor makes Offset, not absolute
                    // position, place Bob above the options background for his idle pose.
                    bob.ParentAnchor = Game.OptionsScene.OptionsContainer.CenterAnchor;
                    bob.Offset = new Vector2(-joe.Width / 2, -(Game.OptionsScene.OptionsBackground.Height / 2 +joe.Height) - 500);
                    this.SetNextGameState(GSInputOptionsMenu.Instance); //Finished!
                });
            });
        }

        //Move away the movable banks!
        private void MoveAwayTitleAndSwagBanks()
        {
            foreach (GameObject go in Game.MainScene.MoveUpSprites)
                AnimationController.AddTranslatableOffsetAction(go, go.Offset, go.Offset + Game.MainScene.OptionsOffScreenMoveMod, Game.MainScene.OptionsOffScreenTime);

            // The same move vector with X and Y swapped, so a shift of (0, d) for the upward group
            // becomes (d, 0) here.
            foreach (GameObject go in Game.MainScene.MoveLeftSprites)
                AnimationController.AddTranslatableOffsetAction(go, go.Offset, go.Offset + new Vector2(Game.MainScene.OptionsOffScreenMoveMod.Y, Game.MainScene.OptionsOffScreenMoveMod.X), Game.MainScene.OptionsOffScreenTime);

            new Objects.BackgroundController.Helicopter().Move(40);

            Game.OptionsScene.Advert?.Show();
        }

        /// <summary>
        /// Moves character over from A to B. Drops specified bags.
        /// </summary>
        protected void MoveCharacterAndDropBags(MultiAnimSprite character, Vector2 moveFrom, Vector2 moveTo, float totalTime, Button[] bagDropOrder, bool forwards = true, Action finishAction = null)
        {
            // These values are seconds, not percentages: totalTime/100 times 10 and 15 forwards,
            // or 13 and 17 backwards. With RUN_TIME 1, forward bags fall at 0.25, 0.40 and 0.55 s,
            // and backward ones at 0.30, 0.47 and 0.64 s, because the first delay is added once
            // only.
            float firstBagTimePercentage = totalTime / 100 * (forwards ? 10 : 13);
            float anotherBagTimePerceRatio = totalTime / 100 * (forwards ? 15 : 17);

            double timeToWait = 0;
            for (int i = 0; i < bagDropOrder.Length; i++)
            {
                Button bag = bagDropOrder[i];
                timeToWait += anotherBagTimePerceRatio;
                timeToWait += i == 0 ? firstBagTimePercentage : 0;

                // Each timer starts now with the accumulated delay; bag is declared inside the
                // loop, so each closure throws its own button.
                new TimedCallback(TimeSpan.FromSeconds(timeToWait), () => ThrowBag(bag, forwards));
            }
            AnimationController.AddTranslatableAction(character, moveFrom, moveTo, totalTime, onComplete: () => finishAction?.Invoke());
        }

        //Throw a swag bag with a little bounce and a little rotate.
        private void ThrowBag(Button bag, bool forwards = true)
        {
            bag.Visible = true;

            // endPosition holds the resting offset. Going forwards, the path runs from rest plus
            // (60, -50) to rest plus (0, -110), then bounces back to rest.
            Vector2 endPosition = bag.Offset;
            Vector2 initialAheadPosition = bag.Offset + (forwards ? new Vector2(60, -50) : new Vector2(-60, -50));
            Vector2 goDown = initialAheadPosition + (forwards ? new Vector2(-60, -60) : new Vector2(60, -60));
            bag.Offset += initialAheadPosition;

            // When the short drop ends, the landing sound plays and a bounce carries the bag from
            // its current offset to endPosition.
            AnimationController.AddTranslatableOffsetAction(bag, initialAheadPosition, goDown, 0.2f, onActionComplete: () =>
            {
                AudioManager.PlayAudio("BagDrop", -1, 0.49f);
                AnimationController.AddBouncingOffsetAction(bag, 50, 0.2f, bag.Offset, endPosition);
            });

            AnimationController.AddScalingAction(bag, Vector2.Zero, Vector2.One, 0.2f);
        }

        protected override void OnExit()
        { 
            // Undoes the entry locks: option buttons return, free-credit visibility follows the
            // two social settings, and the back button replaces the options button.
            Game.OptionsScene.EnableButtons(true);
            Game.OptionsScene.SetTwitterFreeCreditVisibilty();
            Game.OptionsScene.SetFacebookFreeCreditVisibility();
            Game.MainScene.OptionsBackButton.InputEnabled = true;
            Game.MainScene.OptionsBackButton.State = Button.ButtonState.Unavailable;
            Game.MainScene.OptionsBackButton.Visible = true;
            Game.MainScene.OptionsButton.Visible = false; 
            base.OnExit();
        }
    }
}
