/*
 * Plays the settings hover sound (10) and press sound (11) for this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingsButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    public void OnPointerEnter(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(10);
    }

    public void OnPointerDown(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(11);
    }
}
