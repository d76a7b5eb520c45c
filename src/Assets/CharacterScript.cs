/*
 * Moves the player along three lanes using an input-driven state machine in Update, while
 * LateUpdate forces a constant forward velocity whenever it is not jumping. GameStart, received as
 * a message, resets position, animator flags and the time and distance readout. Hitting an
 * Obstacle-tagged collider or entering a GameWin trigger ends the run and sends the matching
 * message upwards. Crouching swaps two box colliders by moving them between layers 0 and 8.
 */
using UnityEngine;
[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(Animator))]

public class CharacterScript : MonoBehaviour {
	enum EStates{STOPPED, RUNNING, FALLING, JUMPING, CROUCHING,FIRING,WINNING};
	EStates state;
	public float jump;
	public float velocity;
	
	public Vector3 lanes;
	int currentLane;
	
	public float changeLaneFactor;
	
	bool changingLaneLeft=false, changingLaneRight=false;
	
	float time;
	public float timeGameStart;
	
	Vector3 velocity3f;
	
	public Vector3 initialPosition;
	
	bool touchingPlatform;
	
	GameObject infoHUD;
	
	/// <summary>
	/// After this reset, Update waits timeGameStart seconds in STOPPED before running.
	/// </summary>
	private void GameStart(){
		velocity3f = new Vector3 (velocity,0.0f,0.0f);
		transform.position = initialPosition;
		state = EStates.STOPPED;
		infoHUD.SetActive(true);
		
		animator.SetBool("gameStart",false);
		animator.SetBool("agachado",false);
		animator.SetBool("pulandoUp",false);
		animator.SetBool("caindo",false);
		animator.SetBool("gameWin",false);

		
		time =0.0f;
		currentLane = 1;

		changingLaneLeft=false;
		changingLaneRight=false;
		timeElapsed = 0.0f;
		distanceInitial = transform.position.x;
		distanceTravelled = transform.position.x - distanceInitial;
		UpdateInfoHUD(timeElapsed,distanceTravelled,0,state);
	}
	
