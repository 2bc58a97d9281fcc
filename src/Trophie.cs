/*
 * TrophieData is the serialized setup for one trophy, and Trophie is the runtime record
 * TrophiesController builds from it, adding progress and localized texts.
 */
using UnityEngine;

[System.Serializable]
public class TrophieData
{
    public string key;
    public TrophieId id;
    public int amountToGet;
	public int reward;
	public Sprite sprite;
}

public class Trophie
{
    public int amount;
    public int amountToGet;
    public int reward;
	public bool showed;
    public string name;
    public string description;
    public string rewardText;
    public Sprite sprite;
}
