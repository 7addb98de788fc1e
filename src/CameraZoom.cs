/*
 * Sets the attached camera's orthographic size from a PlayerController's state. While the player
 * is landed, its R value picks one of four bands. That band's timer runs down while the others
 * reset to easetime, and once a timer reaches zero SetTargetSize chooses a size for the camera to
 * ease toward. After landing, once the run has started, the camera eases back to originalSize
 * instead.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    Camera cam;
    public PlayerController player;
    public float originalSize;
    public float t;
    public float startT;
    public float easetime;
    public float targetsize;
    float duration = 1f;
    /// <summary>
    /// Band edges are below 180, 180 to 190, 190 to 200, and 200 or more.
    /// </summary>
    float baseR = 180f;
    float timer1 = 0.5f;
    float timer2 = 0.5f;
    float timer3 = 0.5f;
    float timer4 = 0.5f;



    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if(player.landed)
        {
            if(player.R < baseR)
            {
                timer1 = Mathf.Max(timer1 - Time.deltaTime,0);
                timer2 = easetime;
                timer3 = easetime;
                timer4 = easetime;
                // Every band branch sets t back to zero, so after the increment t equals one
                // frame's deltaTime/duration, and the Lerp behaves as an exponential ease.
                t = 0f; 
            }
            else if(player.R>= baseR && player.R < baseR + 10f)
            {
                timer2 = Mathf.Max(timer2 - Time.deltaTime,0);
                    
                timer1 = easetime;
                timer3 = easetime;
                timer4 = easetime;
                t = 0f;
            }
            else if(player.R >= baseR + 10f && player.R < baseR + 20f)
            {
                timer3 = Mathf.Max(timer3 - Time.deltaTime,0);
                timer1 = easetime;
                timer2 = easetime;
                timer4 = easetime;
                t = 0f;
            }
            else if(player.R >= baseR + 20f)
            {
                timer4 = Mathf.Max(timer4 - Time.deltaTime,0);
                timer1 = easetime;
                timer2 = easetime;
                timer3 = easetime;
                t = 0f;
            }
            
            if (t < 1)
            {
                t += Time.deltaTime / duration;
            }
            SetTargetSize();
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetsize, t);
        } 
        else if(player.started)
        {
            if (startT < 1)
            {
                // startT is never reset here, so it reaches 1 after ten times duration (10 s), and
                // the size then snaps to originalSize.
                startT += Time.deltaTime / (duration*10f);
            }
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize,originalSize,startT);
        }


        

    }

    /// <summary>
    /// FixedUpdate also counts every timer down toward zero, so a band's timer reaches zero roughly
    /// twice as fast as its deltaTime decrement in Update suggests.
    /// </summary>
    void FixedUpdate() //把常時改變合併到fixedUpdate
    {
        timer1 = Mathf.Max(timer1 - Time.fixedDeltaTime,0);
        timer2 = Mathf.Max(timer2 - Time.fixedDeltaTime,0);
        timer3 = Mathf.Max(timer3 - Time.fixedDeltaTime,0);
        timer4 = Mathf.Max(timer4 - Time.fixedDeltaTime,0);
    }

    void ChangeCameraSize()
    {
        cam.orthographicSize = originalSize + player.speedrate*20f;
    }

    void SetTargetSize()
    {
        // The first timer at zero wins. The lower two bands keep originalSize and the upper two
        // use 1.5 times it. With no timer at zero, targetsize keeps its previous value.
        if(timer1 == 0f)
        {
            targetsize = originalSize;
        }
        else if(timer2 == 0f)
        {
            targetsize = originalSize;
        }
        else if(timer3 == 0f)
        {
            targetsize = originalSize*1.5f;
        }
        else if(timer4 == 0f)
        {
            targetsize = originalSize*1.5f;
        }
    }
}
