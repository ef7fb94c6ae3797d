/*
 * Spawns pets from the CharaterPool and remembers every spawned pet, so ClearAllPets can call Exit
 * on each one. The last pet created is treated as the running pet.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetService : SingletonNoMono<PetService>
{
    private readonly List<Pet> mPets = new List<Pet>();
    private Pet mRunningPet;

    public Pet GetRunningPet()
    {
        return mRunningPet;
    }

    // The newest pet runs; it starts at the Player root when there is one.
    public void CreatPet(int petId)
    {
        Transform t = MonoSingleton<PoolsManager>.Instance.Spawn("CharaterPool", "Prefabs/Pets/" + petId);
        if (t == null)
        {
            // A missing prefab changes nothing, and the previous running pet stays.
            return;
        }
        if (GameData.Instance.Player != null)
        {
            t.position = GameData.Instance.Player.position;
        }
        mRunningPet = t.GetComponent<Pet>();
        // The pool can hand back an instance that is already listed, so it is added once and
        // exited once.
        if (!mPets.Contains(mRunningPet))
        {
            mPets.Add(mRunningPet);
        }
        mRunningPet.Init(petId);
    }

    public void ClearAllPets()
    {
        foreach (Pet pet in mPets)
        {
            if (pet != null)
            {
                pet.Exit();
            }
        }
        mPets.Clear();
        mRunningPet = null;
    }
}
