/*
 * Prefills a queue of inactive copies of nodeObject as children of this object. It publishes
 * itself through the static current field in Awake so other scripts can reach it, but the queue
 * only exists after Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameobjectPooler : MonoBehaviour {

    public static GameobjectPooler current;

    public Queue<GameObject> queueNodes;
    public GameObject nodeObject;

    public int queueNodeAmount = 20;
    public int nodeMaxamount = 100;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        queueNodes = new Queue<GameObject>();
        for (int i = 0; i < queueNodeAmount; i++)
        {
            GameObject obj = Instantiate<GameObject>(nodeObject);
            obj.transform.parent = transform;
            obj.SetActive(false);
            queueNodes.Enqueue(obj);
        }
    }

    public GameObject GetQueueedNode()
    {
        if(queueNodes.Count > 0)
        {
            // Dequeued nodes are still inactive, so the caller has to activate them.
            return queueNodes.Dequeue();
        }
        else
        {
            // When the queue is empty, a fresh instance is returned without being parented or
            // deactivated.
            GameObject obj = Instantiate<GameObject>(nodeObject);
            return obj;
        }
    }
}
