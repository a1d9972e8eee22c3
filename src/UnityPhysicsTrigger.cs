/*
 * Fires UnityEvents set in the Inspector when a 3D collision or trigger involves an object whose
 * name matches one in the target list. object_name remembers the last entering object and is
 * cleared on any exit. Stay events fire only while object_name is not empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger : MonoBehaviour
{
    [SerializeField] List<GameObject> target;
    [SerializeField] private UnityEvent Enter_Event;
    [SerializeField] private UnityEvent Stay_Event;
    [SerializeField] private UnityEvent Exit_Event;

	public string object_name
	{
		get;
		set;
	}

    void Awake()
    {
		object_name = string.Empty;
	}

    #region [Collider]
    void OnCollisionEnter(Collision obj)
    {
        object_name = obj.transform.name;

        for (int i = 0; i < target.Count; i++)
        {
            // Matching is by name, not by object, so any object sharing a target's name counts,
            // and a name listed twice fires the event twice.
            if (object_name == target[i].transform.name)
            {
                Enter_Event.Invoke();
            }
        }
    }

    void OnCollisionStay(Collision obj)
    {
        if (obj != null) { object_name = obj.transform.name; }

        for (int i = 0; i < target.Count; i++)
        {	
			if (obj.transform.name == target[i].transform.name &&
				object_name != string.Empty)
			{
				Stay_Event.Invoke();
			}
        }
    }
    
    void OnCollisionExit(Collision obj)
    {
		// Cleared even when the leaving object is not a target.
		object_name = string.Empty;

        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                Exit_Event.Invoke();
            }
        }
    }
    #endregion

    #region [Trigger]
    void OnTriggerEnter(Collider obj)
    {
        object_name = obj.transform.name;

        for (int i = 0; i < target.Count; i++)
        {
            if (object_name == target[i].transform.name)
            {
                Enter_Event.Invoke();
            }
        }
    }

    void OnTriggerStay(Collider obj)
    {
        // Unlike the collision version, this does not set object_name, so after any trigger exit
        // Stay stays silent until another object enters.
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name &&
             object_name != string.Empty)
            {
                Stay_Event.Invoke();
            }
        }
    }
    
    void OnTriggerExit(Collider obj)
    {
		object_name = string.Empty;

        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                Exit_Event.Invoke();
            }
        }
    }
    #endregion
}
