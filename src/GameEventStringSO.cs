using System;
using UnityEngine;

/// <summary>
/// Event asset that hands a text to its listeners, such as the modal window.
/// </summary>
public class GameEventStringSO : ScriptableObject
{
    public event Action<string> Listeners;

    public void Raise(string texto)
    {
        Listeners?.Invoke(texto);
    }
}
