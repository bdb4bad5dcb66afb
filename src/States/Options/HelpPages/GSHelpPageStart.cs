/*
 * Starts the help page: it reports the Help analytics state, creates the help scene and names
 * GSHelpPageOpen as the next state.
 */
using Game.Core.GameClasses.Scenes;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Platform.Analytics;

namespace Game.Core.GameClasses.States.Options.HelpPages
{
    public class GSHelpPageStart : TemplateState<GSHelpPageStart>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = this.StateName;

            AnalyticsManager.SetGameState("Help");

            this.SetNextGameState(GSHelpPageOpen.Instance);
            Game.HelpScene = new SHelpScene();
        }

        public override bool IsComplete()
        {
            // Completes only once the new help scene exists and reports its paytable open.
            return Game.HelpScene != null && Game.HelpScene.PaytableOpen;
        }
    }
}
