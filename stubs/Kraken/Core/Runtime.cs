// Stand-in for the Kraken engine's frame loop (not available here): game time, timers, animation
// actions, updateable objects, physics and the state machine, advanced one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Interfaces;

namespace Kraken.Core
{
    internal static class Runtime
    {
        public static TimeSpan Now = TimeSpan.Zero;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<TimedCallback> Timers = new List<TimedCallback>();
        public static readonly List<TAction> Actions = new List<TAction>();
        public static readonly List<IUpdateable> Updateables = new List<IUpdateable>();
        public static readonly List<GameLogic.Physics.PhysicsSystem> Physics = new List<GameLogic.Physics.PhysicsSystem>();

        public static void Frame(TimeSpan dt)
        {
            GameCore.Lock();
            try
            {
                Now += dt;
                foreach (var timer in Timers.ToList())
                {
                    timer.Tick(Now);
                }
                Timers.RemoveAll(t => t.IsComplete());

                foreach (var action in Actions.ToList())
                {
                    if (action.Step(dt))
                    {
                        Actions.Remove(action);
                    }
                }

                foreach (var updateable in Updateables.ToList())
                {
                    if (updateable.CanUpdate())
                    {
                        updateable.Update(dt);
                    }
                }

                foreach (var gameObject in Objects.ToList())
                {
                    if (!gameObject.IsDisposed())
                    {
                        gameObject.Update(dt);
                    }
                }

                foreach (var physics in Physics.ToList())
                {
                    physics.GetWorld().Step((float)dt.TotalSeconds);
                }

                GameStateService.Step(dt);
            }
            finally
            {
                GameCore.UnLock();
            }
        }
    }
}
