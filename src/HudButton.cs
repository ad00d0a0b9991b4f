/*
 * Pressing this UI element sends DisablePedal to ancestors and releasing sends EnablePedal, so HUD
 * button taps don't count as throttle input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HudButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void OnPointerDown(PointerEventData eventData) {
		Synelio.Log("HudButton: OnPointerDown"); 
		SendMessageUpwards("DisablePedal");
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		Synelio.Log("HudButton: OnPointerUp"); 
		SendMessageUpwards("EnablePedal");
	}
}
