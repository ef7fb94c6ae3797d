// Stand-in for iTween's path editor component (iTweenPath): only the type is used.
using UnityEngine;

public class iTweenPath : MonoBehaviour { }
