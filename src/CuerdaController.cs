/*
 * A trigger hit from an object tagged Flecha sets the cayendo flag, removes this object after one
 * second and waits a second before the rompe clip. Frames in the Candelabro_fall state destroy the
 * tagged box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CuerdaController : MonoBehaviour
{
    public Animator anim;

    

    public AudioClip rompe;



    void Start()
    {
        // Replaces any Animator set in the Inspector with the one on this object.
        anim = GetComponent<Animator>();
    }
    void Update()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Candelabro_fall")){
            Destroy(GameObject.FindGameObjectWithTag("BigFuckingBox"));

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Flecha"){
            StartCoroutine(WaitFor(1f));
            anim.SetBool("cayendo", true);
            Destroy(this.gameObject,1f);
        }
    }
    IEnumerator WaitFor(float seconds){

        yield return new WaitForSeconds(seconds);
        if (rompe != null)
        {
            AudioSource.PlayClipAtPoint(rompe, transform.position);
        }
    }
}
