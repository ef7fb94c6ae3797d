using UnityEngine;

public class ScreenEffectManager : SingletonNoMono<ScreenEffectManager>
{
    // Full-screen effects play under the main camera.
    public void CreateScreenEffect(int id)
    {
        if (Camera.main != null)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(Camera.main.transform, id.ToString());
        }
    }
}
