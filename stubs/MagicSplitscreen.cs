// Stand-in for MagicSplitscreen, a split-screen camera package: the scripts only name its type.
using UnityEngine;

public class MagicSplitscreen : MonoBehaviour { }
