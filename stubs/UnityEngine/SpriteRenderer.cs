// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		// The sprite's size at 100 pixels a unit, times the scale.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / 100f, sprite.rect.height / 100f, 0f);
				return new Bounds(transform.position, Vector3.Scale(s, transform.lossy));
			}
		}
	}
}
