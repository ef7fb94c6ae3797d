/// <summary>
/// A system driven by GameInterface: Init once, Update every frame, Destroy at the end.
/// </summary>
public class SystemBase
{
    public void Init()
    {
        OnSystemInit();
    }

    public void Update(float deltaTime)
    {
        OnSystemUpdate(deltaTime);
    }

    public void Destroy()
    {
        OnSystemDestroy();
    }

    protected virtual void OnSystemInit()
    {
    }

    protected virtual void OnSystemDestroy()
    {
    }

    protected virtual void OnSystemUpdate(float deltaTime)
    {
    }
}
