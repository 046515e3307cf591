/*
 * On enable, tells this object and its ancestors that the town view became active.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DarkTonic.MasterAudio;

public class UITown : MonoBehaviour
{
    void OnEnable()
    {
        SendMessageUpwards("OnTownSceneEnabled", SendMessageOptions.DontRequireReceiver);
    }
}
