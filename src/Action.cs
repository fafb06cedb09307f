/*
 * Defines actions as game elements whose perform call changes scene objects. One switches a
 * referenced object and a list of objects found by name on or off together, one sets a renderer's
 * material color, and one switches a single object off. Each subclass holds its own target fields
 * and does all of its work inside perform.
 */
using UnityEngine;

public abstract class Action : GameElement
{
    public abstract void perform();
}

public class ActionActivate : Action
{
    public string[] objectList; //using the string name of the game object for now
    public GameObject target;
    private GameObject go;
    public bool deactivate = false;

    public override void perform()
    {
        if (target != null)
        {
            if (!deactivate)
            {
                target.SetActiveRecursively(true);
            }
            else
            {
                target.SetActiveRecursively(false);
            }
        }

        foreach(string s in objectList)
        {
            go = GameObject.Find(s);
            // Names that match no object are skipped. GameObject.Find only matches active objects.
            if (go == null)
                continue;
            if (!deactivate)
            {
                go.SetActiveRecursively(true);
            }
            else
            {
                go.SetActiveRecursively(false);
            }
        }
    }
}

public class ActionChangeColor : Action
{
    public GameObject target;
    public Color color;

    public override void perform()
    {
        target.renderer.material.color = color;
    }
}

public class ActionDeactivate : Action
{
    public GameObject target;

    public override void perform()
    {
        target.SetActiveRecursively(false);
    }
}
