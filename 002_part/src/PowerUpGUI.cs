/*
 * Each time the component is enabled, it resets the assigned GUI object's world rotation to
 * identity and caches the sibling GUI3DPopup.
 */
using UnityEngine;
using GUI3D;

public class PowerUpGUI : MonoBehaviour
{
    public GUI3DObject GuiObject;
    
    GUI3DPopup popup;
    
    void OnEnable()
    {
        if(popup == null) {
            popup = GetComponent<GUI3DPopup>();
        }

        if(GuiObject != null) {
            GuiObject.transform.rotation = Quaternion.identity;
        }
    }
	
    void Update() {
    }
}
