using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// What Unity runs first: wires the game's parts, enters the main state and drives the systems,
/// the game state and the running role and pet every frame.
/// </summary>
public class GameInterface : MonoBehaviour
{
    public static GameInterface Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        // Reaching DataCenter loads the save, or starts a new player.
        DataCenter.Instance.PlayerData.UICameraTrans = new GameObject("UICamera", typeof(Camera)).transform;

        GameObject mainCamera = new GameObject("Main Camera", typeof(Camera), typeof(SmoothFollow));
        mainCamera.tag = "MainCamera";

        // The pools are filled with one copy of each effect before anything plays.
        MonoSingleton<EffectManager>.Instance.PreloadEffect();
        GameSceneManager.Instance.Init();
    }

    void Start()
    {
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    void Update()
    {
        GameSceneManager.Instance.Update(Time.deltaTime);
        GameStateManager.Instance.Update(Time.deltaTime);

        Role role = RoleService.Instance.GetRunningRole();
        if (role != null) role.Execute();
        // The pet follows the Player root, so it moves only during a run.
        Pet pet = PetService.Instance.GetRunningPet();
        if (pet != null && GameData.Instance.Player != null) pet.Execute();
    }

    void OnLevelWasLoaded(int level)
    {
        if (GameStateManager.Instance.pCurrentGS != null) GameStateManager.Instance.pCurrentGS.OnLevelLoaded();
    }

    // Panels change PlayerData in place (the settings toggles, the first-win flag): quitting saves it.
    void OnApplicationQuit()
    {
        DataCenter.Instance.Save();
    }

    public void DoCoroutine(Func<ParamTable, IEnumerator> method, ParamTable pt)
    {
        StartCoroutine(method(pt));
    }

    /// <summary>
    /// Clears the run before another level loads: the role, the pets and every pooled item and
    /// effect.
    /// </summary>
    public void OnLevelGoingUnload()
    {
        RoleService.Instance.ClearRole();
        PetService.Instance.ClearAllPets();
        MonoSingleton<PoolsManager>.Instance.DespawnAll();
        GameData.Instance.Clear();
    }
}
