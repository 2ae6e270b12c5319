/*
 * Plays sound 0 when the pointer enters this UI element and sound 1 when it is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    public void OnPointerEnter(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(0);
    }

    public void OnPointerDown(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(1);
    }
}
