using UnityEngine;

public class pointTracker : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		Debug.Log(col.gameObject.name);
		// Every object entering the trigger needs a marble component; each entry adds one point.
		col.gameObject.GetComponent<marble>().activeMarble = false;
		_gameController.pointsThisTurn ++;
	}
}
