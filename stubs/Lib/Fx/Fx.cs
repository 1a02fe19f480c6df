// Stand-in for the effect packages the game's scripts extend: Colorful FX's camera-effect base
// (CC_Base) and Cartoon FX's demo mover (CFX3_Demo_Translate). Nothing is drawn or moved.
using UnityEngine;

public class CC_Base : MonoBehaviour { }

public class CFX3_Demo_Translate : MonoBehaviour { }
