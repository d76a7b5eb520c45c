/*
 * Runs the app's screen flow as a four-state machine. The start, win and game-over screens are
 * GUITexture objects built in Start. Pressing Start on the start screen hides it, restarts the
 * main camera's audio and broadcasts GameStart. The running state waits for a GameOver or GameWin
 * message. Either message resets the shared timer, so its screen appears only after a delay.
 */
using UnityEngine;

public class AppScript : MonoBehaviour {

	enum EStates{GAMESTART, GAMERUNNING, GAMEOVER, GAMEWIN};
	public Texture2D gameStartTexture, gameWinTexture, gameOverTexture;
	float time=0;
	EStates state;
	GameObject guiStart, guiWin, guiOver;


	private void GameOver(){
		state = EStates.GAMEOVER;
		time=0.0f;
	}
		
	private void GameWin(){
		state = EStates.GAMEWIN;
		time = 0.0f;
	}
	
	// Use this for initialization
	void Start () {
		guiStart = new GameObject("GameStartHUD");
		// GUITexture reads the transform position as viewport coordinates, so (0.5, 0.5) centers
		// the image on screen.
		guiStart.transform.position = new Vector3(0.5f, 0.5f, 0.0f);
		GUITexture guiTexture = guiStart.AddComponent<GUITexture>();
		guiTexture.texture = gameStartTexture;

		
		guiOver = new GameObject("GameOverHUD");
		guiOver.transform.position = new Vector3(0.5f, 0.6f, 0.0f);
		guiTexture = guiOver.AddComponent<GUITexture>();
		guiTexture.texture = gameOverTexture;
		

		guiWin = new GameObject("GameWinHUD");
		guiWin.transform.position = new Vector3(0.5f, 0.2f, 0.0f);
		guiTexture = guiWin.AddComponent<GUITexture>();
		guiTexture.texture = gameWinTexture;
		

		state = EStates.GAMESTART;

		guiStart.SetActive(true);
		guiWin.SetActive(false);
		guiOver.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		switch(state){
			case EStates.GAMESTART:
				if(Input.GetButtonDown("Start")){
				guiStart.SetActive(false); // desativa a HUD do Start game
				state = EStates.GAMERUNNING;
				
				Camera.main.audio.Play();
				BroadcastMessage("GameStart");
				}
				break;
			case EStates.GAMERUNNING:
				
				break;
				
			// The win screen and the Start input stay locked until 3 seconds have built up since
			// GameWin reset the timer; game over waits 1 second instead.
			case EStates.GAMEWIN:
				if(time > 3.0f){
					guiWin.SetActive(true); 
					if(Input.GetButtonDown("Start")){
					// Going back to GAMESTART only shows the start screen; a further Start press
					// is needed to broadcast GameStart again.
					state = EStates.GAMESTART;
					guiWin.SetActive(false);
					guiStart.SetActive(true);
					
					Camera.main.audio.Play();
					}
				}
				
				else time += Time.deltaTime;
				break;
				
			case EStates.GAMEOVER:
				if(time > 1.0f){
						guiOver.SetActive(true); // ativa a HUD do gameover
						if(Input.GetButtonDown("Start")){
						state = EStates.GAMESTART; // reinicia o estado do app
						guiOver.SetActive(false); // desativa a HUD do gameover
						guiStart.SetActive(true); // ativa a HUD do start
						
						Camera.main.audio.Play();
						}
					
				}
				else time+= Time.deltaTime;
				break;
		}
	}
}
