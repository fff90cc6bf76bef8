/*
 * Response shape for the least-diamond request: a list of level and reward pairs, with the reward
 * as a double.
 */
using System.Collections.Generic;

[System.Serializable]
public class LeastDiamondItem
{
    public int level;
    public double reward;
}

[System.Serializable]
public class LeastDiamondRoot
{
    public int code;
    public string message;
    public List<LeastDiamondItem> data;
}
