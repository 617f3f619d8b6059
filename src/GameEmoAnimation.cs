using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Very simple sprite animation. Attach to a sprite and specify a common prefix such as "walk".
/// All sprites with names starting with the specified prefix will be added, alphabetically.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/GameEmoAnimation")]
[RequireComponent(typeof(UISprite))]
public class GameEmoAnimation : MonoBehaviour
{
    public int maxFrame = 70;
	int frameCount = 0;
    public int mFPS = 30;
	
    public delegate void AnimationDone(int index);
    public AnimationDone animationDone;

	/// <summary>
	/// The common prefix for the frames in the animation
	/// </summary>
	public string mPrefix = string.Empty;
	
	/// <summary>
	/// Whether the animation will loop or not
	/// </summary>
	
	public	bool   mLoop = true;
	public	int    seatPos = -1;
	// Cached and saved values.
	UISprite mSprite;
	float	 mDelta  = 0;
	bool	 mActive = true;
	List<string> mSpriteNames = new List<string>();
    int mIndex = 0;
	
	/// <summary>
	/// Number of frames in the animation.
	/// </summary>
	
	public int frames { get { return mSpriteNames.Count; } }
	
	/// <summary>
	/// Frames per second is an obvious thing.
	/// </summary>
	
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	
	/// <summary>
	/// Change the prefix used for animation.
	/// </summary>
	
	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}
	
	/// <summary>
	/// Make the animation loop or not.
	/// </summary>
	
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	
	/// <summary>
	/// Whether the animation is currently playing.
	/// </summary>
	
	public bool isPlaying { get { return mActive; } }
	
	/// <summary>
	/// Rebuild the sprite list first thing.
	/// </summary>
	
	void Start ()
	{
		RebuildSpriteList();
	}
	
	void Update ()
	{		
		// Plays only in play mode, with more than one frame and a positive FPS.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
		{
			mDelta += Time.deltaTime;
			float rate = 1f / mFPS;
			
			// At most one frame advances per Update, and any leftover time carries over. At 30 FPS
			// each frame needs about 0.033 s.
			if (rate < mDelta)
            {
				++frameCount;
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				
				// After the last frame the index wraps to 0. Unless looping, playback stops and
				// the sprite keeps the last frame shown.
				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					mActive = loop;
				}
				
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					mSprite.MakePixelPerfect();
				}

                // frameCount is never reset and counts every advance across loops, so at 30 FPS
                // this fires after about 2.3 s. animationDone is called unchecked, so initListener
                // must run first.
                if (frameCount >= 70)
                {
                    animationDone(seatPos);
                }
			}
		}
	}
	
	/// <summary>
	/// Rebuild the sprite list after changing the sprite name.
	/// </summary>
	
	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
		{
			List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UIAtlas.Sprite sprite = sprites[i];

                // An empty prefix takes every sprite in the atlas. The names are sorted as
                // strings, so frame numbers need equal width to play in order.
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			mSpriteNames.Sort();
		}
	}
	
	/// <summary>
	/// Reset the animation to the beginning.
	/// </summary>

	public void Reset ()
	{
		mActive = true;
		mIndex = 0;
	}

    /// <summary>
    /// Binds the completion callback and the seat it reports back to the manager.
    /// </summary>
    public void initListener(GameEmoManager gameEmoManager, int posIndex) 
    {
        seatPos = posIndex;
        animationDone = gameEmoManager.emoAnimationDone;
    }
}
