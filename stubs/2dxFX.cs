// Stand-in for the 2dxFX clipping effect: the share of the sprite shown from the left, nothing drawn.
using UnityEngine;

public class _2dxFX_Clipping : Behaviour
{
	public float _ClipRight;
}
