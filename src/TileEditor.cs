/*
 * Edits one tile of a 3D level grid in edit mode. init registers the tile in the level's
 * tilesDictionary under its location hash, positions it, spawns child prefabs for its tile type,
 * item and trigger, and caches its neighbour objects. Neighbours are found by asking the level for
 * adjacent locations: z for previous and next along the track, x for left and right, and y for
 * upper and lower. Changing the type re-renders the tile and keeps ramp pairs consistent, and
 * tutorial triggers live on the tile at column x = 1 of a row.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TileEditor : GameElement {
    public LevelEditor level;
    public TileLocation location;
    public Tile.Type type;
    public ItemController.Type itemType;
    public LevelTrigger.triggerType triggerType = LevelTrigger.triggerType.UNASSIGNED;
    public GameObject mesh;
    public GameObject itemMesh;
    public Coin.CoinSize coinSize;
    public GameObject triggerMesh;

    /// <summary>
    /// These are filled only by setAroundTiles, and a field keeps its old object if that neighbour
    /// is no longer found.
    /// </summary>
    public GameObject prevTileGO;
    public GameObject nextTileGO;
    public GameObject rightTileGO;
    public GameObject leftTileGO;
    public GameObject upperTileGO;
    public GameObject lowerTileGO;
    public GameObject lowerLeftTileGO;
    
	/// <summary>
	/// These properties repeat the level lookup on every access instead of caching the result.
	/// </summary>
	public TileEditor prevTile {
		get { return getPrevTile();	}
	}
	
	public TileEditor nextTile {
		get { return getNextTile();	}
	}
	
	public TileEditor rightTile {
		get { return getRightTile();	}
	}
	
	public TileEditor leftTile {
		get { return getLeftTile();	}
	}
	
	public TileEditor upperTile {
		get { return getUpperTile();	}
	}
	
	public TileEditor lowerTile {
		get { return getLowerTile();	}
	}
	
	public bool isFirst{
		get { return prevTile == null; }
	}
	
	public bool previousIsRamp1{
		get { return prevTile != null && prevTile.type == Tile.Type.RAMP1; }
	}
	

	public bool previousIsRamp2{
		get { return prevTile != null && prevTile.type == Tile.Type.RAMP2; }
	}
	
	
	public bool previousIsHole{
		get { return prevTile != null && prevTile.type == Tile.Type.HOLE; }
	}

	public bool previousIsFloor{
		get { return prevTile != null && prevTile.type == Tile.Type.FLOOR; }
	}
	
	public bool leftIsFloor{
		get { return leftTile != null && leftTile.type == Tile.Type.FLOOR; }
	}
	
	public bool rightIsFloor{
		get { return rightTile != null && rightTile.type == Tile.Type.FLOOR; }
	}
	
	
	/// <summary>
	/// Looks one step back along z and one level down in y.
	/// </summary>
	public bool previousLowerIsRamp2{
		get { return prevTile != null && prevTile.lowerTile != null && prevTile.lowerTile.type == Tile.Type.RAMP2; }
	}
	
	public bool lowerIsRamp1{
		get { return lowerTile != null && lowerTile.type == Tile.Type.RAMP1; }
	}
	
	public bool lowerIsRamp2{
		get { return lowerTile != null && lowerTile.type == Tile.Type.RAMP2; }
	}
	
	public bool previousLeftIsFloor{
		get { return prevTile != null && prevTile.leftTile != null && prevTile.leftTile.type == Tile.Type.FLOOR; }
	}
	
	public bool previousRightIsFloor{
		get { return prevTile != null && prevTile.rightTile != null && prevTile.rightTile.type == Tile.Type.FLOOR; }
	}
	
	

	
	/// <summary>
	/// For a tile at (1,0,5), the previous tile is (1,0,4) and the next is (1,0,6).
	/// </summary>
	public TileEditor getPrevTile(){
		return level.getTile(new TileLocation(location.x, location.y, location.z - 1));
	}

	public TileEditor getNextTile(){
		return level.getTile(new TileLocation(location.x, location.y, location.z + 1));
	}

	public TileEditor getRightTile(){
		return level.getTile(new TileLocation(location.x + 1, location.y, location.z));
	}

	public TileEditor getLeftTile(){
		return level.getTile(new TileLocation(location.x - 1, location.y, location.z));
	}

	public TileEditor getUpperTile(){
		return level.getTile(new TileLocation(location.x, location.y + 1, location.z));
	}
	
	public TileEditor getLowerTile(){
		return level.getTile(new TileLocation(location.x, location.y - 1, location.z));
	}

	public void init (int indexX, int indexY, int indexZ, Tile.Type type = Tile.Type.UNASSIGNED, ItemController.Type itemType = ItemController.Type.UNASSIGNED, Coin.CoinSize coinSize = Coin.CoinSize.SMALL, LevelTrigger.triggerType triggerType = LevelTrigger.triggerType.UNASSIGNED) {
		// location must be set before registering, since its hash is the dictionary key.
		location = new TileLocation(indexX, indexY, indexZ);
		level.tilesDictionary.Add(location.GetHashCode(), this);
     
	 	// An UNASSIGNED tile type is stored as HOLE.
	 	if(type == Tile.Type.UNASSIGNED){
			this.type = Tile.Type.HOLE;
		}else{
			this.type = type;
		}
		
		if(itemType == ItemController.Type.UNASSIGNED){
			this.itemType = ItemController.Type.UNASSIGNED;
		}else{
			this.itemType = itemType;
		}
		
		this.triggerType = triggerType;
		
		this.coinSize = coinSize;
		// relocate comes before render because the prefabs spawn at transform.position.
		// setAroundTiles only finds tiles already registered, so tiles created later need a
		// refresh.
		relocate();
		render();
		setAroundTiles();
	}

	
	void Update(){
        // The class also runs in edit mode, so pressing A refreshes the cached neighbours.
        if (Input.GetKeyDown(KeyCode.A))
        {
            setAroundTiles();
        }
	}

	public void setAroundTiles()
	{
		if (prevTile != null)
		{
            prevTileGO = prevTile.gameObject;
		}

		if (nextTile != null)
		{
            nextTileGO = nextTile.gameObject;
		}

		if (rightTile != null)
		{
            rightTileGO = rightTile.gameObject;
		}

		if (leftTile != null)
		{
            leftTileGO = leftTile.gameObject;
		}

		if (upperTile != null)
		{
            upperTileGO = upperTile.gameObject;
		}

		if (lowerTile != null)
		{
            lowerTileGO = lowerTile.gameObject;
		}

		// lowerLeft is one step down in y and one step left in x.
		if (lowerTile != null && lowerTile.leftTile != null)
		{
            lowerLeftTileGO = lowerTile.leftTile.gameObject;
		}
	}

	private void relocate(){
		// x is shifted back one tile width, so with tileWidth 4, column 0 sits at -4, column 1 at
		// 0 and column 2 at 4.
		Vector3 targetPos = new Vector3(location.x * level.tileWidth - level.tileWidth, location.y * level.floorHeight, location.z * level.tileLenght);
		transform.position = targetPos;
	}

	public void render(){
		// Types without a case, such as UNASSIGNED, spawn nothing and leave any existing mesh in
		// place.
		switch(type){
		case Tile.Type.FLOOR:
			instantiateTilePrefab(level.floorPrefab);
			break;
		case Tile.Type.RAMP1:
			instantiateTilePrefab(level.ramp1Prefab);
			break;
		case Tile.Type.RAMP2:
			instantiateTilePrefab(level.ramp2Prefab);
			break;
		case Tile.Type.HOLE:
			instantiateTilePrefab(level.holePrefab);
			break;
		case Tile.Type.RANDOM:
			instantiateTilePrefab(level.randomPrefab);
			break;
		case Tile.Type.RANDOM_FLOOR_HOLE:
			instantiateTilePrefab(level.randomFloorHolePrefab);
			break;
		}
		
		
		switch(itemType){
		case ItemController.Type.COIN:
			instantiateItemPrefab(level.coinPrefab);
			break;
		case ItemController.Type.POWER_UP_FILLER:
			instantiateItemPrefab(level.fillerPowerUpPrefab);
			break;
		case ItemController.Type.POWER_UP_MAGNET:
			instantiateItemPrefab(level.magnetPowerUpPrefab);
			break;
		case ItemController.Type.POWER_UP_SPEED:
			instantiateItemPrefab(level.speedPowerUpPrefab);
			break;
		}
		
		// Only TUTORIAL triggers spawn a trigger object.
		switch(triggerType){
		case LevelTrigger.triggerType.TUTORIAL:
			instantiateTriggerPrefab();
			break;
		}
	}
	
	private void instantiateTilePrefab(Object prefab){
		if(mesh != null){
          // DestroyImmediate is used because this runs in edit mode, where deferred Destroy is not
          // allowed.
          DestroyImmediate(mesh);
		}
		GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		go.transform.parent = transform;
		mesh = go;
	}
	
    private void instantiateItemPrefab(Object prefab)
    {
        if (itemMesh != null)
        {
            DestroyImmediate(itemMesh);
        }
        GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
        go.transform.parent = transform;
        itemMesh = go;

        // Coins are recognised by prefab name, raised four units and given the stored coinSize.
        if (prefab.name == "Coin")
        {
            go.transform.position += Vector3.up * 4;
            Coin coin = go.GetComponent<Coin>();
            coin.setCoinSize(coinSize);
        }
    }
    
    private void instantiateTriggerPrefab() {
		if(triggerMesh != null){
          DestroyImmediate(triggerMesh);
		}
		GameObject go = Instantiate(level.triggerPrefab, transform.position, transform.rotation) as GameObject;
		go.transform.parent = transform;
		triggerMesh = go;
	}


	/// <summary>
	/// render also respawns the item and trigger children. A ramp is a RAMP1 followed by a RAMP2 at
	/// the next z, and changing either half turns the other half into FLOOR. For RAMP1 at z 4 and
	/// RAMP2 at z 5, setting z 4 to HOLE makes z 5 FLOOR, and the recursive check then stops
	/// because z 4 is no longer RAMP1.
	/// </summary>
	public void changeType(Tile.Type type){
		Tile.Type previous = this.type;
		DestroyImmediate(mesh);
		this.type = type;
		render();
		
		
		if(previous == Tile.Type.RAMP1 && nextTile.type == Tile.Type.RAMP2){
			nextTile.changeType(Tile.Type.FLOOR);
		}else if(previous == Tile.Type.RAMP2 && prevTile.type == Tile.Type.RAMP1){
			prevTile.changeType(Tile.Type.FLOOR);
		}
	}
	
    public void changeItemType(ItemController.Type itemType)
    {
        // Destroying first means that switching to UNASSIGNED leaves no item, since render spawns
        // none for it.
        DestroyImmediate(itemMesh);
        this.itemType = itemType;
        render();
    }
    
    public void changeCoinSize(Coin.CoinSize coinSize) {
		// This only stores the size; an existing coin picks it up on the next render of its item.
		this.coinSize = coinSize;
	}
	
	public void addTrigger() {
		// Works on the centre tile of this row, which is not necessarily this tile.
		Debug.Log(getCenterTile(this));
		TileEditor center = getCenterTile(this);
		center.triggerType = LevelTrigger.triggerType.TUTORIAL;
		center.instantiateTriggerPrefab();
	}
	
	public void removeTrigger() {
		TileEditor center = getCenterTile(this);
		if(center.triggerMesh != null){
          DestroyImmediate(center.triggerMesh);
		}
		center.triggerType = LevelTrigger.triggerType.UNASSIGNED;
	}
	
	public TileEditor getCenterTile(TileEditor tile) {
		// Callers pass this, so the lookup at x = 1 uses the same y and z.
		if(tile.location.x == 1){
			return tile;
		}
		TileEditor center = level.getTile(new TileLocation(1, location.y, location.z));
		
		return center;
	}
	
}
