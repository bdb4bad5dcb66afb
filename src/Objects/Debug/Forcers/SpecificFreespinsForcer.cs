/*
 * Forcer for free-spin rounds, with eight sub-modes. It counts 'S' cells in the target window and
 * the free-spin retriggers, then compares them with the selected mode. ChangeSubForcer cycles the
 * modes, CancelForcer returns to X3_VAULTS, and the label is the mode name.
 */
using System.Linq;

namespace Game.Core.GameClasses.Objects.Debug.Forcers
{
    public class SpecificFreespinsForcer : BaseForcer
    {
        public enum FreespinsType
        {
            X3_VAULTS,
            X4_VAULTS,
            X5_VAULTS,
            X3_VAULTS_WITH_RETRIGGER,
            X4_VAULTS_WITH_RETRIGGER,
            X5_VAULTS_WITH_RETRIGGER,
            LOSING_FREESPINS,
            ANY_FREESPINS
        }

        private FreespinsType _CurrentType;

        public SpecificFreespinsForcer(ForcerController.ForceType forcerType) : base(forcerType)
        {
        }

        public override void Initialise()
        {
            base.Initialise();
            _CurrentType = FreespinsType.X3_VAULTS;
        }

        public override bool IsGameValid()
        {
            if(!Game.GameController.CurrentRoundModel.FreeSpinsTriggered())
            {
                return false;
            }

            // Adds up the 'S' characters in each element of the target window; elements "SAB",
            // "CSS" and "DEF" give 3.
            int vaultCount = Game.GameController.CurrentRoundModel.GetTargetWindow().Sum(c => c.Count(c1 => c1 == 'S'));
            int retriggerCount = Game.GameController.CurrentRoundModel.CurrentSpin.FreeSpinsData.Retriggers;

            // The plain count modes do not require zero retriggers, so a round with 3 'S' cells
            // and a retrigger matches both X3_VAULTS and X3_VAULTS_WITH_RETRIGGER.
            switch (_CurrentType)
            {
                case FreespinsType.X3_VAULTS:
                    return vaultCount == 3;
                case FreespinsType.X4_VAULTS:
                    return vaultCount == 4;
                case FreespinsType.X5_VAULTS:
                    return vaultCount == 5;
                case FreespinsType.X3_VAULTS_WITH_RETRIGGER:
                    return vaultCount == 3 && retriggerCount > 0;
                case FreespinsType.X4_VAULTS_WITH_RETRIGGER:
                    return vaultCount == 4 && retriggerCount > 0;
                case FreespinsType.X5_VAULTS_WITH_RETRIGGER:
                    return vaultCount == 5 && retriggerCount > 0;
                case FreespinsType.LOSING_FREESPINS:
                    // Uses the round's pre-gamble win, not the current spin's, so the whole
                    // free-spin round must pay nothing.
                    return Game.GameController.CurrentRoundModel.PreGambleWin == (Kraken.Core.Platform.Currency)0L;
                case FreespinsType.ANY_FREESPINS:
                    return true;
                default:
                    return false;
            }
        }

        public override void ChangeSubForcer()
        {
            base.ChangeSubForcer();

            // Cycles through all eight modes, and ANY_FREESPINS wraps back to X3_VAULTS.
            _CurrentType = (FreespinsType)((int)_CurrentType + 1);
            if (_CurrentType > FreespinsType.ANY_FREESPINS)
            {
                _CurrentType = FreespinsType.X3_VAULTS;
            }
        }

        public override void CancelForcer()
        {
            base.CancelForcer();
            _CurrentType = FreespinsType.X3_VAULTS;
        }

        public override string GetForcerName()
        {
            return _CurrentType.ToString().Replace('_', ' ');
        }
    }
}
