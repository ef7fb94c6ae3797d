using UnityEngine;

// A notice sent through PropManager: id, where, a value and its kind.
public class PropTotalInfo
{
    public int ID;
    public Vector3 Pos;
    public float Value;
    public EnumDataDef.GameOtherInfo Mode;
    public EnumDataDef.GameOtherInfo SubMode;

    public PropTotalInfo(int id, Vector3 pos, float value, EnumDataDef.GameOtherInfo mode, EnumDataDef.GameOtherInfo subMode)
    {
        ID = id;
        Pos = pos;
        Value = value;
        Mode = mode;
        SubMode = subMode;
    }
}
