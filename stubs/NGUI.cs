// Stand-in for NGUI's widgets: components that hold what the scripts set. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }
public class UISlider : MonoBehaviour { public float value; }
public class UISprite : MonoBehaviour { public string spriteName; }
public class TypewriterEffect : MonoBehaviour { }
