/*
 * Makes a sliced sprite always report the tiled sprite type.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override UISprite.Type type { get { return UISprite.Type.Tiled; } }
}
