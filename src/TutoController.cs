/*
 * Steps through the tutorial phases in list order and records when the tutorial is done. An index
 * of -1 means no phase is active. Each trigger advances to the next phase and initializes it, and
 * update drives the current phase until it finishes. Finishing the last phase marks the tutorial
 * completed and saves that.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutoController : Controller {

		public TutoPhase currentTutoPhase {
				get {
						return tutoPhases [tutoPhaseIdx];
				}
		}

		private bool isLastPhase { 
				get {
						return tutoPhaseIdx >=  tutoPhases.Count - 1;
				}
		}

		public bool isTutoCompleted = false;
		public bool isTutoSession = false;

		public List<TutoPhase> tutoPhases = new List<TutoPhase>();

		public int tutoPhaseIdx = -1;

		void Start() {

				// Exactly one of the two flags is set at start, based on the saved completion
				// state.
				if(GameDataController.Instance.IsTutoCompleted){
						isTutoCompleted = true;
				}else {
						isTutoSession = true;
				}

		}

	     public override void update()
		{
		 	if(tutoPhaseIdx == -1) {

				return;
			} 

			if(!currentTutoPhase.isFinished)
			{
		 		currentTutoPhase.update();
			}
	}

		public void onTriggerTutoPhase() {
				
				tutoPhaseIdx++; 
				currentTutoPhase.init();
		}

		public void onTutoPhaseFinishes() {

			if(isLastPhase) {

				tutoIsCompleted();

			}
		}

		public void tutoIsCompleted() {
				Debug.Log("tutoIsCompleted");
				isTutoCompleted = true;
				GameDataController.Instance.tutoCompleted();
		}
		

		public override void reset () {
				tutoPhaseIdx = -1;

				for(int i = 0; i < tutoPhases.Count; i++) {
						tutoPhases [i].reset();
				}
		}

}
