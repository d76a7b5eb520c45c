/*
 * Sets the animator bool "tocar" once this object's skinned mesh has been visible for timeToPlay
 * seconds in total; GameStart zeroes the timer and clears the flag.
 */
using UnityEngine;
[RequireComponent (typeof(Animator))]

public class GordaoScript : MonoBehaviour {

	Animator animator;
	float time = 0.0f;
	public float timeToPlay;
	Renderer skinnedRenderer;

	// Use this for initialization
	void Start () {								
		animator = gameObject.GetComponent<Animator>();
		skinnedRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		
	}

	private void GameStart(){
		time = 0.0f;
		animator.SetBool("tocar",false);
	}
	
	// Update is called once per frame
	void Update () {
		// Without a SkinnedMeshRenderer, time stays zero, so the flag is set only if timeToPlay is
		// zero or less.
		if(skinnedRenderer!=null)
			if(skinnedRenderer.isVisible)
				time += Time.deltaTime;
				
		if(time >= timeToPlay){
				animator.SetBool("tocar",true);
				
		}
	}
}
