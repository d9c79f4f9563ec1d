// Stand-in for TextMeshPro (TMPro): a text and its sorting layer, nothing drawn.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : Behaviour
	{
		public string text;
		public int sortingLayerID;
	}
}
