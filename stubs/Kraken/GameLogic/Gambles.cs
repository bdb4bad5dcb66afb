// Stand-in for the Kraken engine's pie gamble (not available here); only what src/ calls.
// The round's win is at stake. Plus and minus set the amount to gamble to (in steps of half the
// stake, from one and a half to ten times it); gamble spins the pie, and GetShouldWin decides: a win
// makes the gamble-to amount the stake, a loss leaves only the saved part. Save banks half of the
// stake; swap swaps the colours; collect (or the timeout without input) ends the gamble, as does a
// loss with nothing saved. The result then takes the place of the game's pending win.
using System;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;

namespace Kraken.Core.GameLogic.Gambles
{
    public enum ButtonType { Plus }

    public abstract class PieGambleScene : Scene
    {
        /// <summary>How long the pie spins.</summary>
        internal static readonly TimeSpan SPIN_TIME = TimeSpan.FromSeconds(1.5);

        protected Sprite _Background;

        private readonly TextPrinter _StakeText;
        private readonly TextPrinter _GambleText;
        private readonly TextPrinter _SavedText;
        private readonly TextPrinter _CollectText;
        private bool _RedFirst = true;

        internal readonly Button PlusButton;
        internal readonly Button MinusButton;
        internal readonly Button GambleButton;
        internal readonly Button SaveButton;
        internal readonly Button SwapButton;
        internal readonly Button CollectButton;

        public event Action<bool, Currency> OnSpinComplete;

        protected PieGambleScene(string name) : base(name)
        {
            _Background = GetBackgroundGraphic();
            Pie = new Sprite(CreateGamblePieZ(), TextureManager.GetTexture(name + "/Pie"));
            PlusButton = Add(CreatePlusButton());
            MinusButton = Add(CreateNegativeButton());
            GambleButton = Add(CreateGambleButton());
            SaveButton = Add(CreateSaveButton());
            SwapButton = Add(CreateSwapButton());
            CollectButton = Add(CreateCollectButton());
            _StakeText = AddText(GetStakeAmountTextContainerName());
            _GambleText = AddText(GetGambleAmountTextContainerName());
            _SavedText = AddText(GetSavedAmountTextContainerName());
            _CollectText = AddText(GetCollectAmountTextContainerName());
            GetRedTextSprite();
            GetBlackTextSprite();
            GetSpinnerSprite();
            GetOverlaySprite();
            LoadContent();
            Init();
        }

        private Button Add(Button button)
        {
            AddObjectToScene(button);
            return button;
        }

        private TextPrinter AddText(string containerName)
        {
            var printer = new TextPrinter(CreateTextZ(), GetGambleFontName(), Container.GetContainerByName(containerName))
            {
                Name = containerName,
                Visible = true
            };
            AddObjectToScene(printer);
            return printer;
        }

        public Sprite Pie { get; }

        public Currency Staked { get; private set; }
        public Currency GambleTo { get; private set; }
        public bool IsSpinning { get; internal set; }
        internal bool Finished { get; set; }

        private Currency _Saved;

        internal Currency Step => Math.Max(1L, (long)Staked / 2);
        internal Currency MinGambleTo => Staked + Step;
        internal Currency MaxGambleTo => Math.Min((long)Staked * 10, (long)GetMaxWin());

        public Currency GetSaveAmount() => _Saved;

        public bool CanSaveMoney() => !IsSpinning && !Finished && Staked >= 2;

        public Currency GetFinalGambleAmount() => Staked + _Saved;

        public void SwapColours()
        {
            _RedFirst = !_RedFirst;
        }

        internal void Start(Currency stake)
        {
            Staked = stake;
            GambleTo = MinGambleTo + Step;
            Refresh();
        }

        internal void SetGambleTo(Currency gambleTo)
        {
            GambleTo = Math.Max((long)MinGambleTo, Math.Min((long)MaxGambleTo, (long)gambleTo));
            Refresh();
        }

        internal void Save()
        {
            Currency part = (long)Staked / 2;
            _Saved += part;
            Staked -= part;
            SetGambleTo(GambleTo);
        }

        internal void SpinResult(bool win)
        {
            Staked = win ? GambleTo : 0;
            if (win)
            {
                GambleTo = MinGambleTo + Step;
            }
            IsSpinning = false;
            Refresh();
            OnSpinComplete?.Invoke(win, GetFinalGambleAmount());
        }

        internal void Refresh()
        {
            bool playing = !IsSpinning && !Finished;
            bool staked = Staked > 0;
            Light(PlusButton, playing && staked && GambleTo < MaxGambleTo);
            Light(MinusButton, playing && staked && GambleTo > MinGambleTo);
            Light(GambleButton, playing && staked && MinGambleTo <= MaxGambleTo);
            Light(SaveButton, CanSaveMoney());
            Light(SwapButton, playing);
            Light(CollectButton, playing);
            _StakeText.Text = Staked.ToString();
            _GambleText.Text = GambleTo.ToString();
            _SavedText.Text = _Saved.ToString();
            _CollectText.Text = GetFinalGambleAmount().ToString();
        }

        private static void Light(Button button, bool lit)
        {
            button.State = lit ? Button.ButtonState.Normal : Button.ButtonState.Disabled;
        }

