/*
 * On enable, hides this object when isVisible returns false. It uses GUI3DText if present, then
 * GUI3DObject, and deactivates the GameObject only if neither exists.
 */
using UnityEngine;

public class ShowOnlyOnPlatforms : MonoBehaviour
{
	public bool DisableOnOuya = true;
	public RuntimePlatform[] platforms;
	public bool Disable;
    public bool showOnAmazonKindle = true;
	public bool DisableIfNotOuya;
    GUI3DObject guiObject;
    GUI3DText text;

    void OnEnable()
    {
        if(guiObject == null)
        {
            guiObject = GetComponent<GUI3DObject>();
        }
		
        if(text == null)
        {
            text = GetComponent<GUI3DText>();
        }
		
		if(!isVisible()) {
			if(text != null)
			{
				text.SetVisible(false);
			}
			else
			if(guiObject != null)
			{
				guiObject.SetVisible(false);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
    }

    bool isVisible()
    {
		// With a platform list, a matching platform gives true only when Disable, DisableIfNotOuya
		// and showOnAmazonKindle are all false, and no match returns Disable. With no list, the
		// result is !Disable. With the defaults, a matching platform therefore gives false.
		if(platforms != null && platforms.Length > 0) {
			foreach(RuntimePlatform platform in platforms) {
				
				// Disable If Is the Platform
				if(Application.platform == platform) {
					if(Disable || DisableIfNotOuya || showOnAmazonKindle) {
                        return false;
                    }
                    return true;
				}
			}

			return Disable;
		}
		return !Disable;
    }
}
