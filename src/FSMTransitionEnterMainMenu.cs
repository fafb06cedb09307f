/*
 * A main-menu transition with empty enter and exit hooks that finishes on its first execute.
 */
using UnityEngine;
public class FSMTransitionEnterMainMenu : FSMTransition
{

    public FSMTransitionEnterMainMenu(FSMState destination) : base(destination) {
    }
    
    public override void enter(){

    }
    public override void exit(){ 
    }


    public override void execute(){
        finish();
    }

}