        public abstract Currency GetMaxWin();
        protected abstract string GetGambleFontName();
        protected abstract Sprite GetRedTextSprite();
        protected abstract Sprite GetBlackTextSprite();
        protected abstract Sprite GetSpinnerSprite();
        protected abstract Sprite GetOverlaySprite();
        protected abstract Sprite GetBackgroundGraphic();
        protected abstract float GetPieRadius();
        protected abstract Button CreatePlusButton();
        protected abstract Button CreateNegativeButton();
        protected abstract Button CreateCollectButton();
        protected abstract Button CreateGambleButton();
        protected abstract Button CreateSaveButton();
        protected abstract Button CreateSwapButton();
        protected abstract int CreateGamblePieZ();
        protected abstract int CreateGambleOverlayZ();
        protected abstract int CreateGambleSpinnerZ();
        protected abstract int CreateTextZ();
        protected abstract void Init();
        protected abstract void LoadContent();
        protected abstract Texture CreateTextureRedLose();
        protected abstract Texture CreateTextureRedWin();
        protected abstract Texture CreateTextureBlackLose();
        protected abstract Texture CreateTextureBlackWin();
        protected abstract string GetCollectAmountTextContainerName();
        protected abstract string GetGambleAmountTextContainerName();
        protected abstract string GetSavedAmountTextContainerName();
        protected abstract string GetStakeAmountTextContainerName();
    }

    public abstract class PieGambleState : GameState
    {
        private readonly TimeSpan _Timeout;
        private PieGambleScene _Scene;
        private TimeSpan _SinceInput;
        private TimeSpan _SpinLeft;
        private bool _SpinWins;

        protected PieGambleState(string name, TimeSpan timeout, ButtonType defaultButton) : base(name)
        {
            _Timeout = timeout;
        }

        protected abstract PieGambleScene GetGambleScene();

        protected abstract bool GetShouldWin(Currency staked, Currency gambleTo);

        /// <summary>Starts the gamble on the scene the game made; the round's win is at stake.</summary>
        protected override void OnEnter()
        {
            _Scene = GetGambleScene();
            _SinceInput = TimeSpan.Zero;
            _Scene.PlusButton.OnRelease += OnPlus;
            _Scene.MinusButton.OnRelease += OnMinus;
            _Scene.GambleButton.OnRelease += OnGamble;
            _Scene.SaveButton.OnRelease += OnSave;
            _Scene.SwapButton.OnRelease += OnSwap;
            _Scene.CollectButton.OnRelease += OnCollect;
            _Scene.Start(PalGateway.ActivePal.PendingWin);
        }

        public override void Update(TimeSpan timeSinceUpdate)
        {
            if (_Scene == null || _Scene.Finished)
            {
                return;
            }
            if (_Scene.IsSpinning)
            {
                _SpinLeft -= timeSinceUpdate;
                if (_SpinLeft <= TimeSpan.Zero)
                {
                    bool win = _SpinWins;
                    _Scene.SpinResult(win);
                    OnSpinComplete(win, _Scene.GetFinalGambleAmount());
                }
                return;
            }
            _SinceInput += timeSinceUpdate;
            if (_SinceInput >= _Timeout)
            {
                OnCollect(null);
            }
        }

        private bool Usable(Button button)
        {
            _SinceInput = TimeSpan.Zero;
            return _Scene != null && !_Scene.Finished && button.Lit;
        }

        public virtual void OnPlus(Button button)
        {
            if (Usable(button)) _Scene.SetGambleTo(_Scene.GambleTo + _Scene.Step);
        }

        public virtual void OnMinus(Button button)
        {
            if (Usable(button)) _Scene.SetGambleTo(_Scene.GambleTo - _Scene.Step);
        }

        public virtual void OnGamble(Button button)
        {
            if (!Usable(button))
            {
                return;
            }
            _SpinWins = GetShouldWin(_Scene.Staked, _Scene.GambleTo);
            _SpinLeft = PieGambleScene.SPIN_TIME;
            _Scene.IsSpinning = true;
            _Scene.Refresh();
        }

        public virtual void OnSave(Button button)
        {
            if (!Usable(button) || !_Scene.CanSaveMoney())
            {
                return;
            }
            _Scene.Save();
            OnSaveEnd();
        }

        public virtual void OnSaveEnd() { }

        public virtual void OnSwap(Button button)
        {
            if (Usable(button)) _Scene.SwapColours();
        }

        /// <summary>A null button is the timeout's collect.</summary>
        public virtual void OnCollect(Button button)
        {
            if (button != null && !Usable(button))
            {
                return;
            }
            Finish();
        }

        /// <summary>Called once a spin has landed, with the amount the player would now collect.</summary>
        public virtual void OnSpinComplete(bool wasWin, Currency totalGambleWinnings)
        {
            if (!wasWin && _Scene.Staked == 0 && _Scene.GetSaveAmount() == 0)
            {
                Finish();
            }
        }

        private void Finish()
        {
            if (_Scene.Finished)
            {
                return;
            }
            _Scene.Finished = true;
            _Scene.Refresh();
            PalGateway.ActivePal.ReplacePendingWin(_Scene.GetFinalGambleAmount());
            OnPreExitComplete();
        }

        /// <summary>Called once when the gamble is over.</summary>
        public virtual void OnPreExitComplete() { }

        protected override void OnExit()
        {
            _Scene = null;
        }
    }
}
