/*
 * Sliced sprite variant whose type property always reports Tiled.
 */
using System;
using UnityEngine;

// Tiled sprite type
[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
  public override UISprite.Type type
  {
    get
    {
      return UISprite.Type.Tiled;
    }
  }
}
