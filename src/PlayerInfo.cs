/*
 * Serializable record of a player's name, score and id, all kept as strings.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
    public string name;
    public string score;
    public string id;
}
