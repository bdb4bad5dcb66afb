/*
 * Forcer for board-feature rounds, chosen by how many 'R' cells the target window holds. It
 * rejects rounds where the board did not trigger, then compares the count with the selected mode.
 * ChangeSubForcer cycles the four modes, CancelForcer returns to ROBBER_X3, and the label is the
 * mode name.
 */
using System.Linq;

namespace Game.Core.GameClasses.Objects.Debug.Forcers
{
    public class SpecificRobberForcer : BaseForcer
    {
        public enum RobberType
        {
            ROBBER_X3,
            ROBBER_X4,
            ROBBER_X5,
            ROBBER_ANY
        }

        private RobberType _CurrentType;

        public SpecificRobberForcer(ForcerController.ForceType forcerType) : base(forcerType)
        {
        }

        public override void Initialise()
        {
            base.Initialise();
            _CurrentType = RobberType.ROBBER_X3;
        }

        public override bool IsGameValid()
        {
            if(!Game.GameController.CurrentRoundModel.BoardTriggered())
            {
                return false;
            }

            // Totals the 'R' characters across the target window's elements in the same way the
            // free-spins forcer counts 'S'.
            int robberCount = Game.GameController.CurrentRoundModel.GetTargetWindow().Sum((c) => c.Count(c1 => c1 == 'R'));

            // Counts other than 3, 4 or 5 are accepted only by ROBBER_ANY.
            switch (_CurrentType)
            {
                case RobberType.ROBBER_X3:
                    return robberCount == 3;
                case RobberType.ROBBER_X4:
                    return robberCount == 4;
                case RobberType.ROBBER_X5:
                    return robberCount == 5;
                case RobberType.ROBBER_ANY:
                    return true;
            }

            return false;
        }

        public override void ChangeSubForcer()
        {
            base.ChangeSubForcer();

            // After ROBBER_ANY the value passes the last mode and wraps to ROBBER_X3.
            _CurrentType = (RobberType)((int) _CurrentType + 1);
            if(_CurrentType > RobberType.ROBBER_ANY)
            {
                _CurrentType = RobberType.ROBBER_X3;
            }
        }

        public override void CancelForcer()
        {
            base.CancelForcer();
            _CurrentType = RobberType.ROBBER_X3;
        }

        public override string GetForcerName()
        {
            return _CurrentType.ToString().Replace('_', ' ');
        }
    }
}
