/*
 * Builds one tile of a layered grid course and decides its kind from the tiles around it. init
 * registers the tile with its level, places it in a difficulty band from its position, and picks a
 * type: fixed neighbour rules go first, then the band's rules, then a random draw. Neighbours are
 * looked up again through level.getTile on every access, so a tile sees only the tiles registered
 * before it. A separate computeBorders call turns the neighbours' types into edge flags, encodes
 * them as a piece name and fetches that piece from the pool. The difficulty band is drawn as a
 * coloured sphere in the editor.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class Tile : GameElement
{
    #region ებული
    /// <summary>
    /// Side length of the square border grid; reset and the loops assume it is 3.
    /// </summary>
    public const int NUMBERS = 3;

    #endregion

    #region ნუმერიკი
    /// <summary>
    /// Shared by every tile and subtracted from the z index before banding, so it moves where the
    /// easy band starts along the course.
    /// </summary>
    static public int initOffset = 0;

    public const float borderWidth = 0.4f;
    #endregion

    #region ბულეანი
    public bool isEmpty;
    #endregion
  
    #region ენამები
    public enum Type
    {
        FLOOR,
        HOLE,
        RAMP1,
        RAMP2,
        RANDOM,
        RANDOM_FLOOR_HOLE,
        COUNT,
        UNASSIGNED
    };

    public enum BorderType
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    };

    public enum Difficulty
    {
        EASY,
        MID,
        HARD,
        VERY_HARD
    };
    #endregion

    #region ობიექტები
    public Type type;
    public Difficulty difficulty;
    /// <summary>
    /// Every neighbour lookup goes through this, so it must be set before init or any neighbour
    /// property is read.
    /// </summary>
    public Level level;
    public int height;
    public TileMesh mesh;
    public TileLocation location = new TileLocation(0,0,0);
    public GameObject border;
    public GameObject prevTileGO;
    public GameObject nextTileGO;
    /// <summary>
    /// These GameObject references copy the neighbour tiles so they appear in the inspector; only
    /// setAroundTiles fills them, and they can go stale.
    /// </summary>
    public GameObject rightTileGO;
    public GameObject leftTileGO;
    public GameObject upperTileGO;
    public GameObject lowerTileGO;
    public GameObject lowerLeftTileGO;
    #endregion

    #region ვექტორები
    private Vector3 invertedBorderScale;
    #endregion

    #region ბაულენები
    /// <summary>
    /// Only the four edge cells are set: [0,1] left, [2,1] right, [1,0] the head towards the
    /// previous tile, and [1,2] the bottom towards the next tile.
    /// </summary>
    public bool[,] borders = new bool[NUMBERS, NUMBERS];
    #endregion
    
    #region თილები
    /// <summary>
    /// None of these is cached; each read does a fresh lookup and returns null where no tile is
    /// registered.
    /// </summary>
    public Tile prevTile { get { return getPrevTile(); } }
    public Tile nextTile { get { return getNextTile(); } }
    public Tile rightTile { get { return getRightTile(); } }
    public Tile leftTile { get { return getLeftTile(); } }
    public Tile upperTile { get { return getUpperTile(); } }
    public Tile lowerTile { get { return getLowerTile(); } }
    #endregion

    #region ლოგიკა
    public bool isFirst { get { return prevTile == null; } }
    public bool previousIsRamp1 { get { return prevTile != null && prevTile.type == Type.RAMP1; } }
    public bool previousIsRamp2 { get { return prevTile != null && prevTile.type == Type.RAMP2; } }
    public bool previousIsHole { get { return prevTile != null && prevTile.type == Type.HOLE; } }
    public bool previousIsFloor { get { return prevTile != null && prevTile.type == Type.FLOOR; } }
    public bool leftIsFloor { get { return leftTile != null && leftTile.type == Type.FLOOR; } }
    public bool rightIsFloor { get { return rightTile != null && rightTile.type == Type.FLOOR; } }
    
    /// <summary>
    /// True when the tile one row back and one level down is the second half of a ramp, so this
    /// tile is where that ramp lands.
    /// </summary>
    public bool previousLowerIsRamp2 { get { return (prevTile != null && prevTile.lowerTile != null && prevTile.lowerTile.type == Type.RAMP2); } }
    public bool lowerIsRamp1 { get { return (lowerTile != null && lowerTile.type == Type.RAMP1); } }
    public bool lowerIsRamp2 { get { return (lowerTile != null && lowerTile.type == Type.RAMP2); } }

    public bool previousLeftIsFloor { get { return prevTile != null && prevTile.leftTile != null && prevTile.leftTile.type == Type.FLOOR; } }
    public bool previousRightIsFloor { get { return prevTile != null && prevTile.rightTile != null && prevTile.rightTile.type == Type.FLOOR; } }

    /// <summary>
    /// A lower previous tile means this tile starts a raised run; a higher next tile means this run
    /// ends here.
    /// </summary>
    public bool isSectionStart { get { return (prevTile != null &&  prevTile.height < height); } }
    public bool isSectionEnd { get { return (nextTile != null && nextTile.height > height); } }
    #endregion

    #region ობიექტის დაბრუნება
    public Tile getPrevTile()
    {
        return level.getTile(location.x, location.y, location.z - 1);
    }

    public Tile getNextTile()
    {
        return level.getTile(location.x, location.y, location.z + 1);
    }
    public Tile getRightTile()
    {
        return level.getTile(location.x + 1, location.y, location.z);
    }

    public Tile getLeftTile()
    {
        return level.getTile(location.x - 1, location.y, location.z);
    }

    public Tile getUpperTile()
    {
        return level.getTile(location.x, location.y + 1, location.z);
    }

    public Tile getLowerTile()
    {
        return level.getTile(location.x, location.y - 1, location.z);
    }
    #endregion

    /// <summary>
    /// Order matters: the difficulty band must exist before the type is chosen, because the band
    /// rules read it. An explicit basic type can still be replaced by checkBasicTypeRestrictions.
    /// </summary>
    public void init(int indexX, int indexY, int indexZ, Type type = Tile.Type.UNASSIGNED)
    {
        this.type = type;
        location.locate(indexX, indexY, indexZ);
        // The location hash is the key; lookups for neighbours presumably build the same key.
        level.tilesDictionary.Add(location.GetHashCode(), this);
        setDifficultyArea();

        switch (type)
        {
            case Type.UNASSIGNED:
                getType();
                break;
            case Type.RANDOM:
                getType();
                break;
            case Type.RANDOM_FLOOR_HOLE:
                getRandomFloroHoleType();
                break;
            default:
                checkBasicTypeRestrictions();
                break;
        }

        relocate();
        setAroundTiles();
    }

    void Update()
    {
        // Pressing A while the component runs refreshes the neighbour references after tiles were
        // added later.
        if(Input.GetKeyDown(KeyCode.A))
        {
            setAroundTiles();
        }
    }

    public void setAroundTiles()
    {
        if(prevTile != null) { prevTileGO = prevTile.gameObject; }
        if(nextTile != null) { nextTileGO = nextTile.gameObject; }
        if(rightTile != null) { rightTileGO = rightTile.gameObject; }
        if(leftTile != null) { leftTileGO = leftTile.gameObject; }
        if(upperTile != null) { upperTileGO = upperTile.gameObject; }
        if(lowerTile != null) { lowerTileGO = lowerTile.gameObject; }
        // lowerLeftTileGO is the left neighbour of the tile below, one level down and one column
        // to the left.
        if(lowerTile != null && lowerTile.leftTile != null) {  lowerLeftTileGO = lowerTile.leftTile.gameObject; }
    }

    void relocate()
    {
        // Columns are 4 units apart, levels 12, rows 10, and the level's own height lifts every
        // level by 12 units. Example: location (1,0,3) with level.height 0 gives position (0, 0,
        // 30).
        Vector3 tilePos = new Vector3(location.x * Level.tileWidth - Level.tileWidth, location.y * Level.floorHeight + level.height * Level.floorHeight, location.z * Level.tileLenght);
        transform.position = tilePos;
    }

    private void instantiateTilePrefab(string prefab)
    {
        GameObject go = PoolController.Instance.getInstanceByName("PrimeTiles", prefab, transform, transform.position);
        mesh = go.GetComponent<TileMesh>();
    }

    #region ტაილის განლაგების ლოგიკა
    /// <summary>
    /// The first rule that matches wins. Fixed neighbour rules come first, then the difficulty
    /// rules, and only then a random draw.
    /// </summary>
    private void getType()
    {
        if (checkBasicTypeRestrictions())
            return;

        if(getAreaConditions())
            return;

        // After a hole or a finished ramp, or at a raised start whose upper-previous tile is a
        // hole, only floor or hole may follow. Level y == 2 never draws ramps.
        if (previousIsHole || previousIsRamp2 || (isSectionStart && prevTile != null && prevTile.upperTile != null && prevTile.upperTile.type == Tile.Type.HOLE))
            type = getRandomFloorOrHole();   
        else if (location.y == 2)
            type = getRandomFloorOrHole();
        else
            type = getRandomType();
    }

    private void getRandomFloroHoleType()
    {
        if (checkBasicTypeRestrictions())
            return;

        if (getAreaConditions())
            return;
       
        type = getRandomFloorOrHole();
    }

    /// <summary>
    /// Returns true once it has set the type. A RAMP1 is always followed by RAMP2, any tile over a
    /// ramp is a hole, and a ramp's landing is a floor.
    /// </summary>
    private bool checkBasicTypeRestrictions()
    {
        if (previousIsRamp1 || (isSectionStart && upperTile != null && upperTile.previousIsRamp1))
        {
            type = Type.RAMP2;
            return true;
        }

        if (lowerIsRamp1 || lowerIsRamp2)
        {
            type = Type.HOLE;
            return true;
        }

        if (previousLowerIsRamp2 || (isSectionStart && previousIsRamp2))
        {
            type = Type.FLOOR;
            return true;
        }

        if (isSectionStart && previousIsHole)
        {
            type = getRandomFloorOrHole();
            return true;
        }
            
        return false;
    }

    private bool getAreaConditions()
    {
        switch(difficulty)
        {
            case Difficulty.EASY:
                return easyAreaConditions();
            case Difficulty.MID:
                return midAreaConditions();
            case Difficulty.HARD:
                return hardAreaConditions();
            case Difficulty.VERY_HARD:
                return veryHardAreaConditions();
        }

        return false;
    }

    private void setDifficultyArea()
    {
        // The band index grows along z and jumps by difficultyIncreaseFactor per level. Example: z
        // 12, initOffset 0, y 1, factor 5 gives 17. With intervals of 10 and 20, that falls in
        // MID.
        float bandIndex = location.z - initOffset + location.y * level.difficultyIncreaseFactor;

        if(bandIndex >= 0 && bandIndex < level.easyInterval)
        {
            this.difficulty = Difficulty.EASY;
        }
        else if (bandIndex >= level.easyInterval && bandIndex < level.midInterval)
        {
            this.difficulty = Difficulty.MID;
        }
        else if (bandIndex >= level.midInterval && bandIndex < level.hardInterval)
        {
            this.difficulty = Difficulty.HARD;
        }
        else if (bandIndex >= level.hardInterval)
        {
            this.difficulty = Difficulty.VERY_HARD;
        }
        else
        {
            this.difficulty = Difficulty.VERY_HARD;
        }
    }

    /// <summary>
    /// On easy ground a hole is followed by at least two floors. The second check covers hole, then
    /// floor, then this tile.
    /// </summary>
    private bool easyAreaConditions()
    {
        if (prevTile != null && previousIsHole)
        {
            type = Type.FLOOR;
            return true;
        }
        
        if(prevTile != null && prevTile.prevTile != null && prevTile.previousIsHole && previousIsFloor)
        {
            type = Type.FLOOR;
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Only the tile straight after a hole is forced to floor, so holes can return sooner than on
    /// easy ground.
    /// </summary>
    private bool midAreaConditions()
    {
        if (prevTile != null && previousIsHole )
        {
            type = Type.FLOOR;
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Holes come in pairs followed by two floors. Trace: after one hole, this tile becomes a HOLE.
    /// With two holes behind, it becomes a FLOOR. With a floor behind and a hole two back, it is
    /// again a FLOOR.
    /// </summary>
    private bool hardAreaConditions()
    {
        if(prevTile != null && prevTile.prevTile != null && prevTile.previousIsHole && previousIsHole)
        {
            type = Type.FLOOR;
            return true;
        }

        if (previousIsHole)
        {
            type = Type.HOLE;
            return true;
        }

        if(prevTile != null && prevTile.previousIsHole)
        {
            type = Type.FLOOR;
            return true;
        }

        return false;
    }

	/// <summary>
	/// Sets nothing, so very hard tiles always fall through to the random draw.
	/// </summary>
	private bool veryHardAreaConditions(){ return false; }

    private Type getRandomType()
    {
        return GameController.Instance.tileProbabilityController.getTileTypeByDifficulty(difficulty);
    }

    private Type getRandomFloorOrHole()
    {
        // The int overload of Range excludes its upper bound, so this returns FLOOR or HOLE with
        // equal chance.
        int rand = UnityEngine.Random.Range((int)Type.FLOOR, (int)Type.HOLE + 1);
        return (Type)rand;
    }
    #endregion

    #region ტაილის საზღვრების დადგენის ლოგიკა
    /// <summary>
    /// Border flags are rebuilt from scratch on each call. The tile and its neighbours must already
    /// have their final types, since every flag comes from comparing them.
    /// </summary>
    public void computeBorders()
    {
        reset(false);

        // A side gets a border at the course edge or where the neighbour's type differs from this
        // tile's.
        if(leftTile == null || (leftTile != null && requireBorderSide(this, leftTile)))
            borders[0, 1] = true;
     
        if(rightTile == null || (rightTile != null && requireBorderSide(this, rightTile)))
           borders[2, 1] = true;
      
        if(type == Type.FLOOR)
        {
            if (isSectionStart)
            {
                // At a raised start the head is compared with the tile above the previous one, the
                // one on this tile's level.
                if(prevTile.upperTile == null || (prevTile.upperTile != null && requireBorderHaedSectionStart(prevTile.upperTile)))
                    borders[1, 0] = true;
            }
            else
            {
                if(prevTile == null || (prevTile != null && requireBorderHaed(prevTile)))
                    borders[1, 0] = true;
            }

            if (isSectionEnd)
            {
                if (nextTile.lowerTile == null || (nextTile.lowerTile != null && requireBorderBottomSectionEnd(nextTile.lowerTile)))
                    borders[1, 2] = true;
            }
            else
            {
                if (nextTile == null || (nextTile != null && requireBorderBottom(nextTile)))
                    borders[1, 2] = true;
            }
        }

        // At the outer edge the built-in side flag is cleared and a separate border piece is
        // placed instead. Because of the else-if, only the left edge gets one when both neighbours
        // are missing.
        if (type != Tile.Type.HOLE)
        {
            if(leftTile == null)
            {
                borders[0, 1] = false;
                instanceSideBorder(true);
            }
            else if(rightTile == null)
            {
                borders[2, 1] = false;
                instanceSideBorder(false);
            }
        }

        instanceTile();
    }

    /// <summary>
    /// The border piece matches the ramp shape. On the right side it is mirrored by making its x
    /// scale negative.
    /// </summary>
    private void instanceSideBorder(bool isLeft)
    {
        string prefab;

        if (type == Type.RAMP1)
            prefab = "BorderRamp1";
        else if (type == Type.RAMP2)
            prefab = "BorderRamp2";
        else
            prefab = "BorderFloor";

        GameObject borderGO = PoolController.Instance.getInstanceByName("Tiles", prefab, transform);
        this.border = borderGO;

        if (isLeft)
        {
            borderGO.transform.localPosition = Vector3.zero;
            borderGO.transform.localScale = Vector3.one;
        }
        else
        {
            borderGO.transform.localPosition = Vector3.zero;
            invertedBorderScale = borderGO.transform.localScale;
            invertedBorderScale.x = -Mathf.Abs(invertedBorderScale.x);
            borderGO.transform.localScale = invertedBorderScale;
        }
    }

    private void instanceTile()
    {
        GameObject go;

        // Hole pieces exist only on the lowest level; a higher hole gets no piece and its mesh
        // stays as it was.
        if (type == Type.HOLE)
        {
            if (location.y == 0)
            {
                go = PoolController.Instance.getInstanceByName("Tiles",  "TileHole");
                mesh = go.GetComponent<TileMesh>();

                // Whether the character has the speed power-up, shown as a non-null result, is
                // passed to the level with every hole placed.
                if (GameController.Instance.charController.hasPowerUp(PowerUp.Type.SPEED) == null)
                {
                    level.setHoleTile(false, this);
                }
                else
                {
                    level.setHoleTile(true, this);
                }

                level.holeTiles.Add(this);
            }
            else
                return;
        }
        else
        {
            string pieceName = calculateTileNumber();
            go = PoolController.Instance.getInstanceByName("Tiles", pieceName);

            if(pieceName == "Tile00")
            {
                // Range(0,2) returns 0 or 1, so the borderless floor piece is turned 180 degrees
                // about the vertical axis half the time.
                if(UnityEngine.Random.Range(0,2) == 1)
                    go.transform.localEulerAngles = new Vector3(0,180,0);
            }
        }

        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        mesh = go.GetComponent<TileMesh>();

        if (mesh == null)
        {
            Debug.LogWarning(this.name);
        }
    }

    /// <summary>
    /// Each edge flag adds its bit: bottom 1, right 2, head 4, left 8. Example: head and left
    /// borders give 12, which selects "Tile12".
    /// </summary>
    private string calculateTileNumber()
    {
        int tileNumber = 0;

        if(borders[1, 2])
            tileNumber += 1;

        if (borders[2, 1])
            tileNumber += 2;

        if (borders[1, 0])
            tileNumber += 4;

        if (borders[0, 1])
            tileNumber += 8;     

        if(type == Type.FLOOR)
        {
            switch (tileNumber)
            {
                case 0:
                    return "Tile00";
                case 1:
                    return "Tile01";
                case 2:
                    return "Tile02";
                case 3:
                    return "Tile03";
                case 4:
                    return "Tile04";
                case 5:
                    return "Tile05";
                case 6:
                    return "Tile06";
                case 7:
                    return "Tile07";
                case 8:
                    return "Tile08";
                case 9:
                    return "Tile09";
                case 10:
                    return "Tile10";
                case 11:
                    return "Tile11";
                case 12:
                    return "Tile12";
                case 13:
                    return "Tile13";
                case 14:
                    return "Tile14";
                case 15:
                    return "Tile15";
            }
        }

        // Ramps use only the side bits, so just 0, 2, 8 and 10 have pieces; any other code ends at
        // the empty name below.
        if (type == Type.RAMP1)
        {
            switch (tileNumber)
            {
                case 0:
                    return "Ramp1Tile00";
                case 2:
                    return "Ramp1Tile02";
                case 8:
                    return "Ramp1Tile08";
                case 10:
                    return "Ramp1Tile10";
            }
        }

        if (type == Type.RAMP2)
        {
            switch (tileNumber)
            {
                case 0:
                    return "Ramp2Tile00";
                case 2:
                    return "Ramp2Tile02";
                case 8:
                    return "Ramp2Tile08";
                case 10:
                    return "Ramp2Tile10";
            }
        }

        return String.Empty;
    }
    #endregion

    #region ტაილის საზღვრების საჭიროებები
    /// <summary>
    /// By operator precedence this reads (hole not above a second ramp half) or a second ramp half.
    /// Example: a HOLE over a RAMP2 gives false, because the ramp fills that edge.
    /// </summary>
    private bool requireBorderHaed(Tile prevTile)
    {
        return prevTile.type == Type.HOLE && (prevTile.lowerTile == null || prevTile.lowerTile.type != Tile.Type.RAMP2) || prevTile.type == Tile.Type.RAMP2;
    }

    /// <summary>
    /// True when the tile above the previous one is not a floor and does not sit on a second ramp
    /// half.
    /// </summary>
    private bool requireBorderHaedSectionStart(Tile prevUpperTile)
    {
        return prevUpperTile.lowerTile.type != Tile.Type.RAMP2 && prevUpperTile != null && !(prevUpperTile.type == Tile.Type.FLOOR);
    }

    private bool requireBorderBottom(Tile nextTile)
    {
        return (nextTile.type == Tile.Type.HOLE);
    }


    private bool requireBorderBottomSectionEnd(Tile nextLowerTile)
    {

        return (nextLowerTile.type == Tile.Type.HOLE);
    }

    /// <summary>
    /// Floor and the two ramp halves need a side border only against a different type. A hole never
    /// asks for one here.
    /// </summary>
    private bool requireBorderSide(Tile tile, Tile sideTile)
    {
        if (tile.type == Type.FLOOR)
        {
            return !(sideTile.type == Type.FLOOR);
        }

        if (tile.type == Type.RAMP1)
        {
            return !(sideTile.type == Type.RAMP1);
        }

        if (tile.type == Type.RAMP2)
        {
            return !(sideTile.type == Type.RAMP2);
        }

        return false;
    }

    /// <summary>
    /// A corner needs a border when the corner tile is not floor and neither it nor the head tile
    /// sits on a second ramp half.
    /// </summary>
    private bool requireBorderCorner(Tile cornerTile, Tile headTile)
    {
        return cornerTile.type != Type.FLOOR && !(cornerTile.lowerTile != null && cornerTile.lowerTile.type == Type.RAMP2) && !(headTile.lowerTile != null && headTile.lowerTile.type == Type.RAMP2);
    }
    #endregion


    /// <summary>
    /// Fills all nine cells, so computeBorders passes false to start from no borders. It also
    /// always marks the tile empty.
    /// </summary>
    public void reset(bool hasBorder = true)
    {
        isEmpty = true;

        for (int i = 0; i < NUMBERS; i++)
        {
            for (int j = 0; j < NUMBERS; j++)
            {
                borders[i, j] = hasBorder;
            }
        }
    }

    void OnDrawGizmos()
    {
        drawDifficultyGizmos();
    }

    private void drawDifficultyGizmos()
    {
        // Each band gets its own colour at 10% opacity: green easy, blue mid, orange hard and red
        // very hard. Each tile gets a sphere of radius 3.
        Color gizmoColor = new Color();

        float a = 0.1f;
        

        if(difficulty == Tile.Difficulty.EASY)
        {
            gizmoColor = Color.green;
        }
        else if(difficulty == Tile.Difficulty.MID)
        {
            gizmoColor = Color.blue;
        }
        else if (difficulty == Tile.Difficulty.HARD)
        {
            gizmoColor = new Color(1f, 165f / 255f, 0f);
        }
        else if (difficulty == Tile.Difficulty.VERY_HARD)
        {
            gizmoColor = Color.red;
        }

        gizmoColor.a = a;
        Gizmos.color = gizmoColor;      
        Gizmos.DrawSphere(transform.position, 3);
        
    }

}
