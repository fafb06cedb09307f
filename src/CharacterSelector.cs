/*
 * Runs a carousel for picking among four characters. Moving left or right slides this object to
 * centre the chosen character over transitionDuration with an easing curve, and restarts that
 * character's selector animation. Unlock state comes from GameDataController data. Locked
 * characters show a panel with the shared price, and buying deducts coins and unlocks the current
 * character. Update drives motion only while MOVING; enter places the carousel low and moves to a
 * given character, and exit slides it out.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour {

	public enum State{IDLE, MOVING};
	public enum Position{MARK, CLOE, KIET, FENZY};
	
	public State state;
	public Position position;

	float currentTime;

	public Vector3 currentPosition;	
	public Vector3 nextPosition;
	
	public float transitionDuration = 2;

	public GameObject[] chars = new GameObject[4];
	public GameObject[] charAnimations = new GameObject[4];
	public Vector3 outPosition = new Vector3(0, -800, 0);

	public Ease easeType;
	public GameObject kietUnlockPanel;
	public GameObject cloeUnlockPanel;
	public GameObject fenzyUnlockPanel;
	public UILabel[] unlockLabels = new UILabel[3];

	/// <summary>
	/// The cast is by number, so the Position order is expected to match the
	/// CharController.CharacterType values.
	/// </summary>
	public CharController.CharacterType currentCharType{
		get { return (CharController.CharacterType)currentChar; }
	}
	
	public bool isCurrentCharUnlocked{
		get { return checkCurrentChar(); }
	}
	
	public int currentChar {
		get {return (int) position;}
	}
	
	public static int CHARACTER_UNLOCK_PRICE = 1000;
	
	public bool atLeastOneCharacterLocked{
		get {return checkIfTheresAtLeastOneCharacterLocked();}
	}
	
	// Use this for initialization
	void Start () {
		currentPosition = transform.localPosition;	
		unlockPurchasedCharacters();
		setUnlockPrice();
	}
	
	// Update is called once per frame
	void Update () {
		switch(state){
		case State.IDLE:
			idleBehaviour();
			break;
		case State.MOVING:
			movingBehaviour();
			break;
		}
	}
	
	void idleBehaviour(){
		
	}
	
	void movingBehaviour(){
		// currentTime counts up from the 0 set by each move. Once it passes transitionDuration the
		// state just returns to IDLE, so the last eased frame is the final position.
		currentTime += Time.deltaTime;
		
		if(currentTime > transitionDuration){
			finishTransition();
		}else{
			doTransition();
		}
	}
	
	void doTransition(){	
		transform.localPosition = Equations.ChangeVector(currentTime, currentPosition, nextPosition, transitionDuration, easeType);
	}
	
	void finishTransition(){
		state = State.IDLE;
	}
	
	public void moveToNextChar(){
		// FENZY is the last entry, so there is no wrap-around; MARK bounds moveToPrevChar the same
		// way.
		if(position == Position.FENZY){
			return;
		}
			
		
		moveToObject((int) position + 1);
		// moveToObject has already updated position, so this restarts the animation of the newly
		// selected character.
		charAnimations[(int) position].GetComponent<CharSlectorAnimation>().init();
	}
	
	public void moveToPrevChar(){
		if(position == Position.MARK){
			return;
		}
		
		moveToObject((int) position - 1);
		charAnimations[(int) position].GetComponent<CharSlectorAnimation>().init();
	}
	
	public void enter(CharController.CharacterType charType = CharController.CharacterType.MARK){
		transform.localPosition = new Vector3(0, -800, 0);
		GameController.Instance.guiControllers.charSelectorGUIController.setEarnedCoins();
		unlockPurchasedCharacters();
		moveToObject((int) charType);
		charAnimations[(int) charType].GetComponent<CharSlectorAnimation>().init();
		ApplicationController.Instance.isOnCharacterSelector = true;
	}
	
	public void exit(){
		currentTime = 0;
		currentPosition = transform.localPosition;	
		// Unlike moveToPosition, the target here is outPosition itself, not an offset derived from
		// it.
		nextPosition = outPosition;
		state = State.MOVING;
	}
	
	public void moveToObject(int objectIndex){
		moveToPosition(chars[objectIndex].transform.localPosition);
		position =(Position) objectIndex;
	}
	
	public void moveToPosition(Vector3 position){
		currentTime = 0;
		currentPosition = transform.localPosition;	

		nextPosition = Vector3.zero;
		
		// x is mirrored and reduced by the current x, y is a plain difference, and z is zero.
		// Moving from (0,0,0) toward a character at (400,0,0) gives a target of (-400,0,0).
		nextPosition.x = -position.x - currentPosition.x;
		nextPosition.y = position.y - currentPosition.y;
		
		state = State.MOVING;
	}
	
	/*
	 * Start of validation
	 */
	
	private bool checkCurrentChar(){
		switch(currentChar){
		case 0:
			return checkIfCharacterIsUnlocked(GameDataController.Instance.data.zakUnlocked);
		case 1:
			return checkIfCharacterIsUnlocked(GameDataController.Instance.data.cloeUnlocked);
		case 2:
           return checkIfCharacterIsUnlocked(GameDataController.Instance.data.kietUnlocked);
        case 3:
            return checkIfCharacterIsUnlocked(GameDataController.Instance.data.fenzyUnlocked);
        default:
			return false;
		}
	}
	
	/// <summary>
	/// When the character is unlocked this also refreshes the lock panels; the print calls only
	/// log.
	/// </summary>
	public bool checkIfCharacterIsUnlocked(bool characterIsUnlocked){
		if(characterIsUnlocked){
			unlockPurchasedCharacters();
			print("Character is Unlocked");
			return true;
		}else{
			print("Character is Locked");
			return false;
		}
	}
	
	/// <summary>
	/// This is not a pure check: when coinsEarned is at or above CHARACTER_UNLOCK_PRICE it calls
	/// onBuy with the price and unlocks the current character before returning true.
	/// </summary>
	public bool checkIfEnoughCoins(){
		if(GameDataController.Instance.data.coinsEarned >= CHARACTER_UNLOCK_PRICE){
			GameDataController.Instance.onBuy(CHARACTER_UNLOCK_PRICE);
			print("Character Bought");
			onBuyCurrentChar();
			return true;
		}else{
			print("Not Enough Money");
			return false;
		}
	}
	
	/// <summary>
	/// Only the cloe, kiet and fenzy flags are checked; zakUnlocked plays no part.
	/// </summary>
	public bool checkIfTheresAtLeastOneCharacterLocked(){
		if (!GameDataController.Instance.data.cloeUnlocked 
			|| !GameDataController.Instance.data.kietUnlocked 
			|| !GameDataController.Instance.data.fenzyUnlocked) 
		{
			return true;
		}else{
			return false;
		}
	}
	/*
	 * End of validation
	 */
	private void onBuyCurrentChar(){
		// Indexes 1 to 3 map to the cloe, kiet and fenzy unlock calls, and the panels are
		// refreshed afterwards.
		switch(currentChar){
		case 1:
			GameDataController.Instance.unlockCloe();
			break;
		case 2:
		GameDataController.Instance.unlockKiet();
			break;
		case 3:
			GameDataController.Instance.unlockFenzy();
			break;
		}
		
		unlockPurchasedCharacters();
	}
	
	//_______________________________/\/\/\/\/\...UNLOCK CHARACTERS METHODS...\/\/\/\/\/\/\______________________________
	private void unlockPurchasedCharacters(){
		// Each panel is shown while its character is locked and hidden once that character is
		// unlocked.
		if(GameDataController.Instance.data.kietUnlocked){
			kietUnlockPanel.SetActiveRecursively(false);
		}else{
			kietUnlockPanel.SetActiveRecursively(true);
		}
		
		if(GameDataController.Instance.data.cloeUnlocked){
			cloeUnlockPanel.SetActiveRecursively(false);
		}else{
			cloeUnlockPanel.SetActiveRecursively(true);
		}
		
		if(GameDataController.Instance.data.fenzyUnlocked){
			fenzyUnlockPanel.SetActiveRecursively(false);
		}else{
			fenzyUnlockPanel.SetActiveRecursively(true);
		}
	}
	
	private void setUnlockPrice(){
		foreach(UILabel unlockLabel in unlockLabels){
			unlockLabel.text = CHARACTER_UNLOCK_PRICE.ToString();
		}
	}
	
	public CharController.CharacterType getFirstLockedCharacter(){
		// Checks in the order CLOE, KIET, FENZY and falls back to MARK when all three are
		// unlocked.
		if(!GameDataController.Instance.data.cloeUnlocked){
			return CharController.CharacterType.CLOE;
		}
		if(!GameDataController.Instance.data.kietUnlocked){
			return CharController.CharacterType.KIET;
		}
		if(!GameDataController.Instance.data.fenzyUnlocked){
			return CharController.CharacterType.FENZY;
		}
		
		return CharController.CharacterType.MARK;
	}
}
