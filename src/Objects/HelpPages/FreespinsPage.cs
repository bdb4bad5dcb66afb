/*
 * Help page that adds one nine-patch panel in the "BotNinePatch" container. It then clips the
 * page's sprites to the bounds that the base constructor passed to the overridden SetClipper.
 */
using System.Linq;
using Kraken.Core.Assets;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using OpenTK;
using Game.Core.GameClasses.Objects;
using Kraken.Core.GameLogic;

namespace Game.Core.GameClasses.Objects.HelpPages
{
	internal class FreespinsPage : BaseHelpPage
	{

		public FreespinsPage(string xmlRef, Vector4 clipper) :base(xmlRef, clipper)
		{

            this._BotRobNinePatch = new NinePatchSprite( LayoutOrders.GetZValue("Help_Element_1"),
													TextureManager.GetTexture("Graphics/HelpScreen/HELP_9_PATCH.png"),
													Container.GetContainerByName("BotNinePatch"),13,28,13,28){
														Visible = true
													};
			this.AddObjectToScene(this._BotRobNinePatch, null);

            Clipper();
        }

        private NinePatchSprite _BotRobNinePatch;
		private Vector4 _Clipper;

		/// <summary>
		/// Only records the bounds; the sprites change only when Clipper runs at the end of the
		/// constructor.
		/// </summary>
		public override void SetClipper(Vector4 clipperBounds)
		{
			_Clipper = clipperBounds;
		}		

		private void Clipper()
		{
			foreach (var sprite in this._SceneDescriptorGameObjectReference.Values.OfType<Sprite>())
			{
				sprite.SetClipperBounds(_Clipper);
				sprite.SetClipperState(true);
			}

		}

		
	}
}
