using UnityEngine;

public class smbAns:StateMachineBehaviour{
	[SerializeField] private int mdlNo;
	private GameController gc;
    
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The controller is looked up on every state entry. It must exist before this state exits.
		gc =GameObject.Find("GMC").GetComponent<GameController>();
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// mdlNo is set per state in the Inspector to say which model finished its reaction.
		gc.mdlAll.OnReactionEnd(mdlNo);
	}
}
