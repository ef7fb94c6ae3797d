/*
 * Declares an empty UIBoxBase panel with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RebornFreePanel : UIBoxBase
{
}
