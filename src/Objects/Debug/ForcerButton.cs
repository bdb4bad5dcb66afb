/*
 * Debug text button labelled with the name of its BaseForcer, drawn with the debug font and a lit
 * sprite.
 */
using Kraken.Core.Assets;
using Kraken.Core.Graphics.Sprites;
using Game.Core.GameClasses.Objects.Debug.Forcers;
using Kraken.Core.Input;
using Kraken.Core.Layout;

namespace Game.Core.GameClasses.Objects.Debug
{
	public class ForcerButton : TextButton
	{
		public BaseForcer Forcer;
		
		public ForcerButton(Sprite spriteLit, BaseForcer forcer) : base(-1, TextureManager.GetDebugFontAddress(), spriteLit, null, null, null, null, null, null, forcer.GetForcerName())
		{
			this.Forcer = forcer;
		}

		/// <summary>
		/// The label is set only at construction, so call this after the forcer's name changes to
		/// refresh it.
		/// </summary>
		public void UpdateText()
		{
			base.Text = Forcer.GetForcerName();
		}
	}
}
