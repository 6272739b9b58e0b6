/*
 * Sets the Nombre text element to the string passed to SetText.
 */
using TMPro;
using UnityEngine;

public class PanelCategoria : MonoBehaviour
{
    public TMP_Text Nombre;
    public void SetText(string _text)
    {
        Nombre.text = _text;
    }
   
}
