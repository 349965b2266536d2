using UnityEngine;

/// <summary>
/// Switches between the named animations of one sprite; only the current one's object is active.
/// </summary>
public class SpriteAnimationManager : MonoBehaviour
{
	public SpriteAnimation[] animations;

	public SpriteAnimation currentAnimation { get; private set; }

	/// <summary>
	/// Plays the animation with that name. Asking again for the current one leaves it running and only takes the new loop flag.
	/// </summary>
	public void Play(string animationName, bool loop = false)
	{
		if (currentAnimation != null && currentAnimation.name == animationName)
		{
			currentAnimation.loop = loop;
			return;
		}

		SpriteAnimation next = null;
		foreach (SpriteAnimation animation in animations)
			if (animation.name == animationName)
				next = animation;
		if (next == null)
		{
			Debug.LogError("No animation " + animationName + " on " + name);
			return;
		}

		if (currentAnimation != null)
			currentAnimation.gameObject.SetActive(false);
		currentAnimation = next;
		next.gameObject.SetActive(true);
		next.loop = loop;
		next.Play();
	}
}
