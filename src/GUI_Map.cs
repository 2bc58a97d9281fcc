/*
 * On Awake, sends an "Initialize" message to the Map object and all its children, which
 * GUI_Map_Colum components handle.
 */
using UnityEngine;

public class GUI_Map : MonoBehaviour
{

    public GameObject Map;
	public GameObject Cheat;

	void Awake()
	{
        Map.BroadcastMessage("Initialize");
	}	
}
