/*
 * Struct bundling a popup's depths, name, container, instance and camera; assigning it copies
 * every field.
 */
using UnityEngine;

public struct stPopupData
{
	public int uiDepth;

	public int uiMaxDepth;

	public int camDepth;

	public string popupName;

	public UIContainer container;

	public GameObject instance;

	public UICamera camera;
}
