/*
 * Passes the serialized trophy data to TrophiesController once, in Start.
 */
using UnityEngine;

public class LoadTrophies : MonoBehaviour
{
    public TrophieData[] trophies;

    private void Start()
    {
        TrophiesController.PrepareTrophies(trophies);
    }
}
