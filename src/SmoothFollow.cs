using UnityEngine;

// On the main camera: follows the Player root during play.
public class SmoothFollow : MonoBehaviour
{
    public bool IsCameraMove;
    public Vector3 Offset = new Vector3(3, 3, -12);

    void Update()
    {
        Transform player = GameData.Instance.Player;
        IsCameraMove = player != null && GameData.Instance.IsPlaying;
        if (IsCameraMove)
        {
            transform.position = player.position + Offset;
        }
    }
}
