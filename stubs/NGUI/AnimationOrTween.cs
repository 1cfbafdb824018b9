// Stand-in for NGUI's AnimationOrTween enums: which way a clip plays, whether a disabled target is
// enabled first, and when the target is disabled afterwards. Not NGUI's code; written from the callers.

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

	public enum EnableCondition { DoNothing, EnableThenPlay, IgnoreDisabledState }

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}
