/*
 * Pressing X turns on the shoot animation flag, waits one second, spawns a copy of flecha at the
 * spawner's position and rotation, then turns the flag off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bowman : MonoBehaviour
{
    private Animator anim;

    public GameObject flecha;
    public GameObject spawner;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.X)){
            print("Disparandos");
            // Each press starts its own coroutine, so presses under a second apart overlap and
            // each spawns one copy.
            StartCoroutine(WaitFor(1f));
        }
    }

    void OnMouseDown () {
    }

    IEnumerator WaitFor(float seconds){
        anim.SetBool("shoot", true);
        yield return new WaitForSeconds(seconds);
        Instantiate(flecha, spawner.transform.position, spawner.transform.rotation);
        anim.SetBool("shoot", false);
    }

    
}
