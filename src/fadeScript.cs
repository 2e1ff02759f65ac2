using UnityEngine;
using System.Collections;

public class fadeScript : MonoBehaviour {
	public Texture2D fadeOutTexure;
	public float fadeSpeed = 1f;
	public string loadLevelName = "mainScene";
	
	private int drawDepth = -1000;
	private float alpha;
	private int fadeDir = 1;
	
	private bool activeFade = false;
	// Use this for initialization
	void Start () {
		// Starts silent; the main controller sets the volume again from the saved setting.
		AudioListener.volume = 0;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		StartCoroutine (fade());
	}
	
	IEnumerator fade(){
		yield return new WaitForSeconds(1);
		
		// Waits twice the fade speed value in seconds before loading the next scene.
		yield return new WaitForSeconds(BeginFade(1) * 2);
		
		Application.LoadLevel(loadLevelName);
	}	
	
	void OnGUI(){
		if(activeFade){
			// Alpha moves at fadeSpeed per second and is clamped between 0 and 1; OnGUI runs for
			// several events a frame, so alpha moves on the repaint alone.
			if(Event.current.type == EventType.Repaint)
				alpha += fadeDir * fadeSpeed * Time.deltaTime;
			alpha = Mathf.Clamp01 (alpha);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;
			GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height), fadeOutTexure);
		}
			
	}
	
	public float BeginFade(int direction){
		Debug.Log ("BeginFade");
		fadeDir = direction;
		activeFade = true;	
		return fadeSpeed;
	}
}
