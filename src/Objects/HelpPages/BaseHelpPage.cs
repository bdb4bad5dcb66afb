/*
 * Base help-page scene that finds its container by the XML reference plus "_Cont" and turns on
 * clipping for its sprites. The constructor calls the virtual SetClipper, so a subclass override
 * runs before that subclass's own constructor body.
 */
using Kraken.Core.Layout;
using Kraken.Core.GameLogic;
using OpenTK;
using System;
using Kraken.Core.Interfaces;
using Kraken.Core.Graphics.Sprites;
using System.Linq;

namespace Game.Core.GameClasses.Objects.HelpPages
{
	internal class BaseHelpPage : Scene
	{
		public readonly Container PageContainer;
		public BaseHelpPage(string xmlRef, Vector4 clipper) : base(xmlRef)
		{
			PageContainer = Container.GetContainerByName(String.Format("{0}_Cont", xmlRef));
			
			if (PageContainer == null)
			{
				throw new NullReferenceException("Base Help Page Container Is Null");
			}

			SetClipper(clipper);

			Visible = true;
		}
		
		public override void Update(TimeSpan timeSinceLastUpdate)
		{

		}

		public virtual void SetClipper(Vector4 clipperBounds)
		{
			// Gives every Sprite in the scene's object table the same bounds and enables clipping;
			// objects of other types are skipped.
			foreach (var sprite in _SceneDescriptorGameObjectReference.Values.OfType<Sprite>())
			{
				sprite.SetClipperBounds(clipperBounds);
				sprite.SetClipperState(true);
			}
		}
	}
}
