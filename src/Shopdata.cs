/*
 * Shop config row of string ids, an item grant map and a search id.
 */
using System.Collections.Generic;

public class Shopdata
{
    public string baseMapId;
    public string giftTitleId;
    public string adInfo;
    public string artId;
    public string costHintId;
    public Dictionary<int, int> getItem;
    public int searchID;
}
