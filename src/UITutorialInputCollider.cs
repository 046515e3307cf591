/*
 * Enables and places two box colliders to suit the tutorial step: attack, skill, potion or none.
 * Awake disables both colliders until a step is chosen.
 */
using UnityEngine;

public class UITutorialInputCollider : MonoBehaviour {
    public BoxCollider m_collider1;
    public BoxCollider m_collider2;

    private void Awake() {
        SetNone();
    }

    public void SetNone() {
        m_collider1.enabled = false;
        m_collider2.enabled = false;
    }

    public void SetAttack() {
        m_collider1.enabled = true;
        m_collider2.enabled = true;
        m_collider1.center = new Vector3(0, -660, -10);
        m_collider2.center = new Vector3(0, 700, -10);
    }

    public void SetSkill() {
        m_collider1.enabled = true;
        m_collider2.enabled = true;
        m_collider1.center = new Vector3(0, -250, -10);
        m_collider2.center = new Vector3(0, 836, -10);
    }

    public void SetPotion() {
        m_collider1.enabled = true;
        // Potion uses only the first collider. The second keeps whatever center it had but is
        // disabled.
        m_collider2.enabled = false;
        m_collider1.center = new Vector3(0, 125, -10);
    }
}
