// Stand-in for NGUI's UIRoot, UIPanel, UIViewport and UIFont: markers the scripts fetch or hold, with
// nothing to lay out or draw here; UIViewport keeps its fullSize. Not NGUI's code; written from the callers.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;
}

public class UIFont : MonoBehaviour
{
}
