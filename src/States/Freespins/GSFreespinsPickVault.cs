/*
 * Runs the free-spins pick. Each vault symbol on the reels gets a pick-me sprite and button, and
 * one pick reveals the awarded free-spins count; the pick comes from a vault button or from the
 * start button choosing at random. The chosen vault opens with a coin and note burst, the other
 * vaults shrink away and show decoy counts at half alpha, and the won count is then counted into
 * the free-spins counter. The state completes through _EndState, which is set straight after the
 * count-in when already in free spins, or otherwise after the bonus message has dropped and left.
 * The next state is chosen on entry, before any pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.CurrencyField;
using Game.Core.GameClasses.Objects.Reels.Symbols;
using Kraken.Core;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Graphics.Sprites.Effects;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.Reels;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.Social;
using Kraken.GameModel;
using OpenTK;

namespace Game.Core.GameClasses.States.Freespins
{
    public class GSFreespinsPickVault : TemplateState<GSFreespinsPickVault>
    {
        /// <summary>
        /// The five per-vault lists are filled in step from _VaultSymbols, so one index refers to
        /// the same vault in each of them.
        /// </summary>
        private List<VaultSymbol> _VaultSymbols;
        private List<Sprite> _PickmeSprites;
        private List<Button> _PickMeButtons;
        private List<TextPrinter> _FreespinsCount;
        private List<Sprite> _FreespinsText;
        /// <summary>
        /// Holds the running pick-me pulse so it can be cancelled once a vault is chosen.
        /// </summary>
        private TAction _ScalePickMeTexts;
        private const float SCALE_TIME = 0.2f;

        private bool _ChosenButton;
        /// <summary>
        /// Setting this to true cancels the pulse, and ScaleSprites checks it so the pulse does not
        /// restart. OnExit sets it back to false.
        /// </summary>
        private bool ChosenButton
        {
            get { return _ChosenButton; }
            set
            {
                _ChosenButton = value;
                if (_ChosenButton)
                {
                    _ScalePickMeTexts?.Cancel();
                }
            } 
        }

        /// <summary>
        /// The awarded count is read from the current spin on entry. It is shown on the chosen
        /// vault and added to the free-spins counter.
        /// </summary>
        private int _NumberOfWonFreespins;
        private TextPrinter _WinningVaultTextPrinter;

        /// <summary>
        /// Slides the free-spins bar and its counter in from the right. The offset puts the bar's
        /// left edge one bar width past the window's right edge. For example, a 1920 window with a
        /// bar 300 wide at x 1500 gives an offset of 720, so the bar starts at 2220. Both then
        /// animate back over 0.4s to where they stood. The counter gets the same offset so it stays
        /// aligned with the bar.
        /// </summary>
        private static void BringInFreespinsBank()
        {
            Sprite fsBar = Game.MainScene.FreespinsBank;
            CurrencyField fsField = Game.MainScene.FreespinsCurrencyField;

            float moveAmnt = GraphicsManager.GetWindow().GetWidth() + fsBar.Size.X - fsBar.Position.X;
            Vector2 move = new Vector2(moveAmnt, 0);
            const float time = 0.4f;
            fsBar.Position += move;
            fsBar.Visible = true;
            fsField.Position += move;
            fsField.Visible = true;
            AnimationController.AddTranslatableAction(fsBar, fsBar.Position, fsBar.Position - move, time, TAction.AnimType.SINE, TAction.AnimType.COSINE);
            AnimationController.AddTranslatableAction(fsField, fsField.Position, fsField.Position - move, time, TAction.AnimType.SINE, TAction.AnimType.COSINE);
        }

        /// <summary>
        /// These particle bursts are created for the chosen vault and disposed in OnExit.
        /// </summary>
        private CpuParticleSystem _Coins;
        private CpuParticleSystem _Notes;

        /// <summary>
        /// _EndState is what IsComplete reports. _VaultSelected turns any pick after the first into
        /// a no-op.
        /// </summary>
        private bool _EndState;
        private bool _VaultSelected;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // Both flags are cleared on every entry because fields keep their values between
            // entries.
            _EndState = false;
            _VaultSelected = false;
            // Autoplay is switched off for the pick and its button disabled, while the start
            // button stays enabled to make a random pick.
            Game.MainScene.AutoplayButton.InputEnabled = false;
            Game.MainScene.AutoplayButton.State = Button.ButtonState.DISABLED;
            Game.GameController.AutoplayActive = false;

            Game.MainScene.StartButton.State = Button.ButtonState.NORMAL;
            Game.MainScene.StartButton.InputEnabled = true;
            // The following state is set before any pick: GSFreespinsStart when not yet in free
            // spins, GSFreespinsNewRound when already in them.
            SetLeaveVaultPickState();

            Game.MainScene.StartButton.OnRelease += SelectRandomVault;

            AudioManager.PlayAudio("PickFreespins", -1);

            // When already in free spins, their music is stopped; GSFreespinsWaitInput restarts it
            // if it is not playing.
            if(Game.GameController.CurrentRoundModel.InFreeSpins())
                AudioManager.StopAudio("FreespinsMusic");

            _VaultSymbols = new List<VaultSymbol>();
            foreach (Reel reel in Game.MainScene.Reelset.GetReels())
            {
                // Only window symbols whose stats symbol is 'S' are taken, and each is cast to
                // VaultSymbol, so every such symbol must be one.
                foreach (Symbol symbol in reel.GetWindowSymbols().Where(s => s.GetStatsSymbol() == 'S'))
                {
                    _VaultSymbols.Add((VaultSymbol)symbol);
                }
            }

            _PickmeSprites = new List<Sprite>();
            _FreespinsText = new List<Sprite>();
            _FreespinsCount = new List<TextPrinter>();
            _PickMeButtons = new List<Button>();

            _NumberOfWonFreespins = Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.NumberOfSpins;

            foreach (VaultSymbol vaultSymbol in _VaultSymbols)
            {
                // CreateVaultDetails runs before the vault's sprites, texts and button are read
                // into the parallel lists.
                vaultSymbol.CreateVaultDetails();
                _PickmeSprites.Add(vaultSymbol.PickmeSprites);
                _FreespinsText.Add(vaultSymbol.FreespinsText);
                _FreespinsCount.Add(vaultSymbol.FreespinsCount);
                _PickMeButtons.Add(vaultSymbol.VaultButton);
            }

            foreach (Sprite pickmeSprite in _PickmeSprites)
            {
                pickmeSprite.Visible = true;
            }

            foreach (Button pickMeButton in _PickMeButtons)
            {
                pickMeButton.InputEnabled = true;
                // Each vault button releases into SelectedVault; OnExit removes these handlers.
                pickMeButton.OnRelease += SelectedVault;
            }

            // Starts the pick-me pulse, which repeats until a vault is chosen.
            ScaleSprites();

            // The five-vault achievement advances only when exactly five vault symbols are on the
            // reels.
            if(_VaultSymbols.Count == 5)
                SocialManager.IncrementAchievementProgress(Achievements.FiveVaults, 1);
        }

        /// <summary>
        /// The start button picks one of the vault buttons at random and then follows the same path
        /// as a direct press.
        /// </summary>
        private void SelectRandomVault(Button butt) => SelectedVault(Game.Random.GetFromCollection(_PickMeButtons));

        protected void SelectedVault(Button but)
        {
            // Guards against a second pick, for example when the start button and a vault button
            // are both released.
            if (_VaultSelected)
            {
                return;
            }
            _VaultSelected = true;

            Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
            Game.MainScene.StartButton.InputEnabled = false;
            // The random-pick handler is detached here, since OnEnter subscribes it and OnExit
            // does not remove it.
            Game.MainScene.StartButton.OnRelease -= SelectRandomVault;
            // The bank slides in only when the round model is not yet in free spins.
            if (!Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                BringInFreespinsBank();
            }
            AudioManager.StopAudio("PickFreespins");
            AudioManager.PlayAudio("PickIDParade", -1, 1f, 1f, false);
            foreach (Button pickMeButton in _PickMeButtons)
            {
                pickMeButton.InputEnabled = false;
            }
            List<Sprite> otherSprites = new List<Sprite>();

            List<int> indexes = new List<int>();

            // Splits the buttons into the chosen index and the rest. idx stays 0 if no button
            // equals the one passed in.
            int idx = 0;
            for (int i = 0; i < _PickMeButtons.Count; i++)
            {
                if (!_PickMeButtons[i].Equals(but))
                {
                    otherSprites.Add(_PickmeSprites[i]);
                    indexes.Add(i);
                }
                else
                {
                    idx = i;
                }
            }
            // Setting ChosenButton stops the pulse before the chosen pick-me sprite is hidden.
            ChosenButton = true;
            _PickmeSprites[idx].Visible = false;

            _VaultSymbols[idx].OpenBag();

            _Coins = CreateFreespinVaultParticles(_VaultSymbols[idx].GetSprite(), TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Coin.png"));
            _Notes = CreateFreespinVaultParticles(_VaultSymbols[idx].GetSprite(), TextureManager.GetTexture("Graphics/GameWide/Reelscreen/Note.png"));

            _Coins.Emitting = true;
            _Notes.Emitting = true;
            // The particles emit for 0.6 seconds only; the systems themselves remain until OnExit
            // disposes them.
            new TimedCallback(TimeSpan.FromSeconds(0.6), delegate
            {
                _Coins.Emitting = false;
                _Notes.Emitting = false;
            });

            // The decoy distribution is named after the count of 'S' symbols in the spin window,
            // so three such symbols give "FreeSpinsX3".
            int totalInWindow = Game.GameController.CurrentRoundModel.CurrentSpin.Window.Sum(reels => reels.Count(symbols => symbols == 'S'));
            Distribution setDistrib = Game.GameController.GameFactory.GetDistribution($"FreeSpinsX{totalInWindow}");

            List<int> freeSpinsValues = setDistrib.Values.ToList();
            // The won count is taken out of the values so decoys differ from it. List.Remove drops
            // only the first matching entry.
            freeSpinsValues.Remove(_NumberOfWonFreespins);

            // Each vault, the chosen one included, draws a value from what remains, and that value
            // is removed after each draw. The chosen vault's text is overwritten below with the
            // real count.
            foreach (VaultSymbol vaultSymbol in _VaultSymbols)
            {
                int val = Game.Random.GetFromCollection(freeSpinsValues);
                vaultSymbol.FreespinsCount.Text = val.ToString();
                freeSpinsValues.Remove(val);
            }

            _FreespinsText[idx].Visible = true;
            _WinningVaultTextPrinter = _FreespinsCount[idx];

            _WinningVaultTextPrinter.Text = _NumberOfWonFreespins.ToString();
            _WinningVaultTextPrinter.Visible = true;

            // The other pick-me sprites shrink to zero over 0.1s, starting from the first one's
            // current scale. After that, their decoy texts appear at half alpha, and 0.8s later
            // the count-in starts.
            AnimationController.AddScalingAction(otherSprites.OfType<IScalable>().ToList(), new Vector2(otherSprites[0].ScaleX, otherSprites[0].ScaleY), Vector2.Zero, 0.1f, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, delegate
            {
                foreach (int otherIndex in indexes)
                {
                    _FreespinsText[otherIndex].Visible = true;
                    _FreespinsText[otherIndex].Alpha = 0.5f;
                    _FreespinsCount[otherIndex].Visible = true;
                    _FreespinsCount[otherIndex].Alpha = 0.5f;
                }
                new TimedCallback(TimeSpan.FromSeconds(0.8), CountFreespinsIntoBank);
            });
        }

        /// <summary>
        /// Counts the winning vault's number down while the free-spins counter rises by the same
        /// amount over the same second; for example, 10 on the vault goes to 0 as the counter gains
        /// 10. When the counter finishes, RemoveVaultPickGraphics runs.
        /// </summary>
        private void CountFreespinsIntoBank()
        {
            TimeSpan wonCountUpTime = TimeSpan.FromSeconds(1f);
            new TextUpdater(_WinningVaultTextPrinter, _NumberOfWonFreespins, -_NumberOfWonFreespins, wonCountUpTime);
            Game.MainScene.FreespinsCurrencyField.OverideAnimationTime = wonCountUpTime;
            AudioManager.PlayAudio("FreespinCountUp", -1);
            Game.MainScene.FreespinsCurrencyField.ChangeValueBy(_NumberOfWonFreespins, false, RemoveVaultPickGraphics);
        }

        private void RemoveVaultPickGraphics()
        {
            AudioManager.StopAudio("FreespinCountUp");
            DropBonusMessage();
        }

        /// <summary>
        /// During free spins the state ends at once. Otherwise the bonus message starts 800 units
        /// above its place, bounces down into it, holds for 1.3s and moves 800 further along. It is
        /// then hidden and put back at its start position before the state ends. The drop sound is
        /// delayed by 0.5s.
        /// </summary>
        private void DropBonusMessage()
        {
            if (Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                _EndState = true;
                return;
            }
            new TimedCallback(TimeSpan.FromSeconds(.5),
                () => AudioManager.PlayAudio("FreespinsMessageDrop", -1, 1f, 1f, false));

            Sprite msg = Game.MainScene.FreespinsBonusMessage;
            Vector2 startPos = msg.Position;

            Vector2 modPos = new Vector2(0, 800);
            msg.Position -= modPos;
            msg.Visible = true;

            AnimationController.AddBouncingAction(msg, 10, 0.5f, msg.Position, msg.Position + modPos, default(TAction.EndBehaviour), delegate
            {
                new TimedCallback(TimeSpan.FromSeconds(1.3), delegate
                {
                    AnimationController.AddTranslatableAction(
                        msg, 
                        msg.Position, 
                        msg.Position + modPos, 
                        0.3f, 
                        TAction.AnimType.LINEAR, 
                        TAction.AnimType.LINEAR,
                        () =>
                        {
                            msg.Visible = false;
                            msg.Position = startPos;
                            _EndState = true;
                        });
                });
            });
        }

        /// <summary>
        /// Pulses the pick-me sprites between scale 0.7 and 1. Each run animates from _ScaleFrom to
        /// _ScaleTo, swaps the two, and is its own completion callback, so 0.7→1 is followed by
        /// 1→0.7. Because the fields keep the swap, a later entry starts from whichever direction
        /// was next.
        /// </summary>
        private void ScaleSprites()
        {
            if (ChosenButton)
                return;

            _ScalePickMeTexts = AnimationController.AddScalingAction(_PickmeSprites.OfType<IScalable>().ToList(), _ScaleFrom, _ScaleTo, SCALE_TIME, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, ScaleSprites);

            Vector2 tmp = _ScaleTo;
            _ScaleTo = _ScaleFrom;
            _ScaleFrom = tmp;
        }

        #region Setter

        protected void SetLeaveVaultPickState()
        {
            if (!Game.GameController.CurrentRoundModel.InFreeSpins())
            {
                SetNextGameState(GSFreespinsStart.Instance);
                return;
            }
            
            SetNextGameState(GSFreespinsNewRound.Instance);
        }

        #endregion

        private Vector2 _ScaleTo = Vector2.One;
        private Vector2 _ScaleFrom = new Vector2(.7f);

        /// <summary>
        /// Builds a particle burst at the bag sprite, placed 10 units left of the bag and a third
        /// of its height along. Particles spawn within the given offset box, live 0.4s, and have
        /// negative Y velocities that the positive Y drag slows.
        /// </summary>
        protected CpuParticleSystem CreateFreespinVaultParticles(Sprite bag, Texture particleTexture)
        {
            CpuParticleSystem particleSystem = new CpuParticleSystem(12, 20, LayoutOrders.GetZValue("GameDetails"));
            particleSystem.ParticleAge = 0.4f;
            particleSystem.AnimMode = CpuParticleSystem.AnimationMode.STATIC;
            particleSystem.Texture = particleTexture;
            particleSystem.Visible = true;
            particleSystem.ColourMode = CpuParticleSystem.ColourChangeMode.NONE;

            Vector2 extraS = new Vector2(-50, 30);
            Vector2 extraE = new Vector2(-5, 100);
            particleSystem.Position = bag.Position + new Vector2(-10, bag.Size.Y / 3);
            particleSystem.SpawnRange = new Vector4(extraS.X, extraS.Y, extraE.X, extraE.Y);
            particleSystem.VelocityRange = new Vector4(-300, -250, 300, -650);
            particleSystem.LinearDrag = new Vector2(0, 3000);

            return particleSystem;
        }

        /// <summary>
        /// True only once the DropBonusMessage path has set _EndState.
        /// </summary>
        public override bool IsComplete() => _EndState;

        protected override void OnExit()
        {
            // Hides each vault's pick texts and sprite, detaches the vault buttons, and clears
            // ChosenButton so the pulse can run on the next entry.
            foreach (VaultSymbol vaultSymbol in _VaultSymbols)
            {
                vaultSymbol.FreespinsText.Visible = false;
                vaultSymbol.FreespinsCount.Visible = false;
                vaultSymbol.PickmeSprites.Visible = false;
            }
            foreach (Button pickMeButton in _PickMeButtons)
            {
                pickMeButton.OnRelease -= SelectedVault;
            }
            ChosenButton = false;
            _Coins?.Dispose();
            _Notes?.Dispose();
            // The pick achievement advances on every exit from this state.
            SocialManager.IncrementAchievementProgress(Achievements.PickFeature, 1);
            base.OnExit();
        }
    }
}
