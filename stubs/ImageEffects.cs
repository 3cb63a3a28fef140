// Stand-in for the renderer's image effects MotionBlur and DesaturateEffect (outside code that
// CarSmoothFollowOld looks up): plain empty components, as nothing is rendered here.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }

public class DesaturateEffect : MonoBehaviour { }
