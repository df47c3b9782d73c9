/*
 * Extension helpers for transforms and colors.
 */
using UnityEngine;
using System;
using System.Globalization;

public static class Utility {
	public static void DisableChild(this Transform t){
		foreach (Transform child in t) {
			child.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Parses "r,g,b" with invariant culture, so dots are always the decimal mark; alpha is always
	/// 1. Fewer than three parts throws.
	/// </summary>
	public static Color Parsecolor(this Color c, string color){
		string[] val = color.Split (',');
		return new Color ((float)double.Parse(val [0], CultureInfo.InvariantCulture), (float)double.Parse(val [1], CultureInfo.InvariantCulture), (float)double.Parse(val [2], CultureInfo.InvariantCulture));
		
	}
	/// <summary>
	/// Moves the transform to the last sibling slot, after a temporary sibling is added under the
	/// same parent. If its index is still 0, it returns true. Otherwise the old index is restored.
	/// The temporary object is destroyed in every case.
	/// </summary>
	internal static bool IsPrefabGhost(this Transform This)
	{
		var tempParent = new GameObject();
		try
		{
			tempParent.transform.parent = This.parent;
			int SiblingIndex = This.GetSiblingIndex();
			This.SetSiblingIndex(int.MaxValue);
			if (This.GetSiblingIndex() == 0) return true;
			This.SetSiblingIndex(SiblingIndex);
			return false;
		}
		finally
		{
			MonoBehaviour.DestroyImmediate(tempParent);
		}
	}
}
