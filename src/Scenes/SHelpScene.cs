/*
 * Shows a carousel of help pages built from a fixed list of page names, moved with next and
 * previous buttons or with horizontal swipes. The constructor builds each page with a clip
 * rectangle taken from the background sprite. It fades out the main scene's start and autoplay
 * buttons and the options scene, then fades itself in. Button and mouse handlers are hooked only
 * after that fade completes. Paging wraps at both ends and is ignored while a slide is still
 * running, which TranslationComplete tracks. UpdateWinplanValues fills the winplan page's value
 * texts from the current stake. Dispose reverses the button fades, unhooks the handlers and
 * disposes the pages.
 */
namespace Game.Core.GameClasses.Scenes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Kraken.Core;
    using Kraken.Core.Assets;
    using Kraken.Core.Events;
    using Kraken.Core.Graphics;
    using Kraken.Core.Graphics.Animation;
    using Kraken.Core.Graphics.Animation.Actions;
    using Kraken.Core.Graphics.Sprites;
    using Kraken.Core.Input;
    using Kraken.Core.Layout;
    using global::Game.Core.GameClasses.Objects.HelpPages;
    using Kraken.GameModel;
    using Kraken.GameModel.WinHandler;
    using global::Game.Core.GameClasses.Stats.Stakes;

    using OpenTK;

    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Reviewed.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed.")]
    public class SHelpScene : Scene
    {
        /// <summary>
        /// Horizontal slide distance. On NextPage the outgoing page moves to -1516 and the incoming
        /// page starts at +1516; PreviousPage mirrors this.
        /// </summary>
        private const int X_TRANSLATION = 1516;
        /// <summary>
        /// The clip rectangle's left edge moves in by 40 and its width shrinks by 80, so 40 is
        /// trimmed from each side. The vertical extent is unchanged.
        /// </summary>
        private const int CLIP_X_OFFSET = 40;
        private const int CLIP_Y_OFFSET = 0;
        private const int CLIP_WIDTH_OFFSET = 80;
        private const int CLIP_HEIGHT_OFFSET = 0;

        /// <summary>
        /// Array order sets page order and index; index 0, Winplan_Info, is the page shown first.
        /// </summary>
        private readonly static string[] _PageNames = new string[] 
                { "Winplan_Info", "Winlines_Info", "Wild_Info", "Freespins_Info", "Feature_Info", "Gamble_Info", "Reelscreen_Info" };

        /// <summary>
        /// Covers the full window width and the window height minus 166 from the bottom. Presses
        /// outside it do not count as swipes.
        /// </summary>
        private readonly Rect _TouchRect;

        private bool _FadeComplete;

        private const float TRANSITION_TIME = 0.5f;

        /// <summary>
        /// X position of the last press, compared with the release X in MouseReleased to measure a
        /// swipe.
        /// </summary>
        private int _MousePressX;
        private bool _ValidPress;

        /// <summary>
        /// Minimum horizontal distance between press and release for a swipe; anything shorter is
        /// ignored.
        /// </summary>
        private const int SWIPE_STRENGTH = 100;

        private readonly Button _NextButton;
        private readonly Button _PreviousButton;

        private List<BaseHelpPage> _Pages;
        /// <summary>
        /// Index of the page on screen. It starts at 0 and is updated as soon as a slide begins.
        /// </summary>
        private int _PageCounter;

        /// <summary>
        /// Set false while a slide runs; NextPage and PreviousPage return early until the incoming
        /// page's animation completes.
        /// </summary>
        public bool TranslationComplete;
        public bool PaytableOpen;

        private Sprite _SwagBagWildSprite;

        private readonly string _WinplanName = "Winplan_Info";
        /// <summary>
        /// Stays -1 unless the constructor finds a page named _WinplanName; UpdateWinplanValues
        /// does nothing while it is -1.
        /// </summary>
        private readonly int _WinplanID = -1;

        public SHelpScene()
            : base("HelpReelScene")
        {
            Sprite bkg = GetSpriteFromScene("HelpBackground");

            this._NextButton = GetButtonFromScene("NextPageBtn");
            foreach (Sprite btnSprite in this._NextButton.AllButtonSprites)
            {
                if(null != btnSprite)
                {
                    // Centring the scale origin makes the ScaleX of -1 set below mirror each
                    // sprite about its centre rather than its edge.
                    btnSprite.ScaleOriginPercent = new Vector2(.5f, .5f);
                }
            }
            this._NextButton.Alpha = 0;
            this._NextButton.Visible = true;
            // Mirrors the next button horizontally; the previous button is not mirrored.
            this._NextButton.ScaleX = -1f;

            this._PreviousButton = GetButtonFromScene("PreviousPageBtn");
            this._PreviousButton.Alpha = 0;
            this._PreviousButton.Visible = true;

            // Start and autoplay fade out over half a second; Dispose fades them back in.
            AnimationController.AddAlphaAction(Game.MainScene.StartButton, 1f, 0, .5f);
            AnimationController.AddAlphaAction(Game.MainScene.AutoplayButton, 1f, 0, .5f);

            AnimationController.AddAlphaAction(this._NextButton, 0f, 1f, .5f);
            AnimationController.AddAlphaAction(this._PreviousButton, 0f, 1f, .5f);

            // Treats the background's X and Y as its centre. For example, X 960 and Width 1600
            // give a left edge of 960 - 800 + 40 = 200 and a clip width of 1520.
            Vector4 clip = new Vector4(bkg.X - bkg.Width / 2 + CLIP_X_OFFSET, bkg.Y - bkg.Height / 2 + CLIP_Y_OFFSET, bkg.Width - CLIP_WIDTH_OFFSET, bkg.Height - CLIP_HEIGHT_OFFSET);

            this._FadeComplete = true;

            this._Pages = new List<BaseHelpPage>();
            foreach (string pageName in _PageNames)
            {
                // Chooses a page subclass by name; Winlines_Info, Gamble_Info and Reelscreen_Info
                // fall through to BaseHelpPage.
                this._Pages.Add(pageName.Equals("Winplan_Info") ? new WinPlanHelpPage(pageName, clip):
                    pageName.Equals("Freespins_Info") ? new FreespinsPage(pageName, clip):
                    pageName.Equals("Feature_Info") ? new FeaturePage(pageName, clip):
                    pageName.Equals("Wild_Info") ? new WildInfoPage(pageName, clip): 
                    new BaseHelpPage(pageName, clip));
            }

            // The first page starts transparent so the Fade call below brings it in together with
            // the scene.
            this._Pages[0].Alpha = 0;
            this.TranslationComplete = true;

            // Scans for the winplan page by name. If several names matched, the last match would
            // win.
            for (int i = 0; i < this._Pages.Count; i++ )
            {
                if(this._Pages[i].Name == this._WinplanName)
                {
                    this._WinplanID = i;
                }
            }

            this.UpdateWinplanValues();

            this._TouchRect = new Rect(0, 0, GraphicsManager.GetWindow(0).GetWidth(), 
                GraphicsManager.GetWindow(0).GetHeight() - 166);
            
            this.Alpha = 0;
            this.Visible = true;

            AnimationController.AddAlphaAction(Game.OptionsScene, 1f, 0f, TRANSITION_TIME);
            
            // PaytableOpen and all input hooks are set only in the fade-in callback, so clicks and
            // swipes during the fade have no effect.
            this.Fade(true, () =>
                        {
                            this.PaytableOpen = true;
                            this._NextButton.OnRelease += NextPage;
                            this._PreviousButton.OnRelease += PreviousPage;
                            EventsService.HookEvent(Kraken.Core.Events.Defined.Input.MousePressed, MousePressed);
                            EventsService.HookEvent(Kraken.Core.Events.Defined.Input.MouseReleased, MouseReleased);
                        });
            
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
        }

        public override void Dispose()
        {
            AnimationController.AddAlphaAction(Game.MainScene.StartButton, 0, 1f, .5f);
            AnimationController.AddAlphaAction(Game.MainScene.AutoplayButton, 0, 1f, .5f);

            this._NextButton.OnRelease -= NextPage;
            this._NextButton.State = Button.ButtonState.Off;

            this._PreviousButton.OnRelease -= PreviousPage;
            this._PreviousButton.State = Button.ButtonState.Off;

            if (null != this._Pages)
            {
                foreach (BaseHelpPage helpPage in this._Pages)
                {
                    helpPage.Dispose();
                }
                this._Pages.Clear();
                this._Pages = null;
            }

            EventsService.UnHookEvent(Kraken.Core.Events.Defined.Input.MousePressed, MousePressed);
            EventsService.UnHookEvent(Kraken.Core.Events.Defined.Input.MouseReleased, MouseReleased);

            base.Dispose();
        }

        public void NextPage (Button btn)
        {
            if (!this.TranslationComplete)
            {
                return;
            }

            // Wraps forward: with seven pages, moving on from index 6 gives 0.
            int newPage = (this._PageCounter+1) % this._Pages.Count;
            this.TranslationComplete = false;

            // Both buttons are switched Off for the slide and set back to Up in the completion
            // callback below.
            this._NextButton.State = Button.ButtonState.Off;
            this._PreviousButton.State = Button.ButtonState.Off;

            // The current page slides from 0 to the left, while the new page slides in from the
            // right to 0. Both slides take TRANSITION_TIME.
            AnimationController.AddTranslatableAction(this._Pages[this._PageCounter].PageContainer, new Vector2(0,0), new Vector2(-X_TRANSLATION, 0), TRANSITION_TIME);
            AnimationController.AddTranslatableAction(this._Pages[newPage].PageContainer, new Vector2(X_TRANSLATION, 0), new Vector2(0,0), TRANSITION_TIME, onComplete: () =>
                        {
                            this.TranslationComplete = true;
                            this._NextButton.State = Button.ButtonState.Up;
                            this._PreviousButton.State = Button.ButtonState.Up;
                        });
            // The counter changes before the slide finishes, so a Fade called mid-slide acts on
            // the incoming page.
            this._PageCounter = newPage;
        }

        public void PreviousPage (Button btn)
        {
            if (!this.TranslationComplete)
            {
                return;
            }

            // Wraps backward: from index 0 it goes to the last page, index 6 of 7.
            int newPage = this._PageCounter - 1; 
            if(newPage < 0)
                newPage = this._Pages.Count -1;

            this.TranslationComplete = false;
            this._PreviousButton.State = Button.ButtonState.Off;
            this._NextButton.State = Button.ButtonState.Off;

            // Mirror of NextPage: the current page leaves to the right, and the new page enters
            // from the left.
            AnimationController.AddTranslatableAction(this._Pages[this._PageCounter].PageContainer, new Vector2(0,0), new Vector2(X_TRANSLATION, 0), TRANSITION_TIME);
            AnimationController.AddTranslatableAction(this._Pages[newPage].PageContainer, new Vector2(-X_TRANSLATION, 0), new Vector2(0,0), TRANSITION_TIME, onComplete: () =>
                        {
                            this.TranslationComplete = true;
                            this._PreviousButton.State = Button.ButtonState.Up;
                            this._NextButton.State = Button.ButtonState.Up;
                        });
            this._PageCounter = newPage;
        }

        public bool CanIncPage()
        {
            // True unless the current page is the last one in _Pages.
            return !(this._PageCounter == this._Pages.Count - 1);
        }

        public bool CanDecPage()
        {
            return !(this._PageCounter == 0);
        }

        /// <summary>
        /// Fades the scene and the current page together. Completion is judged by the page's
        /// animation, which sets _FadeComplete and then runs finishAction if one was given.
        /// </summary>
        public void Fade(bool fadeIn, Action finishAction = null)
        {
            this._FadeComplete = false;

            float start = fadeIn ? 0 : 1;
            float end = fadeIn ? 1 : 0;

            AnimationController.AddAlphaAction(this, start, end, TRANSITION_TIME);
            AnimationController.AddAlphaAction(this._Pages[this._PageCounter], start, end, TRANSITION_TIME, onComplete: () =>
                            {
                                this._FadeComplete = true;
                                if(null != finishAction){ finishAction(); }
                            });
        }

        public bool FadeComplete()
        {
            return this._FadeComplete;
        }

        /// <summary>
        /// The swipe direction comes from press X minus release X. Pressing at 500 and releasing at
        /// 700 gives -200, which turns to the previous page; pressing at 700 and releasing at 500
        /// turns to the next page. A distance under 100 is ignored.
        /// </summary>
        private void MouseReleased(object data)
        {
            if (!this._ValidPress)
            {
                return;
            }

            object[] args = (object[])data;

            // The event data is an object array whose first item is a boxed float X, truncated to
            // an int.
            int mouseX = (int) ((float)args[0]);

            int diff = this._MousePressX - mouseX;

            bool positive = diff < 0;
            diff = Math.Abs(diff);

            if(diff < SWIPE_STRENGTH)
            {
                return;
            }  

            if (positive)
            {
                this.PreviousPage(null);
            }
            else
            {
                this.NextPage(null);
            }
        }

        /// <summary>
        /// Records the press X for the swipe and whether the press lies inside _TouchRect; Y is
        /// used only for that check.
        /// </summary>
        private void MousePressed(object data)
        {
            object[] args = (object[])data;

            int mouseX = (int) ((float)args[0]);
            int mouseY = (int) ((float)args[1]);

            this._MousePressX = mouseX;

            bool validPress = this._TouchRect.Contains(new Vector2(mouseX, mouseY));

            this._ValidPress = validPress;
        }

        public void UpdateWinplanValues()
        {
            // Returns without change when no winplan page was found.
            if(this._WinplanID == -1){return;}
            // The page at _WinplanID is cast to WinPlanHelpPage, and the stake's win handler is
            // cast to LineWinsHandler.
            WinPlanHelpPage wph = (WinPlanHelpPage)this._Pages[this._WinplanID];
            StakeModel currentStake = Game.GameController.StakeController.CurrentStakeModel;
            LineWinsHandler winHandler = (LineWinsHandler)Game.GameController.GameFactory.GetWinHandler(Game.GameController.StakeController.CurrentStakeModel.WinHandlerName);

            foreach(Kraken.GameModel.Wins.LineWin win in winHandler.GetPossibleWins())
            {
                // The printer name joins the win's Symbol and SymbolCount with "ValueText";
                // printers that the page does not have are skipped.
                string printerNamae = string.Format("{0}{1}ValueText", win.Symbol, win.SymbolCount);

                TextPrinter tp = wph.GetTextPrinterFromScene(printerNamae);

                if (null != tp)
                {
                    // The win value is multiplied by the stake, cast to long, then integer-divided
                    // by 100; with Value 50 and Stake 20 this gives 1000 / 100 = 10.
                    tp.Text = string.Format("{0}", (long)(win.Value * currentStake.Stake) / 100);
                }      
            }
        }
    }
}
