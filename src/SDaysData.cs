/*
 * Config row holding a reward map of int pairs and a tips string.
 */
using System.Collections.Generic;

public class SDaysData
{
    public Dictionary<int, int> reward;
    public string tips;
}
