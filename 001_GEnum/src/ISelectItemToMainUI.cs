/*
 * Callback taking one main item of type T and an array of selected T items.
 */
using UnityEngine;

public interface ISelectItemToMainUI<T>
{
	void OnSelectItem(T mainItem, T[] selectedItems);
}
