/*
 * Drives a plant's animator from trigger contacts. A player with energy makes it grow and bloom,
 * and an energy node in evil state makes a bloomed plant return. One second after growing, a plant
 * with hasSecondStatus is marked grown, which turns on the accelerate animation for later player
 * visits.
 */
using UnityEngine;

public class PlantsBehavior : MonoBehaviour
{
    private Animator anim;
    private PlayerController player;
    public float speedT;
    public bool hasSecondStatus;
    public bool canTriggerSpeedup;
    public bool hasGrown;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        player = FindObjectOfType<PlayerController>();
    }

    void OnTriggerEnter2D(Collider2D other){
       if(other.tag == "Player"){
             
             if (canTriggerSpeedup) anim.SetTrigger("Accelerate");
           
             if (other.GetComponent<PlayerController>().energy > 0)
             {
                    // Invoked by method name, so renaming delayHasGrownStatus silently stops the
                    // grown status from being set.
                    Invoke("delayHasGrownStatus", 1);
                    anim.SetTrigger("Grow");
                    anim.SetBool("Bloom", true);
             }

                  

        }

       if(other.tag == "Energy"){
       
            if (other.GetComponent<NodeBehavior>().evilState)
            {
                  if (anim.GetBool("Bloom"))
                  {
                        anim.SetTrigger("Return");
                        anim.SetBool("Bloom", false);
                  }
            }
       }
    }

    public void delayHasGrownStatus()
    {
          if (hasSecondStatus)
          {
               anim.SetBool("hasGrown", true);
               hasGrown = true;
               canTriggerSpeedup = true;
          }
    }
        
            
    void LateUpdate()
    {
         // Copied after every Update has run, so it holds the player's speedT as of its latest
         // FixedUpdate.
         speedT = player.speedT;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    

}
