/*
 * Holds the hand rigidbodies and a throwing flag that StartThrow and StopThrow set; FixedUpdate
 * does nothing.
 */
using UnityEngine;

public class CharacterArms : MonoBehaviour {
    public Rigidbody[] hands;
    public bool throwing;   

    public void StartThrow(){
        this.throwing = true;
    }

    public void StopThrow(){
        this.throwing = false;
    }

    private void FixedUpdate(){
    }

}
