/*
 * Trigger that fires once when a HorseTrigger collider enters, destroying itself and telling
 * RacingMgr to broadcast this object's step.
 */
using UnityEngine;

public class SceneTriggerCtrl : MonoBehaviour {

    private int _number;
    private RacingMgr _racingMgr;
    [SerializeField]
    private int step = 0;


    void Awake(){
        _racingMgr = FindObjectOfType( typeof(RacingMgr) )as RacingMgr;
    }
    void OnTriggerEnter(Collider C){


        if(C.tag == "HorseTrigger" && _number == 0)
        {

            // The counter blocks a repeat before Unity's deferred Destroy takes effect.
            ++_number;

            Destroy(transform.gameObject);

            _racingMgr.BroadcastByStep(step);
        }
        
    }
}
