/*
 * Keeps a static instance and spawns the player prefab at this object's position, setting the
 * given user name and a playerId of 1 on its PlayerMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserManagerTwitch : MonoBehaviour
{
	public static UserManagerTwitch instance;
	public GameObject playerObjectToSpawn;

	public List<string> userNamesInGame = new List<string>();
	
	private void Awake()
	{
		instance=this;
	}
	
	public void SpawnPlayer(string myUserName)
	{
		GameObject newPlayer=Instantiate(playerObjectToSpawn,transform.position,Quaternion.identity);
		newPlayer.GetComponent<PlayerMovement>().userName=myUserName;
		newPlayer.GetComponent<PlayerMovement>().playerId=1;
	}

}
