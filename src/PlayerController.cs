/*
 * Moves the player around the planet origin once started. It is first pulled inward until it
 * reaches RGround and counts as landed. After that, each physics step advances speedT and places
 * the player on a circle of its current radius. Radial forces from PlanetAttraction then handle
 * jumping, energy-fuelled hovering or falling. Update counts laps and reads touch, while trigger
 * contacts handle death, pickups and energy. Other components read its public state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
   public AudioSource audio;
   public AudioSource evilSound;
   public AudioSource deadSound;

   public LevelManager lm;
   public PlanetAttraction planet;
   public bool isGrouded;
   public bool isJumping;
   public LayerMask groundLayer;
   public float angle;
   public float degree = 0;
   public float lastframDegree = 0;
   public int lap = 1;
   public float R;
   public float RThreshold;
   public float RBase;
   public float RGround;
   public float gravity;

   public float maxGravity;
   public float minGravity;
   public float upGravity;

   public float cycle = 5f;
   public float speedrate = 1.0f;
   public float maxSpeedrate = 2.0f;
   public float t = 0.99f;

   public Vector3 targetPosition;
    public GameObject explode;


   public bool touchstay;
   public float touchcount;


   public float speedT;

   public float energy;
   public float energyIncrement;
   public float energyMax;
   public float energyDecreasePerSec;
    public float presstime;
    public float releasetime;
   public bool hasSpirit;

   public bool landed;
   public bool started;
   public bool musicEnergy;
   public bool canTriggernextsound;
   private Rect touchingArea;

   private float pitchupCD;
   public float flyingCD;

   private float pitchIncrement = 0.2f;
   private float beanPitch = 1.0f;

   public GameObject particle;
   public GameObject solidcircle;

   private bool canControl = true;

    // Start is called before the first frame update
    void Start()
   {
      Input.multiTouchEnabled = false;
      lm = GameObject.FindObjectOfType<LevelManager>();
      // Pixel rect covering the left 30% of the width and the top 30% of the height, because touch
      // positions start at the bottom-left. Touches inside it don't count as hold input.
      touchingArea = new Rect(0, 0.7f*Screen.height, 0.3f*Screen.width, 0.3f*Screen.height);
      speedrate = 2f;
   }


   // Update is called once per frame
   void Update()
   {
      // Counts a lap when degree wraps from the previous frame's 355–360 window into 0–5. A wrap
      // that skips either window is not counted.
      if (lastframDegree >= 355 && lastframDegree <= 360 && degree <= 5f && degree >= 0)
      {
         lap++;
      }
      
      CheckOnGround();
      
        lastframDegree = degree;
        CheckMobileDeviceInput();
   }

    void LateUpdate()
    {
            if (!isGrouded)
            {
                  canTriggernextsound = true;
            }
            else
            {
                  canTriggernextsound = false;
            }
           
    }
    void TimeManage(){
      // music instrument is played every 0.02 second.
      presstime += 0.02f;
      // Both timers advance a fixed 0.02 per call whatever fixedDeltaTime is, and the hover branch
      // resets releasetime to 0.
      releasetime += 0.02f;
      // speedrate increase with speedT.

      speedT += Time.fixedDeltaTime * speedrate;
   }

   void FixedUpdate()
   {
      //wait for starting the game
      if (!started) return;

      //get elevation
      R = transform.position.magnitude;

      //gravity during the game
      if (!landed)
      {
         
         
         // The negative strength pulls toward the planet and grows with height: 10 at RGround, and
         // 30 when 20 units above it.
         planet.FollowOrbit(transform, -10f -(R - RGround) );
         if (R <= RGround)
         {
            landed = true;
            lm.playerHasLanded = true;
         }

      }
      else
      {

         //manage time
         TimeManage();

         // With speedrate 2 from Start and cycle 5, speedT gains 2 per second, so one circle takes
         // 2.5 s. Angle 0 is the top (0, R), and increasing angle moves clockwise.
         angle = (speedT/ cycle) * Mathf.PI * 2 ;
         degree = Mathf.Rad2Deg * angle % 360;
         targetPosition = new Vector3(R * Mathf.Sin(angle), R * Mathf.Cos(angle));

         //if player presses space
         if (Input.GetKeyDown(KeyCode.Space) || touchstay)
         {
            if(isGrouded){
               isJumping = true;
            }
            
         }

         if(isJumping){
             // The ratio is 1 at RGround and 0 at RThreshold. While it stays at or above t, the
             // push is upGravity times its square. Once it drops below t, the push drains 20000
             // per second and the jump ends at 0.
             if( (RThreshold-R)/(RThreshold-RGround) < t){

                   gravity = Mathf.Max(gravity - Time.fixedDeltaTime * 20000, 0);
                   if (gravity <= 0)
                       isJumping = false;

             }else{
                gravity = (RThreshold-R) * (RThreshold-R) * upGravity / ((RThreshold-RGround) * (RThreshold-RGround) );
             }
            planet.FollowOrbit(transform, gravity);
         }else{

             if((Input.GetKey(KeyCode.Space) || touchstay) && energy > 0 && !isGrouded)
             {

                  releasetime = 0;
                  // releasetime was just zeroed, so the subtracted term is 0 and this only lifts
                  // gravity to at least minGravity.
                  gravity = Mathf.Max(gravity - (1- Mathf.Sqrt(1 - (releasetime * releasetime)) )* 1200, minGravity);
                  float threshold = RThreshold + 20;

                  // The hover push tapers with height: full upGravity below threshold*t, falling
                  // linearly to 0 at threshold, and 0 beyond it. For example, at R = threshold*t
                  // the middle formula gives upGravity/(1-t)*(1-t) = upGravity.
                  if(R < threshold*t){
                     planet.FollowOrbit(transform, upGravity);
                  }else if(R > threshold){
                     planet.FollowOrbit(transform, 0);
                  }else if(R > threshold * t){
                     planet.FollowOrbit(transform, upGravity/(1-t) * (threshold-R)/threshold );
                  }
                  
                  energy = Mathf.Max(0, energy - energyDecreasePerSec * Time.fixedDeltaTime);

            

              }else{
                 // if energy isn't enough, fall down
                 gravity = Mathf.Max(2000, (RThreshold - R) * (RThreshold - R) * upGravity / ((RThreshold - RGround) * (RThreshold - RGround)));
                 planet.FollowOrbit(transform, -gravity);
              }
         }

         //exert new position to the player
         GetComponent<Rigidbody2D>().MovePosition(targetPosition);

         //timer status manage
         pitchupCD = Mathf.Max(0, pitchupCD - Time.fixedDeltaTime);
            // Each Energy pickup sets pitchupCD to 1 s, and once that runs out the pitch streak
            // resets to 1.
            beanPitch = pitchupCD > 0 ? beanPitch : 1.0f;

         flyingCD = Mathf.Max(0, flyingCD - Time.fixedDeltaTime);
         // A BlueSpirit pickup sets flyingCD to 7, which pins energy at energyMax for 7 seconds of
         // physics time.
         energy = flyingCD > 0 ? energyMax : energy;

      }

   }


   void CheckMobileDeviceInput()
   {      

            // A touch inside touchingArea leaves touchstay unchanged; only having no touch or
            // losing control clears it.
            if (Input.touchCount == 0 || !canControl)
            {
                  touchstay = false;
            }
            else if (touchingArea.Contains(Input.GetTouch(0).position) == false)
            {
                  touchstay = true;
            }

            touchcount = Input.touchCount;
            
   }

   void CheckOnGround()
   {
      // Counts as grounded when any collider on groundLayer lies within 5 units of the player's
      // position.
      isGrouded = Physics2D.OverlapCircle(transform.position, 5f, groundLayer);

   }

    void OnTriggerEnter2D(Collider2D other)
    {
        

        if (other.tag == "Planet")
        {
        }


        if (other.tag == "Spike" && !lm.gameover)
        {
              audio.enabled = false;
              evilSound.enabled = false;
              solidcircle.SetActive(false);
              particle.SetActive(false);
            deadSound.Play();
            GameObject explode = (GameObject)Instantiate(Resources.Load("PlayerExplode"), transform.position, transform.rotation); // Instantiating a prefab as object (Unity 5.4.1+)
            canControl = false;
            lm.gameover = true;
        }

        if (other.tag == "Energy")
        {
              pitchupCD = 1;
              if (pitchupCD > 0)
              {
                    // Pitch climbs 0.2 per pickup up to 3, so three quick pickups give 1.2, 1.4
                    // and 1.6.
                    beanPitch = Mathf.Min(3, beanPitch + pitchIncrement);
              }
              audio.pitch = beanPitch;

              audio.Play();
              musicEnergy = true;
        }

        if (other.tag == "Seed")
        {
            PlantsBehavior pb = other.GetComponent<PlantsBehavior>();

            if (pb.hasGrown){

               // A grown plant gives double energy, and the total is then clamped to energyMax.
               energy += energyIncrement * 2;

                }else{

               energy += energyIncrement;
                }

            energy = Mathf.Min(energy, energyMax);

        }

        if(other.tag == "BlueSpirit"){
            flyingCD = 7f;
        }
    }

    public void PlayEvilSound()
    {
          if(!evilSound.isPlaying)
            evilSound.Play();
    }

    public IEnumerator changeLandmark(float CD, int bufferIndex, float currentSpeedT)
    {

        yield return null;

    }


}
