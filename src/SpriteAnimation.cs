using UnityEngine;

/// <summary>
/// A multi-frame sprite. It draws on its own SpriteRenderer or, when it has none, on its parent's.
/// Its name is its object's name.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
	public Sprite[] frames;
	public float framesPerSecond = 25;
	public bool loop;

	public bool isPlaying { get; private set; }
	public int currentFrame { get; private set; }
	public int length { get { return frames.Length; } }

	float playTime;
	SpriteRenderer spriteRenderer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer == null && transform.parent != null)
			spriteRenderer = transform.parent.GetComponent<SpriteRenderer>();
	}

	public void Play()
	{
		playTime = 0;
		isPlaying = true;
		ShowFrame(0);
	}

	public void SelectFrame(int frame)
	{
		isPlaying = false;
		ShowFrame(frame);
	}

	void Update()
	{
		if (!isPlaying)
			return;
		playTime += Time.deltaTime;
		int frame = Mathf.FloorToInt(playTime * framesPerSecond);
		if (frame >= length)
		{
			if (loop)
			{
				frame %= length;
			}
			else
			{
				frame = length - 1;
				isPlaying = false;
			}
		}
		ShowFrame(frame);
	}

	void ShowFrame(int frame)
	{
		currentFrame = frame;
		if (spriteRenderer != null)
			spriteRenderer.sprite = frames[frame];
	}
}
