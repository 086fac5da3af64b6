// Stands in for frame8's ScrollbarFixer8: a component that keeps a scrollbar in step with its scroll rect; with no layout here it has nothing to fix.
using UnityEngine;

namespace frame8.Logic.Misc.Visual.UI.MonoBehaviours
{
	public class ScrollbarFixer8 : MonoBehaviour
	{
	}
}
