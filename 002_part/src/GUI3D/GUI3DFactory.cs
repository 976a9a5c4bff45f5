using UnityEngine;

public static class GUI3DFactory
{
	/// <summary>
	/// A new GUI object under the parent, showing the named skin at its natural size.
	/// </summary>
	public static GUI3DObject CreateGUI3DObject(GameObject parent, string skinGroup, string skinName)
	{
		var go = new GameObject(skinName);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		var guiObject = go.AddComponent<GUI3DObject>();
		guiObject.RefreshMaterial(GUI3DGlobalParameters.Instance.GetSkinType(skinGroup, skinName));
		return guiObject;
	}
}
