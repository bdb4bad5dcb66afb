/*
 * Turns credit into physics coins that drop into the bottom bar and keeps the printed credit in
 * step with them. CreateCoins and AddTempCoin add the coins' value to a shared in-flight total
 * before spawning, and each Coin gives its value back through ClaimCoin when it is disposed, so
 * GetShownCredit rises as coins land. Update pulls every active coin toward the bottom of an
 * invisible button, merges queued groups of ten equal coins into one coin worth ten times as much,
 * and runs a hold-to-spawn easter egg. Both credit events route to OnCreditChange, which either
 * starts a count-up or reprints the credit.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Interfaces;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites.Effects;
using Kraken.Core.Platform;
using Kraken.Core.Layout;
using Kraken.Core.Platform.Analytics;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects.CurrencyField;
using Game.Core.GameClasses.Scenes;
using Kraken.Core.Events.Defined;

namespace Game.Core.GameClasses.Objects
{
    public class Cashbox : GameObject
    {
        #region Events
        /// <summary>
        /// The constructor defines and hooks this and Dispose undefines it. It is triggered
        /// whenever the in-flight or temporary totals change, so the printed credit is refreshed.
        /// </summary>
        public static readonly EventHandle OnCoinChange = new EventHandle("Game-CashBox-OnCoinAdded");
        #endregion

        #region Constants
        private const float COIN_MERGE_OFFSET = 20f;
        private const float COIN_MERGE_SPEED = 4f;
        private const float MERGE_THRESHOLD = 15f;
        private const int MID_X_POSITION = 960;
        private const float COIN_HEIGHT = 100f;
        #endregion

        #region Dynamic Fields
        /// <summary>
        /// Groups of ten same-value coins with physics switched off. CreateCoins queues them and
        /// Update consumes each group once it has converged. The list is static, so the static
        /// spawn methods and every instance share it.
        /// </summary>
        private static readonly List<List<Coin>> _CoinsToMove = new List<List<Coin>>();
        private static readonly Random _RND = new Random();
        /// <summary>
        /// Total value of coins spawned but not yet claimed. GetShownCredit subtracts it, so credit
        /// appears only as coins land, and ClaimCoin throws once it drops below zero.
        /// </summary>
        private static long _CoinCredit;
        /// <summary>
        /// Value of coins spawned as temporary. Each temp coin is added both here and to the
        /// in-flight total, so it leaves the shown credit unchanged at spawn and lifts it above the
        /// bank by its value once claimed, until ResetTempCredit zeroes this.
        /// </summary>
        private static long _TempCredit;
        #endregion

        #region Constants
        private const int SPAWN_X_RANGE = 500;
        private static readonly Vector4 _VelocityRange = new Vector4(-20, 0, 20, 0);
        private const float COIN_BUTTON_VELOCITY = 400;
        #endregion

        #region Instance Fields
        private Button _Button;
        private bool _ForceImpulse;
        /// <summary>
        /// Sums the frame times during which the button is pressed while no coins are active;
        /// passing five seconds fires the easter egg.
        /// </summary>
        private TimeSpan _EasterEggTrigger = TimeSpan.Zero;

        private bool _EasterEggEnabled;
        #endregion

        #region Properties
        public bool EasterEggEnabled
        {
            get
            {
                return _EasterEggEnabled;
            }

            // Changing the flag also restarts the hold timer, so earlier presses stop counting.
            set
            {
                _EasterEggEnabled = value;
                _EasterEggTrigger = TimeSpan.Zero;
            }
        }
        public Currency CurrentCredit { get; private set; }
        public long TempCredit
        {
            get { return _TempCredit; }
            set { _TempCredit = value; }
        }
        #endregion

        public Cashbox(Sprite maskSprite) : base("Cashbox")
        {
            // The static event is defined on construction and undefined in Dispose, so it exists
            // only while an instance is alive.
            EventsService.DefineEvent(OnCoinChange, EventsService.EventType.TWO_CONTEXT);

            EventsService.HookEvent(Kraken.Core.Events.Defined.Pal.OnCreditChange, OnCreditChange);
            EventsService.HookEvent(OnCoinChange, OnCreditChange);

            // Seeds the credit from the bank before any event arrives.
            CurrentCredit = PalGateway.ActivePal.GetCreditBank(true);

            // The button covers the mask sprite's area, shifted up by the root screen offset, and
            // draws only a transparent pixel so it catches input. Its position also sets the pull
            // target in Update.
            var position = maskSprite.Position - new Vector2(0, Game.RootScreenOffset.Y);
            _Button = new Button(LayoutOrders.GetZValue("BottomBarMask"),
                new Sprite("System/TransparentPixel")
                {
                    Size = maskSprite.GetSize()
                })
            {
                Position = position,
                InputEnabled = true
            };

            _EasterEggEnabled = true;
        }

        public static void ClaimCoin(int value, bool temp)
        {
            // Reached from Coin.CollectValue when a coin is disposed. The event fires before the
            // check, so a negative total is still broadcast before the exception.
            _CoinCredit -= value;

            EventsService.TriggerEvent(OnCoinChange);

            if (_CoinCredit < 0)
            {
                throw new Exception("Incorrect coins");
            }
        }

        /// <summary>
        /// Splits value greedily into power-of-ten coins, from ten million down. A tier is used
        /// while value divided by it (integer division) is more than one, and one-unit coins take
        /// the rest: 250 gives one 100, fourteen 10s and ten 1s. The whole value is booked as in
        /// flight before spawning, and non-temp calls then queue merge groups.
        /// </summary>
        public static void CreateCoins(long value, Vector2 spawnPosition, Vector2 range, Vector4 velocityRange, bool addToTemp = false)
        {
            //Spawn max coins...
            var val = 10000000; //Max Value

            if (value == 0) // Exit if 0
            {
                return;
            }

            _CoinCredit += value;
            if (addToTemp)
            {
                _TempCredit += value;
            }
            EventsService.TriggerEvent(OnCoinChange);

            while(val >= 1 && value > 0)
            {
                if((value/val) > 1 || val == 1)
                {
                    value -= (long)val;
                    // Each coin starts at a random point inside range, centred on spawnPosition;
                    // Random.Next excludes its upper bound.
                    new Coin(
                        new Vector2(
                            _RND.Next((int)(spawnPosition.X - range.X / 2f), (int)(spawnPosition.X + range.X / 2f)),
                            _RND.Next((int)(spawnPosition.Y - range.Y / 2f), (int) (spawnPosition.Y + range.Y / 2f))), (int) val, velocityRange, addToTemp);
                }
                else
                {
                    val /= 10;
                }     
            }

            // Temporary coins are never queued for merging, and the filter below skips them too.
            if (addToTemp)
            {
                return;
            }

            var coinValue = 1;
            while (coinValue < 10000000)
            {
                // Candidates are non-temp coins of this value that are not already in a merge
                // group, so repeated calls never queue a coin twice.
                var coins = Coin.GetListOfActiveCoins()
                    .Where(s => s.Value == coinValue && !s.Temp && !_CoinsToMove.Any(a => a.Contains(s))).ToList();
                if (coins.Count >= 30)
                {
                    var newCoinList = new List<Coin>();
                    // Takes full groups of ten while more than ten coins remain past the group's
                    // start: 30 coins give two groups and leave ten loose, and 35 give three and
                    // leave five. Physics is switched off so Update can slide each group together.
                    for (var i = 0; i < coins.Count - 10; i += 10)
                    {
                        for (var j = i; j < i + 10; j++)
                        {
                            coins[j].PhysicsActive = false;
                            newCoinList.Add(coins[j]);
                        }

                        _CoinsToMove.Add(newCoinList);
                        newCoinList = new List<Coin>();
                    }
                }

                coinValue *= 10;
            }

        }

        public static void AddTempCoin(string assetName, int value, Vector2 spawnPosition, Vector2 range, Vector4 velocityRange)
        {
            _TempCredit += value;
            _CoinCredit += value;
            EventsService.TriggerEvent(OnCoinChange);
            new Coin(TextureManager.GetTexture("Graphics/GameWide/BottomBar/" + assetName + "_COIN" + ".png") ,0.8f, new Vector2(_RND.Next((int) (spawnPosition.X - range.X / 2f), (int) (spawnPosition.X + range.X / 2f)), _RND.Next((int) (spawnPosition.Y - range.Y / 2f), (int) (spawnPosition.Y + range.Y / 2f))), value, velocityRange, true);
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            // Any active coin keeps the pull running even without a press.
            if (Coin.GetListOfActiveCoins() != null && Coin.GetListOfActiveCoins().Count > 0)
            {
                _ForceImpulse = true;
            }

            if (_Button.Pressed || _ForceImpulse)
            {
                // A press clears the forced flag, but the check above raises it again next frame
                // while coins remain.
                if (_Button.Pressed)
                {
                    _ForceImpulse = false;
                }
                var coinList = Coin.GetListOfActiveCoins();
                foreach (var coin in coinList)
                {
                    // Direction from the coin to the bottom-centre of the button, normalised and
                    // scaled by frame time, so the pull strength does not depend on distance.
                    var impulse = Vector2.Normalize(_Button.Position + new Vector2(_Button.HitBoxWidth / 2f, _Button.HitBoxHeight) - coin.GetSpritePosition());

                    coin.ApplyImpulse(impulse * COIN_BUTTON_VELOCITY * (float)timeSinceLastUpdate.TotalSeconds);
                }
                // With no coins the pull stops, and only a press on an empty screen advances the
                // easter-egg timer. Any pass through this block that finds coins resets the timer.
                if (coinList.Count == 0)
                {
                    _ForceImpulse = false;
                    if (_Button.Pressed)
                    {
                        _EasterEggTrigger += timeSinceLastUpdate;
                    }
                }
                else
                {
                    _EasterEggTrigger = TimeSpan.Zero;
                }
            }
            if (_EasterEggTrigger.TotalSeconds > 5 && _EasterEggEnabled)
            {
                _EasterEggTrigger = TimeSpan.Zero;
                AudioManager.PlayAudio("PickIDParade");
                // Drops coins worth the whole bank from above the top edge, centred at the middle
                // x with a 500-wide spread. They are not temporary, so the shown credit dips and
                // then recovers as they land.
                CreateCoins((int)(long)PalGateway.ActivePal.GetCreditBank(true),new Vector2(MID_X_POSITION, -COIN_HEIGHT),new Vector2(SPAWN_X_RANGE, 0), _VelocityRange);

                AnalyticsManager.LogEvent("EasterEgg-CreditBox");
                EventsService.TriggerEvent(OnCoinChange);
            }

            // Iterates copies because finished groups are removed from the shared list during the
            // loop.
            foreach (var coinsToMoveCollection in _CoinsToMove.ToList())
            {
                var coinsToMove = coinsToMoveCollection.ToList();
                // The first coin stays put as the target. Every other coin moves four times the
                // frame time's share of its remaining gap each frame, so the gap shrinks roughly
                // exponentially.
                var targetPos = coinsToMove.First().GetSpritePosition();

                for (var i = 1; i < coinsToMove.Count; i++)
                {
                    var velocity = targetPos - coinsToMove[i].GetSpritePosition();
                    coinsToMove[i].CoinPosition += velocity * (float) timeSinceLastUpdate.TotalSeconds * COIN_MERGE_SPEED;
                }

                // Merges once every coin is within 15 units of the target. Disposing the ten coins
                // claims ten times their value and the new coin's value is added straight back, so
                // the in-flight total is unchanged: ten 100s become one 1000, spawned 20 units
                // above the first coin.
                if (!coinsToMove.Any(s => (targetPos - s.CoinPosition).Length > MERGE_THRESHOLD))
                {
                    var observedValue = coinsToMove.First().Value * 10;
                    var pos = coinsToMove.First().CoinPosition;
                    pos.Y -= COIN_MERGE_OFFSET;
                    for (var i = 0; i < coinsToMove.Count; i++)
                    {
                        coinsToMoveCollection[i].Dispose();
                    }

                    coinsToMoveCollection.Clear();
                    _CoinsToMove.Remove(coinsToMoveCollection );

                    new Coin(pos, observedValue, _VelocityRange);
                    _CoinCredit += observedValue;
                    EventsService.TriggerEvent(OnCoinChange);
                }
            }
        }

        public override void Dispose()
        {
            if (EventsService.IsEventRegistered(Pal.OnCreditChange))
            {
                EventsService.UnHookEvent(Pal.OnCreditChange, OnCreditChange);
            }

            if (EventsService.IsEventRegistered(OnCoinChange))
            {
                EventsService.UnHookEvent(OnCoinChange, OnCreditChange);
                EventsService.UnDefineEvent(OnCoinChange);
            }

            _Button.Dispose();
            _Button = null;
        }

        /// <summary>
        /// Lets callers start or stop the pull; Update raises the flag again whenever coins are
        /// active.
        /// </summary>
        public void ForceImpulse(bool active)
        {
            _ForceImpulse = active;
        }

        /// <summary>
        /// Bank credit plus temporary credit minus coins still in flight. With 1000 in the bank and
        /// 250 spawned, it shows 750 and climbs back to 1000 as each coin is claimed.
        /// </summary>
        public long GetShownCredit()
        {
            return (long)CurrentCredit + TempCredit - _CoinCredit;
        }

        /// <summary>
        /// Clears temporary credit and marks every temp coin as ordinary. Those coins then become
        /// eligible for merging, and their later claims only reduce the in-flight total.
        /// </summary>
        public void ResetTempCredit()
        {
            _TempCredit = 0;
            foreach (var coin in Coin.GetListOfActiveCoins().Where(s => s.Temp))
            {
                coin.Temp = false;
            }
            EventsService.TriggerEvent(OnCoinChange);
        }
        #region Implementation of Finish Count Up Listners

        public bool CountUpNextCreditChange { get; set; }

        public void OnCreditChange(object obj)
        {
            // With a count-up requested and a printer present, the flag is consumed and the
            // printer animates from the stored credit to the round's pre-gamble win over about
            // three seconds. An Action passed as the event context runs when the count-up
            // finishes. CurrentCredit is not re-read on this path.
            if (CountUpNextCreditChange && (Game.MainScene != null && Game.MainScene.CreditPrinter != null))
            {
                CountUpNextCreditChange = false;
                new TextUpdater(Game.MainScene.CreditPrinter, (long)CurrentCredit,
                    (long)Game.GameController.CurrentRoundModel.PreGambleWin, TimeSpan.FromSeconds(2.981), () =>
                    {
                        if (obj is Action)
                            (obj as Action).Invoke();
                    });
            }
            else
            {
                // Otherwise re-reads the bank and prints the shown credit, which already allows
                // for coins in flight and temporary credit.
                CurrentCredit = PalGateway.ActivePal.GetCreditBank(true);
                if (Game.MainScene != null && Game.MainScene.CreditPrinter != null)
                {
                    Game.MainScene.CreditPrinter.Text = GetShownCredit().ToString();
                }          
            }
        }
        #endregion
    }
}
