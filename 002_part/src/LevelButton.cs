/*
 * On enable, fills Checkbox from child GUI3DCheckbox components only while the array is still
 * null.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{    
    public GUI3DCheckbox[] Checkbox;    
    public GUI3DOption Option;

    void OnEnable()
    {
        if(Checkbox == null)
        {
            Checkbox = GetComponentsInChildren<GUI3DCheckbox>();
        }        
    }
}
