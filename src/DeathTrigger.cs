/*
 * Destroys the networked root object for everyone when its trigger touches a collider on the
 * Bounds layer, but only on the client owning the root's PhotonView.
 */
using UnityEngine;
using Photon.Pun;

public class DeathTrigger : MonoBehaviour
{
    private PhotonView photonView;

    public void Awake()
    {
        photonView = transform.root.GetComponent<PhotonView>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(photonView != null && photonView.IsMine)
        {
            if (other.gameObject.layer.Equals(LayerMask.NameToLayer("Bounds")))
            {
                PhotonNetwork.Destroy(gameObject.transform.root.gameObject);
            }
        }
    }
}
