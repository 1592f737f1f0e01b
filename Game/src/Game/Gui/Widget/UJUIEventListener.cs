using UnityEngine;

/// <summary>
/// The game's own input listener for NGUI objects. Attached to a button (usually through
/// GetAddComponent or AddMissingComponent), it answers the OnPress, OnClick, OnDragStart and
/// OnDrag messages that UICamera sends to the object under the touch, and forwards each one to
/// the matching delegate with this object as the sender. A null delegate means no handler. Like
/// NGUI's own listener, it hears no click or press on a button switched off (isEnabled false).
/// </summary>
public class UJUIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null && !UIButton.IsSwitchedOff(gameObject))
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null && !UIButton.IsSwitchedOff(gameObject))
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDragStart()
    {
        if (onDragStart != null)
        {
            onDragStart(gameObject);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }
}
