/*
 * Each time the arena bonus view is enabled, hides its three item bars and the three pet objects
 * that Awake found by child name, so item needs at least three entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDungeonResultArenaBonus : MonoBehaviour
{
    public List<UIItemBar> item = new List<UIItemBar>();
    private List<GameObject> pet = new List<GameObject>();

    void Awake()
    {
        pet.Add(DSUtil.FindChild(gameObject, "Pet1"));
        pet.Add(DSUtil.FindChild(gameObject, "Pet2"));
        pet.Add(DSUtil.FindChild(gameObject, "Pet3"));
    }

    void OnEnable()
    {
        item[0].gameObject.SetActive(false);
        item[1].gameObject.SetActive(false);
        item[2].gameObject.SetActive(false);
        pet[0].SetActive(false);
        pet[1].SetActive(false);
        pet[2].SetActive(false);
    }
}
