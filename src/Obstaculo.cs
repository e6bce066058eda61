/*
 * Carries a damage value set on an obstacle object; it has no behaviour.
 */
using UnityEngine;

public class Obstaculo : MonoBehaviour
{
    public int damage;
}
