/*
 * Shows a given skin on a character by activating the head at index skinId. It moves that head and
 * every child transform onto layer 4 and copies the head's material to the body mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkinManage : MonoBehaviour
{
    public List<GameObject> headList;
    public SkinnedMeshRenderer skinnedMesh;
    public void ShowSkin(int skinId)
    {
        headList[skinId].SetActive(true);
        foreach (Transform tran in headList[skinId].GetComponentsInChildren<Transform>())
        {
            tran.gameObject.layer = 4;
        }
        skinnedMesh.material = headList[skinId].GetComponent<HeadManage>().material;
    }
}
