/*
 * Forcer for progressive rounds, with a sub-mode naming the progressive to require. It rejects
 * rounds with no progressive triggered, then compares the type won with the selected colour.
 * ChangeSubForcer cycles GREEN, RED, GOLD and ANY, CancelForcer returns to GREEN, and the label
 * adds " Progressive" to the mode name.
 */
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Models;
using Kraken.Core.Input;
using OpenTK.Input;

namespace Game.Core.GameClasses.Objects.Debug.Forcers
{
    public class SpecificProgressiveForcer : BaseForcer
    {
        public enum ProgressiveType
        {
            GREEN,
            RED,
            GOLD,
            ANY
        }

        private ProgressiveType _CurrentType;

        public SpecificProgressiveForcer(ForcerController.ForceType forcerType) : base(forcerType)
        {
        }

        public override void Initialise()
        {
            base.Initialise();
            _CurrentType = ProgressiveType.GREEN;
        }

        public override bool IsGameValid()
        {
            if(!Game.GameController.CurrentRoundModel.ProgressiveTriggered())
            {
                return false;
            }

            // The local enum is matched case by case against ProgressiveData.ProgressiveType,
            // while ANY accepts whichever type was won.
            ProgressiveData.ProgressiveType type = Game.GameController.CurrentRoundModel.GetProgressiveTypeWon();

            switch (_CurrentType)
            {
                case ProgressiveType.GREEN:
                    return type == ProgressiveData.ProgressiveType.GREEN;
                case ProgressiveType.RED:
                    return type == ProgressiveData.ProgressiveType.RED;
                case ProgressiveType.GOLD:
                    return type == ProgressiveData.ProgressiveType.GOLD;
                case ProgressiveType.ANY:
                    return true;

            }

            return false;
        }

        public override void ChangeSubForcer()
        {
            base.ChangeSubForcer();

            // After ANY (3) the value passes the last mode and wraps to GREEN.
            _CurrentType = (ProgressiveType)((int)_CurrentType + 1);
            if (_CurrentType > ProgressiveType.ANY)
            {
                _CurrentType = ProgressiveType.GREEN;
            }
        }

        public override void CancelForcer()
        {
            base.CancelForcer();
            _CurrentType = ProgressiveType.GREEN;
        }

        public override string GetForcerName()
        {
            // For example, GOLD gives "GOLD Progressive".
            return _CurrentType.ToString().Replace('_', ' ') + " Progressive";
        }
    }
}
