// Stand-in for EZ GUI (Above and Beyond Software's sprite and GUI kit for Unity): the components that the scripts
// call. There being no art, an animation runs for a fixed placeholder time.
using UnityEngine;

public class UVAnimation
{
	public int index;
}

public class PackedSprite : MonoBehaviour
{
	public const float placeholderAnimLength = 0.5f;
	[SerializeField] int _curAnimIndex;
	double _animEnd;

	public int CurAnimIndex { get { return _curAnimIndex; } }

	public void PlayAnim(int index)
	{
		_curAnimIndex = index;
		_animEnd = EngineHost.time + placeholderAnimLength;
	}

	public UVAnimation GetCurAnim()
	{
		// Builds a new object on each call; EZ GUI returns the stored animation.
		UVAnimation anim = new UVAnimation();
		anim.index = _curAnimIndex;
		return anim;
	}

	public bool IsAnimating() { return EngineHost.time < _animEnd; }
}

public class SpriteText : MonoBehaviour
{
	[SerializeField] string _text = string.Empty;

	public string Text { get { return _text; } set { _text = value; } }
}

public class UITextField : MonoBehaviour
{
	[SerializeField] string _text = string.Empty;

	public string Text { get { return _text; } set { _text = value; } }
}

public class UISlider : MonoBehaviour
{
	public float defaultValue;
	[SerializeField] float _value;

	public float Value { get { return _value; } set { _value = value; } }
}
