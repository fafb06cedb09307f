/*
 * A GameElement subclass that adds no members of its own.
 */
using UnityEngine;

public class ItemEditor : GameElement {
}
