/*
 * Toggles a contents object; Hide runs the OnHide hook before deactivating it.
 */
using UnityEngine;

public class BasicPanel : MonoBehaviour {

	public GameObject contents;

	public void Show()
	{
		contents.SetActive(true);
	}

	public void Hide()
	{
		OnHide();
		contents.SetActive(false);
	}

	protected virtual void OnHide()
	{
	}
}
