/*
 * Keeps bodies oriented to the planet this component sits on. Each call takes the unit direction
 * from here to the body and turns the body's up axis onto it. FollowOrbit also pushes the
 * Rigidbody2D along that direction: outward for a positive strength, inward for a negative one.
 */
using UnityEngine;

public class PlanetAttraction : MonoBehaviour
{

    //アタッチ先
    public void FollowOrbit(Transform body, float gravity)
    {

        //引数にとって「それ」の情報を
        Vector3 gravityUp = (body.position - transform.position).normalized;
        Vector3 bodyUp = body.up;


        if (body.GetComponent<Rigidbody2D>() != null)
        {
            //引き寄せられている方向に重力を加え
            body.GetComponent<Rigidbody2D>().AddForce(gravityUp * gravity);
        }

        //「それ」の回転座標の差分回転分を
        Quaternion targetRotation = Quaternion.FromToRotation(bodyUp, gravityUp) * body.rotation;

        //などで滑らかに回転してあげる
        body.rotation = Quaternion.Slerp(body.rotation, targetRotation, 360 * Time.deltaTime);


    }


    /// <summary>
    /// Rotation only, with no force. Slerp clamps its factor at 1, so 360 * deltaTime makes the
    /// turn snap fully whenever a frame lasts longer than 1/360 s.
    /// </summary>
    public void OrbitRotation(Transform body)
    {

        //引数にとって「それ」の情報を
        Vector3 gravityUp = (body.position - transform.position).normalized;
        Vector3 bodyUp = body.up;

        //「それ」の回転座標の差分回転分を
        Quaternion targetRotation = Quaternion.FromToRotation(bodyUp, gravityUp) * body.rotation;

        //などで滑らかに回転してあげる
        body.rotation = Quaternion.Slerp(body.rotation, targetRotation, 360 * Time.deltaTime);

    }

}
