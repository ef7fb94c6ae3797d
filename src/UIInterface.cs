/*
 * Component that records this object's UI type, set in the Inspector.
 */
using UnityEngine;
using DG.Tweening;

public class UIInterface : MonoBehaviour{

    [SerializeField]
    public EnumDataDef.EUI_TYPE mUIType;    
}
