/*
 * Calls the Inspector-set events when a collision or trigger involves an object whose name matches
 * one of the target objects. object_name holds the name of the object currently inside: Enter
 * fires only while it is empty, and Exit only for the same name. Matching is by name, so any
 * object with a target's name counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger2 : MonoBehaviour
{
    /// <summary>
    /// Empty means nothing is tracked; set to the matching object's name on enter and stay, and
    /// cleared on exit.
    /// </summary>
    public string object_name { get; set; }


    [SerializeField]
    private List<GameObject> target = null;

    [SerializeField]
    private UnityEvent Enter_Event = null;
    [SerializeField]
    private UnityEvent Stay_Event = null;
    [SerializeField]
    private UnityEvent Exit_Event = null;

    void Awake()
    {
        object_name = string.Empty;
    }

    /// <summary>
    /// The empty check keeps Enter to one object at a time; a second matching object entering while
    /// one is tracked fires nothing.
    /// </summary>
    void OnCollisionEnter(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// Unlike the trigger version, collision stay does not check object_name. Any matching object
    /// fires Stay and takes over object_name.
    /// </summary>
    void OnCollisionStay(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    void OnCollisionExit(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty;
                Exit_Event.Invoke();
            }
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// Trigger stay fires only while some name is already tracked, then sets it to this object's
    /// name.
    /// </summary>
    void OnTriggerStay(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name != string.Empty)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// Exit clears the name only for the tracked object, so a different matching object leaving
    /// fires nothing.
    /// </summary>
    void OnTriggerExit(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty;
                Exit_Event.Invoke();
            }
        }
    }
}
