// Stand-in for the Kraken engine's state machine (not available here); only what src/ calls.
// Each frame the current state updates; once it has a next state and reports IsComplete, it exits
// and the next state is entered.
using System;
using System.Collections.Generic;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;

namespace Kraken.Core.GameLogic.States
{
    public abstract class GameState : Kraken.Core.Object
    {
        private GameState _NextState;
        private bool _Exited = true;

        public string StateName { get; }

        protected GameState(string name)
        {
            StateName = name;
        }

        protected virtual void OnEnter() { }

        protected virtual void OnExit() { }

        public virtual void Update(TimeSpan timeSinceUpdate) { }

        public virtual bool IsComplete() => true;

        /// <summary>The state to go to once this one is complete; a later call replaces an earlier one.</summary>
        public void SetNextGameState(GameState next)
        {
            if (_Exited)
            {
                return;
            }
            _NextState = next;
        }

        public virtual GameState GetNextGameState() => _NextState;

        protected bool IsGameStateActive() => GameStateService.IsGameStateActive(this);

        internal void Enter()
        {
            _NextState = null;
            _Exited = false;
            OnEnter();
        }

        internal void Exit()
        {
            _Exited = true;
            OnExit();
        }
    }

    public static class GameStates
    {
        public static bool DebugLogVerbose { get; set; }
    }

    public static class GameStateService
    {
        public static GameState CurrentState { get; private set; }

        /// <summary>Switches at once: the current state exits and the given one is entered.</summary>
        public static void StartState(GameState state)
        {
            var old = CurrentState;
            CurrentState = state;
            old?.Exit();
            if (GameStates.DebugLogVerbose)
            {
                Console.WriteLine("state: " + state.StateName);
            }
            state.Enter();
        }

        public static bool IsGameStateActive(GameState state)
        {
            return state != null && CurrentState == state;
        }

        internal static void Step(TimeSpan dt)
        {
            var current = CurrentState;
            if (current == null)
            {
                return;
            }
            current.Update(dt);
            if (current != CurrentState)
            {
                return;
            }
            var next = current.GetNextGameState();
            if (next != null && current.IsComplete())
            {
                StartState(next);
            }
        }
    }
}

namespace Kraken.Core.GameLogic.States.BuiltIn
{
    /// <summary>
    /// Fades one list of scenes out and another in over the given time, then makes the target state
    /// current.
    /// </summary>
    public class Fader : GameState
    {
        private readonly GameState _To;
        private readonly TimeSpan _Time;
        private readonly List<Scene> _FadeOut;
        private readonly List<Scene> _FadeIn;
        private TimeSpan _Elapsed;

        public Fader(GameState from, GameState to, TimeSpan time, List<Scene> fadeOut, List<Scene> fadeIn, float delay = 0f, int layer = 0)
            : base("Fader")
        {
            _To = to;
            _Time = time;
            _FadeOut = fadeOut ?? new List<Scene>();
            _FadeIn = fadeIn ?? new List<Scene>();
        }

        protected override void OnEnter()
        {
            _Elapsed = TimeSpan.Zero;
            foreach (var scene in _FadeIn)
            {
                scene.Visible = true;
            }
            if (_FadeOut.Count > 0)
            {
                AnimationController.AddAlphaAction(new List<IAlphable>(_FadeOut), 1f, 0f, (float)_Time.TotalSeconds);
            }
            if (_FadeIn.Count > 0)
            {
                AnimationController.AddAlphaAction(new List<IAlphable>(_FadeIn), 0f, 1f, (float)_Time.TotalSeconds);
            }
            SetNextGameState(_To);
        }

        public override void Update(TimeSpan timeSinceUpdate)
        {
            _Elapsed += timeSinceUpdate;
        }

        public override bool IsComplete() => _Elapsed >= _Time;

        protected override void OnExit()
        {
            foreach (var scene in _FadeOut)
            {
                scene.Visible = false;
            }
        }
    }
}
