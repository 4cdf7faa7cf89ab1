// Stand-in for the SpriteStudio animation player: holds the animation it is given; nothing is drawn.
using UnityEngine;

public class SsSprite : MonoBehaviour {
	Object animation;

	/// <summary>The animation being played; a placeholder prefab's own animation is the prefab itself.</summary>
	public Object Animation {
		get { return animation ?? gameObject; }
		set { animation = value; }
	}
}
