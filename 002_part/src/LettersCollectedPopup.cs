/*
 * Exposes four public GUI3DObject fields, one per letter; enabling the component takes no action.
 */
using UnityEngine;
using GUI3D;

public class LettersCollectedPopup : MonoBehaviour
{
    public GUI3DObject LetterF;
    public GUI3DObject LetterR;
    public GUI3DObject LetterE;
    public GUI3DObject LetterD;

    void OnEnable()
    {
    }
}
