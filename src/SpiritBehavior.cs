/*
 * Runs a collectible spirit that expires after a time derived from ItemManager unless an Absorb
 * trigger collects it first. Once collected, it flags the player as carrying it and trails the
 * player just outside the player's radius. Hitting a spike then clears that flag, spawns an
 * explosion and grows the halo until the object destroys itself. While targetLocked is set, it
 * homes in on targetSpike instead.
 */
using UnityEngine;

public class SpiritBehavior : MonoBehaviour
{
    public Transform target;
    public Transform planet;
    public float smoothTime;
    public float damping = 1.0F;

    //For background camera
    public bool isBackgroundCam;
    public float cameraR;
    public float deltaAngle;
    public float cameraAngle;
    private Vector3 m_CurrentVelocity;
    
    public GameObject halo;
    public GameObject solidcircle;
    public GameObject trail;
    public GameObject absorb;
    public ItemManager itemmanager;
    private float remainingTime;
    public bool exploded;
    private float size;
    public float maxSize;

    public Transform targetSpike;
    public bool targetLocked;
    public float absorbSpeed;
    private AudioSource audio;
    public bool itemState = true;
    private PlayerController playerController;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;

        planet = GameObject.FindGameObjectWithTag("Planet").transform;
        audio = GetComponent<AudioSource>();
       //Set camera information
       cameraR = target.GetComponent<PlayerController>().R;
       size = transform.localScale.x;

       // Lifetime while uncollected is ItemIncrement * 2 / speed seconds; for example, 10 and 5
       // give 4 s.
       remainingTime = itemmanager.ItemIncrement * 2/itemmanager.speed;
        playerController = target.GetComponent<PlayerController>();
    }
    
    void FixedUpdate() {

       //Lock the spirit to target and destroy spike
       if(targetLocked){

            if(targetSpike != null){
                // Time.deltaTime inside FixedUpdate returns the fixed step, so this moves
                // absorbSpeed units per second. A destroyed spike compares equal to null and ends
                // the lock.
                transform.position = Vector3.MoveTowards(transform.position, targetSpike.position, absorbSpeed*Time.deltaTime);
            }else{
                targetLocked = false;
            }
            
        }
    }
    // Update is called once per frame
    void Update()
    {
       
       remainingTime = Mathf.Max(0, remainingTime - Time.deltaTime);
       
       // Once collected, itemState is false and this timer no longer destroys the spirit.
       if(remainingTime <= 0 && itemState){
            Destroy(gameObject);
       }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
       if(other.tag == "Absorb" && itemState){
            itemState = false;
            target.GetComponent<PlayerController>().hasSpirit = true;
        }
        
        if(other.tag == "Spike" && !exploded && !itemState){
              exploded = true;
              target.GetComponent<PlayerController>().hasSpirit = false;
              solidcircle.SetActive(false);
              trail.SetActive(false);
              absorb.SetActive(false);
                audio.Play();
              GameObject explode = (GameObject)Instantiate(Resources.Load("NodeExplode"), transform.position, transform.rotation); // Instantiating a prefab as object (Unity 5.4.1+)
              // expand runs every 0.02 s and adds maxSize/10 per call. Starting from zero, the
              // halo reaches maxSize in about ten calls, and the object is destroyed on the call
              // after.
              InvokeRepeating("expand", 0, 0.02f); 
        }
    }

    void expand(){
        if(size >= maxSize){
                 CancelInvoke("expand");
                 Destroy(gameObject);
            }
             
           size += (maxSize/10);
           
            halo.transform.localScale = new Vector3(size, size, size);
    }

    void LateUpdate() {
        if(!itemState && !targetLocked){
       // Places the spirit 5 units outside the player, offset by deltaAngle degrees in the same
       // clockwise-from-top convention. Movement is smoothed with damping as the SmoothDamp time,
       // and the -10 depth is dropped to keep z at 0.
       cameraR = playerController.R + 5;
       cameraAngle = playerController.angle + deltaAngle * Mathf.PI /180;
       
       //Get position and set 2d camera position.
       Vector3 nextPosition = new Vector3(cameraR * Mathf.Sin(cameraAngle),  cameraR * Mathf.Cos(cameraAngle), -10);
       var posTemp = Vector3.SmoothDamp(transform.position, nextPosition, ref m_CurrentVelocity, damping);
       transform.position = new Vector3(posTemp.x, posTemp.y, 0); 
        }
    }
    
}
