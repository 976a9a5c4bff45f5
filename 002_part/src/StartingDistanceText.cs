using UnityEngine;

public class StartingDistanceText : MonoBehaviour 
{

    GUI3DText text;

    /// <summary>
    /// Sets the GUI3DText on this object to "0" once, and needs that component to be present.
    /// </summary>
    void Awake()
    {
        text = GetComponent<GUI3DText>();
        text.Text = "0";
    }
    // Update is called once per frame
    void Update () 
    {
    }    
}
