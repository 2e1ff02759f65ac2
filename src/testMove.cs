using UnityEngine;

public class testMove : MonoBehaviour {
	public bool moveObject;					//set by a touch, or by the CPU's simulated "touch"

	void OnMouseDown () {
		if(_gameController.playable){		//one touch pulls one straw
			moveObject = true;
			// Clearing playable means later touches are ignored until something sets it true
			// again.
			_gameController.playable = false;
		}
	}

	void Update () {
		if(moveObject){						//the straw is deleted, no animation
			_gameController.strawDeleted = true;
			Destroy(gameObject);
		}
	}
}
