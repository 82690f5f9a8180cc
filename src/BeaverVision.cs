/*
 * Child trigger of a beaver. The first Bridge-tagged contact stops the parent by setting isThere.
 * Four seconds later it makes the parent steal a plank, unless targetBridge was cleared in the
 * meantime, for instance by a honk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeaverVision : MonoBehaviour
{
    private BeaverMove bm;
    private bool hasChosenPlank;

    // Start is called before the first frame update
    void Start()
    {
        bm = gameObject.GetComponentInParent<BeaverMove>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Bridge") && !hasChosenPlank)
        {
            bm.isThere = true;
            // Prevents a second munch timer when the beaver touches another bridge collider.
            hasChosenPlank = true;
            StartCoroutine(WaitForMunch());
        }
    }

    IEnumerator WaitForMunch()
    {
        yield return new WaitForSeconds(4.0f);
        Debug.Log("Gone");
        if(bm.targetBridge != null)
            bm.goAwayPlank();
    }
   
}
