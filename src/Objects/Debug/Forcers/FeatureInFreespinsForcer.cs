/*
 * Forcer with three sub-modes. It accepts a round only when free spins were triggered and at least
 * one of those free spins triggered the selected feature. ChangeSubForcer cycles the sub-mode,
 * CancelForcer returns it to the first, and the displayed name is the sub-mode's own.
 */
using System.Linq;

namespace Game.Core.GameClasses.Objects.Debug.Forcers
{
	internal class FeatureInFreespinsForcer : BaseForcer
	{
		public enum FeatureType
		{
			VAULTS_IN_FREESPINS,
			BOARD_IN_FREESPINS,
			PROGRESSIVE_IN_FREESPINS
		}
		private FeatureType _CurrentType;
		
		public FeatureInFreespinsForcer(ForcerController.ForceType forcerType) : base(forcerType)
	    {
		}

		public override void Initialise()
		{
			base.Initialise();
			_CurrentType = FeatureType.VAULTS_IN_FREESPINS;
		}

        public override void ChangeSubForcer()
        {
            base.ChangeSubForcer();

	        // Steps through the modes; from PROGRESSIVE_IN_FREESPINS (2) the value becomes 3,
	        // which is past the last mode, so it wraps back to VAULTS_IN_FREESPINS.
	        _CurrentType = (FeatureType)((int)_CurrentType + 1);
            if (_CurrentType > FeatureType.PROGRESSIVE_IN_FREESPINS)
            {
                _CurrentType = FeatureType.VAULTS_IN_FREESPINS;
            }
        }

        public override void CancelForcer()
        {
            base.CancelForcer();
            _CurrentType = FeatureType.VAULTS_IN_FREESPINS;
        }

        public override bool IsGameValid()
        {
			// Rounds without free spins are rejected before the free-spin list is read.
			if(!Game.GameController.CurrentRoundModel.FreeSpinsTriggered())
			{
				return false;
			}

            switch (_CurrentType)
			{
				case FeatureType.BOARD_IN_FREESPINS:
					return Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.Spins.Any(s => s.BoardTriggered);
				case FeatureType.VAULTS_IN_FREESPINS:
					// This mode looks for a spin inside free spins that itself triggered free
					// spins.
					return Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.Spins.Any(s => s.FreeSpinsTriggered);
				case FeatureType.PROGRESSIVE_IN_FREESPINS:
					return Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.Spins.Any(s => s.ProgressiveTriggered);
			}

			return false;
        }

        public override string GetForcerName()
        {
            // Leaves out the ForceType, so the label reads, for example, "BOARD IN FREESPINS".
            return _CurrentType.ToString().Replace('_', ' ');
        }
    }
}
