/*
 * Help page with two nine-patch panels, placed in the "ChaseFeatureCont" and "SwagBagFeatureCont"
 * containers and cut from one help texture at the same Z layer. Its SetClipper override only
 * stores the bounds that the base constructor passes in.
 */
using Kraken.Core.Graphics.Sprites;
using System.Linq;
using Kraken.Core.Layout;
using Kraken.Core.Assets;
using Kraken.Core.GameLogic;
using Kraken.Core.Graphics.Animation;
using OpenTK;
using Game.Core.GameClasses.Objects;

namespace Game.Core.GameClasses.Objects.HelpPages
{
	internal class FeaturePage : BaseHelpPage
	{
		private NinePatchSprite _npChaseFeat;
		private NinePatchSprite _npSwagBag;
		
		private Vector4 _Clipper;

		public FeaturePage(string xmlRef, Vector4 clipper) :base(xmlRef, clipper)
		{
			_npChaseFeat = new NinePatchSprite( LayoutOrders.GetZValue("Help_Element_1"),
													TextureManager.GetTexture("Graphics/HelpScreen/HELP_9_PATCH.png"),
													Container.GetContainerByName("ChaseFeatureCont"),13,28,13,28){
														Visible = true
													};

			this.AddObjectToScene(_npChaseFeat, null);

			_npSwagBag = new NinePatchSprite( LayoutOrders.GetZValue("Help_Element_1"),
													TextureManager.GetTexture("Graphics/HelpScreen/HELP_9_PATCH.png"),
													Container.GetContainerByName("SwagBagFeatureCont"),13,28,13,28){
														Visible = true
													};
			this.AddObjectToScene(_npSwagBag, null);

			// Runs after both panels are added to the scene, so the bounds stored during base
			// construction reach the page's sprites.
			Clipper();
		}

		

		/// <summary>
		/// The base constructor calls this before the body of this constructor runs, so it records
		/// the bounds instead of touching the sprites.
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
