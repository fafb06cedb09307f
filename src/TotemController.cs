/*
 * Spawns pooled totems at given positions under this object and keeps them in a queue, so reset
 * can return every one of them to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
public class TotemController : Controller
{
    Level level;
    StageController stageController;

    Queue<GameObject> totems = new Queue<GameObject>();

    void Start()
    {
        level = GameController.Instance.level;
        stageController = GameController.Instance.stageController;
    }

    public override void reset()
    {
        foreach (GameObject totem  in totems)
        {
            PoolController.Instance.pushElement(totem.gameObject);
        }

        totems.Clear();
    }

    public void OnAddTotem(Vector3 totemPosition)
    {
        // Totems come from the Common pool group and are parented to this controller's transform.
        GameObject totem = PoolController.Instance.getInstanceByName("Common", "Totem", transform, totemPosition);
        totems.Enqueue(totem);
    }
}
