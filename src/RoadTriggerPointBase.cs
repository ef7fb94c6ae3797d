using UnityEngine;

// Base of the road's trigger points (springs).
public class RoadTriggerPointBase : MonoBehaviour
{
}
