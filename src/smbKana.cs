using UnityEngine;

public class smbKana: StateMachineBehaviour{
	[SerializeField] private int mdlNo; 
	private GameController gc;
    
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The controller is looked up by name on entry, so exit depends on this lookup having
		// succeeded.
		gc =GameObject.Find("GMC").GetComponent<GameController>();
	}
    

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Leaving this state is treated as the end of the hand-flag motion.
		gc.main.OnTehataEnd(mdlNo);
	}
}
