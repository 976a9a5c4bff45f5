/*
 * When its GUI3DPopup is enabled, sets the popup's icon from Params laid out as { atlas name,
 * image name, optional float scale }, resolving the skin through GUI3DGlobalParameters. A popup
 * without an icon, or with Params in any other shape, keeps its current icon.
 */
using DangerousSports.GameButton;
using DangerousSports;
using UnityEngine;

public class InfoPopup : MonoBehaviour
{
	private GUI3DPopup popup;
	
	private void OnEnable()
	{
		if (popup == null) {
			popup = GetComponent<GUI3DPopup>();
		}
		
		if (popup != null) {
			object[] p = popup.Params;
			if (p != null && popup.Icon != null && p.Length >= 2 && p[0] is string && p[1] is string) {
				string atlas = p[0] as string;
				string image = p[1] as string;
				float scale = 1;
				
				// p[2] must be a boxed float; an int such as 2 fails this check and leaves scale
				// at 1.
				if (p.Length >= 3 && p[2] is float) {
					scale = (float)p[2];
				}
				
				GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(atlas, image);
				
				popup.Icon.ObjectSize = Vector2.zero;
	            popup.Icon.RefreshMaterial(skinType);
				
				if (scale != 1) {
					popup.Icon.ObjectSize = new Vector2(popup.Icon.ObjectSize.x * scale, popup.Icon.ObjectSize.y * scale);
		            popup.Icon.RefreshMaterial(skinType, true);
				}
			}
		}
	}
}
