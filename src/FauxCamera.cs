/*
 * Moves a camera around the planet to follow the player, and does nothing until the player's
 * started flag is set. While the player is in flight, it eases the camera above the origin at the
 * player's height, never lower than 170. Once the player has landed, or when this is a background
 * camera, it orbits at radius 170 at the player's angle. In both modes the camera is turned so its
 * up axis points away from the planet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FauxCamera : MonoBehaviour
{
    public Transform target;
    public Transform planet;

    PlayerController player;

    public float smoothTime;
    public bool isBackgroundCam = false;

    public float cameraR;
    public float deltaAngle;
    public float cameraAngle;

    Vector3 m_CurrentVelocity;
    Vector3 m_f3FollowVelocity;

    public float damping = 1f;

    // Use this for initialization
    void Start()
    {
        // The target must carry a PlayerController, because LateUpdate reads its flags every
        // frame.
        player = target.GetComponent<PlayerController>();
        cameraR = player.R;
    }

    /// <summary>
    /// Sets a new radius after a delay, so it has to be run with StartCoroutine.
    /// </summary>
    IEnumerator SetCameraR(float camR, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        cameraR = camR;
    }

    void FixedUpdate()
    {

        
    }

    void LateUpdate()
    {
        if (!player.started)
            return;

        if (!player.landed && !isBackgroundCam)
        {
            // Example: a player radius of 120 gives a camera height of 170, and a radius of 300
            // gives 300.
            cameraR = Mathf.Max(player.R, 170);
            Vector3 targetPosition = new Vector3(0, cameraR, -20);
            Vector3 smoothPosition = Vector3.SmoothDamp(transform.position, targetPosition, ref m_CurrentVelocity, damping);
            transform.position = smoothPosition;

            Vector2 direction = (transform.position - planet.position).normalized;
            transform.up = direction;
        }
        else
        {
            cameraR = 170;
            cameraAngle = player.angle;
            // The angle is in radians, measured from +y toward +x: an angle of 0 gives (0, 170,
            // -20), and π/2 gives (170, 0, -20).
            Vector3 targetPosition = new Vector3(cameraR * Mathf.Sin(cameraAngle), cameraR * Mathf.Cos(cameraAngle), -20);
            Vector3 smoothPosition = Vector3.SmoothDamp(transform.position, targetPosition, ref m_CurrentVelocity, damping);
            transform.position = smoothPosition;

            Vector2 direction = (transform.position - planet.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Atan2 measures from +x, so subtracting 90 degrees turns the camera's local up to
            // point outward.
            transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
        }
    }
}