	// sairam da plataforma
	void OnCollisionExit(Collision collision){
		touchingPlatform = false;
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.CompareTag("Obstacle")){
			state = EStates.FALLING;
			animator.SetBool("caindo",true);
			SendMessageUpwards("GameOver");
		}
		// Set on every contact, so landing on anything ends JUMPING on the next Update.
		touchingPlatform = true;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.CompareTag("GameWin")){
			Debug.Log("GameWin");
			state = EStates.WINNING;
			animator.SetBool("gameWin",true);
			// The zero velocity holds because LateUpdate stops reapplying velocity3f in WINNING.
			gameObject.rigidbody.velocity = new Vector3(0,0,0);
			SendMessageUpwards("GameWin");
		}
	}
	
	/// <summary>
	/// Only the layer changes, and the collider stays enabled; runCollider sits on this object
	/// itself, so disabling it moves the whole character to layer 8.
	/// </summary>
	private void DisableCollider(Collider col){
		col.gameObject.layer = 8;
	}
	
	private void EnableCollider(Collider col){
		col.gameObject.layer = 0;
	}

	Animator animator;
	void Start () {
		animator = GetComponent<Animator>();
		
		infoHUD = new GameObject("InfoHUD");
		infoHUD.transform.position = new Vector3(0.15f, 0.9f, 0.0f);
		GUIText guiText = infoHUD.AddComponent<GUIText>();
		guiText.anchor  = TextAnchor.MiddleCenter;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = 18;
		
		infoHUD.SetActive(false);
		
		// pegando o collider de correr
		runCollider = GetComponent<BoxCollider>();
		
		// criando o collider de abaixar
		GameObject child = new GameObject("crouch-collider");
		child.transform.parent = this.gameObject.transform;
		child.transform.localPosition = new Vector3(0,0,0);
		child.transform.localScale = new Vector3(1,1,1);	
		crouchCollider = child.AddComponent<BoxCollider>();
		crouchCollider.center = new Vector3(0.29f,0.2728051f,-0.002035469f);
		crouchCollider.size = new Vector3(1.195853f,0.5681417f,0.4624883f);
		
	}
	float timeElapsed;
	float distanceTravelled;
	float distanceInitial;
	BoxCollider runCollider;
	BoxCollider crouchCollider;
	
	// Update is called once per frame
	void Update () {

		switch(state){
		case EStates.STOPPED:
			if(time > timeGameStart){ 
			state = EStates.RUNNING;
			DisableCollider(crouchCollider);
			EnableCollider(runCollider);
			
			animator.SetBool("gameStart",true);
			
			infoHUD.SetActive(true);
			}
			else
				time+=Time.deltaTime;
			break;
		case EStates.RUNNING:
			if(Input.GetButtonDown("Jump") || Input.GetAxis("Vertical") > 0.0f){
				
				animator.SetBool("pulandoUp",true);
				
				state = EStates.JUMPING;
				
				// Cleared at once because OnCollisionExit fires only after a physics step;
				// otherwise JUMPING would see the stale true and return to RUNNING immediately.
				touchingPlatform = false;
				
				// The force scales with mass and gravity, making jump a multiple of body weight;
				// for example, mass 2, gravity -9.81 and jump 30 give 588.6 upward, applied once.
				rigidbody.AddForce(new Vector3(0,1,0)*rigidbody.mass*Mathf.Abs(Physics.gravity.y)*jump);
			}
			
			// currentLane stays within 0..2, matching the three components of lanes, and the flag
			// blocks another left move until this one finishes.
			if(Input.GetAxis("Horizontal") < 0.0f && !changingLaneLeft && currentLane >0){
				changingLaneLeft = true;
				
				currentLane--;
			}
			
		
			if(Input.GetAxis("Horizontal") > 0.0f && !changingLaneRight && currentLane <2){
				changingLaneRight = true;
				
				currentLane++;
			}


			if(Input.GetAxis("Vertical") < 0.0f){
				
				animator.SetBool("agachado",true);
				
				state = EStates.CROUCHING;
				
				EnableCollider(crouchCollider);
				
				DisableCollider(runCollider);
			}
			
			// Moving left raises z by changeLaneFactor each frame, so lanes must hold z values
			// that fall as the index rises. For example, with lanes (2, 0, -2) and factor 0.5,
			// lane 1 to 0 steps 0.5, 1.0, 1.5, 2.0, then snaps. This motion advances only in
			// RUNNING.
			if(changingLaneLeft){
				if(transform.position.z >= lanes[currentLane] ){
					transform.position = new Vector3(transform.position.x, transform.position.y, lanes[currentLane]);
					changingLaneLeft = false;
				}
				else
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z+changeLaneFactor);
			}
			
			if(changingLaneRight){
				if(transform.position.z <= lanes[currentLane] ){
					transform.position = new Vector3(transform.position.x, transform.position.y, lanes[currentLane]);
					changingLaneRight = false;
				}
				else
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-changeLaneFactor);
			}
			break;
			
		case EStates.JUMPING:
				if(touchingPlatform){
					animator.SetBool("pulandoUp",false);
				state = EStates.RUNNING;
				}
			break;
			
		case EStates.CROUCHING:
				if(Input.GetAxis("Vertical") >= 0.0f){
					animator.SetBool("agachado",false);
					
					state = EStates.RUNNING;
					
					EnableCollider(runCollider);
					
					DisableCollider(crouchCollider);
				}
			break;
			
		case EStates.FALLING:
				infoHUD.SetActive(false);
			break;
			
		case EStates.WINNING:
				infoHUD.SetActive(false);
				
			break;
		}
		
		// timeElapsed has already grown by this frame's deltaTime before the division below.
		timeElapsed += Time.deltaTime;
		distanceTravelled = transform.position.x - distanceInitial;
		UpdateInfoHUD(timeElapsed,distanceTravelled,distanceTravelled/timeElapsed,state);
	}
	
	private void UpdateInfoHUD(float time,float distance,float speed,EStates state){
		infoHUD.guiText.text = "Tempo: "+(int)time+"\nDistancia: "+(int)distance+"\n";
	}
	
	
	void LateUpdate(){
		// Reapplying velocity3f after Update keeps forward speed constant and y at zero; JUMPING
		// is excluded so gravity and the jump force can act.
		if(state != EStates.JUMPING && state!=EStates.STOPPED && state != EStates.FALLING && state!=EStates.WINNING)
		gameObject.rigidbody.velocity = velocity3f;
	}
}
