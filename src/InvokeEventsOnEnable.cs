/*
 * Invokes one Inspector-configured UnityEvent when the object is enabled (only if invokeOnEnable
 * is set) and another when it is disabled. It also offers a helper that forwards a string as a
 * GameAnalytics design event.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class InvokeEventsOnEnable : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent eventsOnEnable;
    public UnityEngine.Events.UnityEvent eventsOnDisable;
    public bool invokeOnEnable = true;

    void OnEnable()
    {
        if(invokeOnEnable)
            eventsOnEnable.Invoke();
        
    }

    /// <summary>
    /// Runs the enable events regardless of invokeOnEnable.
    /// </summary>
    public void InvokeEventsManually()
    {

        eventsOnEnable.Invoke();
    }

    void OnDisable()
    {
        eventsOnDisable.Invoke();
        
    }


    public void ReportDesignevent(string eventString)
    {
        GameAnalytics.NewDesignEvent(eventString);
    }
}
