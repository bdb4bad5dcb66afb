/*
 * Gives each state type one lazily created instance through Instance. Leaving the state disposes
 * it and clears that instance, so the next Instance call builds a fresh object with default
 * fields.
 */
using System;
using Kraken.Core.GameLogic.States;

namespace Game.Core.GameClasses.States
{
	public class TemplateState<T> : GameState where T : GameState
	{
		private static T _Singleton;

		public static T Instance
		{
			get
			{
				T singleton = _Singleton;
				if (singleton == null)
				{
					singleton = Activator.CreateInstance(typeof(T)) as T;
					_Singleton = singleton;
				}
				return singleton;
			}
		}

		protected TemplateState() : base(typeof(T).Name)
		{

		}

		protected override void OnEnter() { }

		protected override void OnExit()
		{
			Dispose();
		}

		public static bool Exists()
		{
			return _Singleton != null;
		}

		public override void Dispose()
		{
			_Singleton = default(T);
			base.Dispose();
		}
	}
}
