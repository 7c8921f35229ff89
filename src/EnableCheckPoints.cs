/*
 * Reveals the current level's checkpoints one at a time: only child 0 starts active, and once the
 * active child is switched off elsewhere, the next child is turned on and every other child turned
 * off.
 */
using UnityEngine;

public class EnableCheckPoints : MonoBehaviour {

public GameObject[] levelsContent;
	private GameObject currLevelContent;
	private int count;
	private int currCheckPoint;

	void Start () {
	
		currLevelContent = levelsContent [PlayerPositionManager.currentLevel];
		currLevelContent.transform.GetChild(0).gameObject.SetActive(true);
		DisableCheckPoints ();
	
	}
	


	void Update () {

		// The count - 1 bound stops advancing at the last child; with 3 children, switching off
		// child 2 changes nothing.
		if(!currLevelContent.transform.GetChild(currCheckPoint).gameObject.activeInHierarchy && currCheckPoint < count - 1)
		{
		currCheckPoint++;	
			currLevelContent.transform.GetChild(currCheckPoint).gameObject.SetActive(true);

			for(int i = 0; i < count; i++)
			{
				if(i == currCheckPoint)
				{
					continue;
				}
				currLevelContent.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}


	void DisableCheckPoints()
	{
		count = currLevelContent.transform.childCount;
		for(int i = 1; i < count; i++)
		{
			currLevelContent.transform.GetChild(i).gameObject.SetActive(false);
		}
	}



}
