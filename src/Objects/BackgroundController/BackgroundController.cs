/*
 * Drives the animated city backdrop. The constructor collects numbered light and building sprites
 * from the main scene. Update then runs two independent timers: one flips a random light every
 * half second, and the other launches a random vehicle set every eight seconds. EnterFreespins and
 * ExitFreespins crossfade the normal and free-spins buildings and flip the free-spins flag on each
 * registered vehicle. Vehicles add themselves to the static ActiveVehicles list when constructed
 * and leave it on Dispose, so the controller reaches vehicles it never stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Scenes;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Events;

namespace Game.Core.GameClasses.Objects.BackgroundController
{
    class BackgroundController : GameObject
    {
        /// <summary>
        /// Static mode flag: EnterFreespins sets it true, ExitFreespins sets it false, and every
        /// new controller resets it to false.
        /// </summary>
        public static bool IN_FREESPINS;

        private readonly SMainScene _MainScene;

        private readonly List<Sprite> _Lights;

        readonly TimeSpan _SwitchLightsOnOff = TimeSpan.FromSeconds(0.5);
        private TimeSpan _CurrentTime;
        /// <summary>
        /// Despite their names, these two fields hold the time at which the next switch is due.
        /// Both start at zero, so the first Update with positive elapsed time fires both actions at
        /// once.
        /// </summary>
        private TimeSpan _LastTimeLightsSwitched;

        private readonly TimeSpan _TimeBetweenSendingVehicles = TimeSpan.FromSeconds(8);
        private TimeSpan _LastTimeVehilces;

        private List<Sprite> NormalBuildings;
        private List<Sprite> FreespinsBuildings;

        /// <summary>
        /// Filled by the BackgroundVehicle constructor and emptied by its Dispose.
        /// </summary>
        public static List<BackgroundVehicle> ActiveVehicles = new List<BackgroundVehicle>();

        public BackgroundController(SMainScene mainScene)
            : base(true, false)
        {
            IN_FREESPINS = false;
            _MainScene = mainScene;


            _Lights = new List<Sprite>();


            Sprite nextLight;
            int index = 0;
            // Probes Light0, Light1 and onward until the scene returns null for a name. Each light
            // found starts randomly on or off, because Next(2) gives 0 or 1.
            do
            {
                nextLight = (Sprite)GetObjectFromScene(string.Format("Light{0}", index++));
                if (nextLight != null)
                {
                    nextLight.Visible = Convert.ToBoolean(Game.Random.Next(2));
                    _Lights.Add(nextLight);
                }
            } while (nextLight != null);


            NormalBuildings = new List<Sprite>();
            FreespinsBuildings = new List<Sprite>();

            Sprite nextBuilding;
            Sprite nextFSBuilding;
            index = 0;
            // Looks up BuildingN and FSBuildingN at the same index and continues only while both
            // are found. Normal buildings start opaque, and free-spins ones start at alpha 0 but
            // visible, so switching between them needs only an alpha fade.
            do
            {
                nextBuilding = (Sprite)GetObjectFromScene(string.Format("Building{0}", index));
                if (nextBuilding != null)
                {
                    nextBuilding.Alpha = 1;
                    nextBuilding.Visible = true;
                    NormalBuildings.Add(nextBuilding);
                }

                nextFSBuilding = (Sprite)GetObjectFromScene(string.Format("FSBuilding{0}", index));
                if (nextFSBuilding != null)
                {
                    nextFSBuilding.Alpha = 0;
                    nextFSBuilding.Visible = true;
                    FreespinsBuildings.Add(nextFSBuilding);
                }
                index++;
            } while (nextBuilding != null && nextFSBuilding != null);


            _CurrentTime = TimeSpan.Zero;
        }

        protected Kraken.Core.Object GetObjectFromScene(string name)
        {
            return _MainScene.GetObjectFromScene(name);
        }

        public override void Update(TimeSpan timeSinceLastUpdate)
        {
            _CurrentTime += timeSinceLastUpdate;

            if (_CurrentTime > _LastTimeLightsSwitched)
            {
                // Schedules the next toggle 0.5 s after the current time. A long frame still
                // produces only one toggle, with no catch-up.
                _LastTimeLightsSwitched = _CurrentTime + _SwitchLightsOnOff;
                SwapLights();
            }

            if (_CurrentTime > _LastTimeVehilces)
            {
                _LastTimeVehilces = _CurrentTime + _TimeBetweenSendingVehicles;
                SendVehicles();
            }
        }

        protected void SwapLights()
        {
            Sprite randomLight = Game.Random.GetFromCollection(_Lights);

            randomLight.Visible = !randomLight.Visible;
        }

        protected void SendVehicles()
        {
            // Next(10) yields 0 to 9. Cases 0 to 7 each have a 1 in 10 chance, and 8 or 9 send
            // nothing this round. Cases 1/3 and 2/4 differ only in the bool passed to Move.
            // Helicopters get Next(20) + 20, a value from 20 to 39.
            switch (Game.Random.Next(10))
            {
                case 0:
                    new Helicopter().Move(Game.Random.Next(20) + 20);
                    break;
                case 1:
                    new CopCar().Move(true, 4f);
                    break;
                case 2:
                    new RobberVan().Move(true, 4f);
                    break;
                case 3:
                    new CopCar().Move(false, 4f);
                    break;
                case 4:
                    new RobberVan().Move(false, 4f);
                    break;
                case 5:
                    new RobberVan().Move(true, 4f);
                    // The follower cop car is scheduled 200 to 1199 ms later through
                    // TimedCallback, and the callback object is not kept anywhere.
                    TimedCallback twoSecondWait = new TimedCallback(
                        TimeSpan.FromMilliseconds(Game.Random.Next(1000) + 200),
                        () => new CopCar().Move(true, 4f)
                        );
                    break;
                case 6:
                    new RobberVan().Move(false, 4f);
                    TimedCallback twoSecondWait2 = new TimedCallback(
                        TimeSpan.FromMilliseconds(Game.Random.Next(1000) + 200),
                        () => new CopCar().Move(false, 4f)
                        );
                    break;
                case 7:
                    new RobberVan().Move(true, 4f);
                    TimedCallback twoSecondWait3 = new TimedCallback(
                        TimeSpan.FromMilliseconds(Game.Random.Next(1000) + 200),
                        () => new CopCar().Move(true, 4f)
                        );
                    // The helicopter is scheduled 600 to 1599 ms after the van, so it can come
                    // before or after the cop car.
                    TimedCallback twoSecondWait4 = new TimedCallback(
                        TimeSpan.FromMilliseconds(Game.Random.Next(1000) + 600),
                        () => new Helicopter().Move(Game.Random.Next(20) + 20)
                        );
                    break;
            }
        }

        public void EnterFreespins(float fadeSeconds)
        {
            IN_FREESPINS = true;
            // Crossfades over fadeSeconds: normal buildings go from alpha 1 to 0 while free-spins
            // buildings go from 0 to 1. OfType narrows the sprites to IAlphable for
            // AddAlphaAction, and setting FreespinsActive below makes each live vehicle call
            // UpdateTextures.
            AnimationController.AddAlphaAction(NormalBuildings.OfType<Kraken.Core.Interfaces.IAlphable>().ToList(), 1f, 0f, fadeSeconds);
            AnimationController.AddAlphaAction(FreespinsBuildings.OfType<Kraken.Core.Interfaces.IAlphable>().ToList(), 0f, 1f, fadeSeconds);
            foreach (var aBackgroundVehicle in ActiveVehicles)
            {
                aBackgroundVehicle.FreespinsActive = true;
            }
        }

        public void ExitFreespins(float fadeSeconds)
        {
            IN_FREESPINS = false;
            AnimationController.AddAlphaAction(FreespinsBuildings.OfType<Kraken.Core.Interfaces.IAlphable>().ToList(), 1f, 0f, fadeSeconds);
            AnimationController.AddAlphaAction(NormalBuildings.OfType<Kraken.Core.Interfaces.IAlphable>().ToList(), 0f, 1f, fadeSeconds);
            foreach (var aBackgroundVehicle in ActiveVehicles)
            {
                aBackgroundVehicle.FreespinsActive = false;
            }
        }

    }

    public abstract class BackgroundVehicle : Sprite, IEquatable<BackgroundVehicle>
    {
        /// <summary>
        /// Shared counter that gives each vehicle a sequential ID in construction order: 0, 1, 2
        /// and so on.
        /// </summary>
        private static int _ID;
        public readonly int ID;
        private bool _FreespinsActive;
        public bool FreespinsActive {
            get { return _FreespinsActive; }
            // Every assignment calls UpdateTextures, even when the value is unchanged.
            set
            {
                _FreespinsActive = value;
                UpdateTextures(value);
            }
        }

        protected abstract void UpdateTextures(bool freespins);
        protected BackgroundVehicle(Kraken.Core.Assets.Texture texture) : base(texture, 0f, 0f, true)
        {
            ID = _ID++;
            // Self-registration is what lets BackgroundController reach vehicles that SendVehicles
            // creates with a bare new.
            BackgroundController.ActiveVehicles.Add(this);
        }

        /// <summary>
        /// Identity is by ID. List.Remove in Dispose uses this IEquatable implementation to find
        /// the entry.
        /// </summary>
        public bool Equals(BackgroundVehicle other)
        {
            return other.ID == ID;
        }

        public override void Dispose()
        {
            BackgroundController.ActiveVehicles.Remove(this);
            base.Dispose();
        }
    }

}
