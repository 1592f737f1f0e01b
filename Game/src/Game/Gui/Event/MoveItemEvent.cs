/*
 * Event carrying a dragged item's source object and its clone, plus a drop surface when the
 * three-argument constructor is used; with the two-argument constructor, dropSurface stays null.
 * The integer constants identify the drag, drop and move phases.
 */
using Game.Core.Event;
using UnityEngine;

namespace Game.Gui.Event {
  public class MoveItemEvent : EventBase {
    public MoveItemEvent(GameObject go, GameObject clone) {
      source = go;
      this.clone = clone;
    }

    public MoveItemEvent(GameObject go, GameObject clone, GameObject surface) {
      source = go;
      this.clone = clone;
      dropSurface = surface;
    }

    public const int ITEM_ON_DRAG = 1;
    public const int ITEM_ON_DROP = 2;
    public const int ITEM_ON_MOVE = 3;
    public GameObject source { get; private set; }
    public GameObject clone { get; private set; }
    public GameObject dropSurface { get; private set; }
  }
}
