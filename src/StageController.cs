/*
 * Advances the run through stages as the level grows, and each stage ends farther out than the
 * last. When the level adds a block, or the first tile passes the stage distance, onSetupNextStage
 * appends a transition path, places a totem midway along it and increments the stage. Entering the
 * totem later plays the background color change from the previous stage's color to the current
 * one. Stage colors and wall materials cycle through their arrays by stage number.
 */
using UnityEngine;

public class StageController : Controller
{
    public BackgroundTransitionController bkgTransition;

			public EnvironmentController environmentController;
    public TotemController totemController;

    private Level level;

    public Color[] stageBackgroundColors;
    public Material[] stageWallMaterials;

    public float baseDistanceIncrement = 700;
    public float baseDistanceIncrementOnTuto = 1100;
    public float distanceIncreaseFactor = 1.1f;

    public int currentStage = 1;

    public float currentStageDistance {
        get {
            if (GameController.Instance.tutoController.isTutoSession && currentStage < 3)
            {
                // The stage distance is the base times the stage raised to the factor. With 700
                // and 1.1, stage 1 ends at 700 and stage 2 at about 700 * 2.14 = 1500. Tutorial
                // sessions use the longer base only for stages 1 and 2.
                return baseDistanceIncrementOnTuto * Mathf.Pow(currentStage, distanceIncreaseFactor);
            }
            else
            {
                return baseDistanceIncrement * Mathf.Pow(currentStage, distanceIncreaseFactor);
            }
        }
    }

    public int currentColorForStage {
        get {
            // Stage numbers start at 1, so stage 1 maps to index 0. With 4 colors, stage 5 wraps
            // back to index 0.
            return (currentStage - 1) % stageBackgroundColors.Length;
        }
    }

    public Color currentStageColor {
        get {
            return stageBackgroundColors[currentColorForStage];
        }
    }

    public Color nextStageColor {
        get {
            return stageBackgroundColors[(currentColorForStage + 1) % stageBackgroundColors.Length];
        }
    }

    public Color previousStageColor {
        get {
            // Index 0 wraps to the last color instead of going negative.
            return stageBackgroundColors[currentColorForStage - 1 < 0 ? stageBackgroundColors.Length - 1 : currentColorForStage  -1];
        }
    }

    public Material currentWallMaterial {
        get
        {
            return stageWallMaterials[currentColorForStage];
        }
    }

    void Awake()
    {
				environmentController = GameController.Instance.environmentController;
        totemController = GameController.Instance.totemController;
    }

    public override void init()
    {
        level = GameController.Instance.level;
        currentStage = 1;
        bkgTransition.Set(currentStageColor, currentStageColor);
    }

    public override void fixedUpdate()
    {
        if(level.firstTile.location.z > currentStageDistance)
        {
		      Debug.Log("onSetupNextStage");
						onSetupNextStage();
        }
    }

    public override void reset()
    {
        bkgTransition.Play(currentStageColor, stageBackgroundColors[0], 3);
        currentStage = 1;
    }

    public void onLevelAddsBlock()
    {
        environmentController.onLevelAddsBlock();

				if(checkIfNextStageIsNeeded()) {
      	   onSetupNextStage();
				}

    }

    private bool checkIfNextStageIsNeeded()
    {
        return level.lastTile.transform.position.z >= currentStageDistance;
    }

    public void onSetupNextStage()
    {
			// Until the tutorial is completed, no transition is built and the stage number does
			// not change. The distance check therefore stays true on every call.
			if(!GameController.Instance.tutoController.isTutoCompleted) {
				return;
			}

			Debug.Log("OnSetupNextStage");

				Tile initialTile = level.lastTile;

				level.addStageTransitionPath ();

				Tile finalTile = level.lastTile;

				int distance = finalTile.location.z - initialTile.location.z;

				int repetitions = 4;

				// The totem sits halfway along the new path plus four tiles. A path from z 100 to
				// 120 puts it at z 100 + 10 + 4 = 114.
				int totemPosition = (initialTile.location.z + (int)Mathf.Floor(distance/2)) + repetitions;

				Tile t = level.getTile(1, 0, totemPosition);

				totemController.OnAddTotem( t.gameObject.transform.position  );

				currentStage++;
    }

    public void onEnterTotem()
    {
		if (ApplicationController.Instance.isLite) {

						// In the lite build, a tutorial session ends only from stage 3 on, while a
						// normal session ends at its first totem. Neither branch plays the stage
						// color change.
						if (GameController.Instance.tutoController.isTutoSession && currentStage >= 3) {
								OnLiteSessionEnd ();

						} else if (!GameController.Instance.tutoController.isTutoSession) {
								OnLiteSessionEnd ();
						}

				} else {

			if(GameController.Instance.tutoController.isTutoCompleted) ApplicationController.Instance.timelineController.play("StageTransitionTimeline");

        	GameController.Instance.stageController.onPlayNextStage();

		}
    }

	private void OnLiteSessionEnd()
	{
		ApplicationController.Instance.timelineController.play("PreDeathTimeline");
	}

    public void onPlayNextStage()
    {
        bkgTransition.Play(previousStageColor, currentStageColor, 3);
    }
}
