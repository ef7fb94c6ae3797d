using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's saved data. Each setter writes the save file; a missing save starts a new player.
/// </summary>
public class DataCenter : SingletonNoMono<DataCenter>
{
    private class SaveFile
    {
        public PlayerData PlayerData;
        public PetDataHandle PetDataHandle;
        public RoleDataHandle RoleDataHandle;
        public PassData PassData;
    }

    /// <summary>
    /// Replace lets saved lists and dictionaries take the place of those the constructors fill,
    /// instead of adding to them.
    /// </summary>
    private static readonly JsonSerializerSettings mSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
    private SaveFile mSave;

    public DataCenter()
    {
        Load();
    }

    public PlayerData PlayerData
    {
        get { return mSave.PlayerData; }
        // Only assigning saves. Changing the returned object writes nothing until it is assigned
        // back.
        set { mSave.PlayerData = value; Save(); }
    }

    public PetDataHandle PetDataHandle
    {
        get { return mSave.PetDataHandle; }
        set { mSave.PetDataHandle = value; Save(); }
    }

    public RoleDataHandle RoleDataHandle
    {
        get { return mSave.RoleDataHandle; }
        set { mSave.RoleDataHandle = value; Save(); }
    }

    /// <summary>
    /// No setter here, so changes to PassData reach the file only through another setter or Save().
    /// </summary>
    public PassData PassData
    {
        get { return mSave.PassData; }
    }

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    public void Load()
    {
        // A file holding null counts as missing. Any section left missing gets a fresh default.
        mSave = File.Exists(SavePath) ? JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(SavePath), mSettings) : null;
        if (mSave == null) mSave = new SaveFile();
        if (mSave.PlayerData == null) mSave.PlayerData = new PlayerData();
        if (mSave.PetDataHandle == null) mSave.PetDataHandle = new PetDataHandle();
        if (mSave.RoleDataHandle == null) mSave.RoleDataHandle = new RoleDataHandle();
        if (mSave.PassData == null) mSave.PassData = new PassData();
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonConvert.SerializeObject(mSave, Formatting.Indented));
    }
}
