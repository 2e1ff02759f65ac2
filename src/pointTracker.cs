using UnityEngine;

public class pointTracker : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		Debug.Log(col.gameObject.name);
		// Every object entering the trigger needs a marble component; a marble scores only on its
		// first entry, so one that bounces out and back in is not counted again.
		if(col.gameObject.GetComponent<marble>().activeMarble){
			col.gameObject.GetComponent<marble>().activeMarble = false;
			_gameController.pointsThisTurn ++;
		}
	}
}
