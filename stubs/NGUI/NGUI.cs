// Stand-ins for the NGUI classes that src/ uses beside its own NGUI pieces.
using UnityEngine;

public class UILabel : MonoBehaviour
{
  public string text;
}

public class UISprite : MonoBehaviour
{
  public enum Type { Simple, Tiled }

  public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite { }
