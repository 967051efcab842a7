/*
 * Holds a single material reference in a public field; no behavior.
 */
using UnityEngine;

public class HeadManage : MonoBehaviour
{
    public Material material;
}
