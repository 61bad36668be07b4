using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The manager to subscribe and start events.
/// </summary>
public class WbEventManager : MonoBehaviour
{
    /// <summary>
    /// The <see cref="WbEventManager"/> instance.
    /// </summary>
    public static WbEventManager instance;

    /// <summary>
    /// Set the instance on awake.
    /// </summary>
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The WbOnEventTrigger delegate.
    /// </summary>
    public delegate void WbOnEventTrigger(WbEventParameter parameter);

    /// <summary>
    /// The event trigger.
    /// Triggered by every fireEvent call until unsubscribed.
    /// </summary>
    public static Dictionary<string, List<WbOnEventTrigger>> eventTrigger = new Dictionary<string, List<WbOnEventTrigger>>();

    /// <summary>
    /// The one shot event trigger.
    /// Triggered on next fireEvent call and then cleared.
    /// </summary>
    public static Dictionary<string, List<WbOnEventTrigger>> oneShotEventTrigger = new Dictionary<string, List<WbOnEventTrigger>>();

    /// <summary>
    /// The timed event trigger.
    /// Triggered after the corresponding time had passed on fireEvent call.
    /// </summary>
    public static Dictionary<string, List<WbTimedEvent>> timedEventTrigger = new Dictionary<string, List<WbTimedEvent>>();

    /// <summary>
    /// Clears the saved event data.
    /// </summary>
    public static void clearData()
    {
        // Replaces the maps instead of clearing them, so any code still holding a reference to an
        // old map keeps its old entries.
        eventTrigger = new Dictionary<string, List<WbEventManager.WbOnEventTrigger>>();	
        oneShotEventTrigger = new Dictionary<string, List<WbEventManager.WbOnEventTrigger>>();
        timedEventTrigger = new Dictionary<string, List<WbTimedEvent>>();
    }

    /// <summary>
    /// Subscribes for an event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="trigger">The event method to subscribe.</param>
    public static void subscribeEvent(string eventName, WbOnEventTrigger trigger)
    {
        // Creates the list on first subscription so later lookups by name never miss.
        if(!eventTrigger.ContainsKey(eventName))
        {
            eventTrigger.Add(eventName, new List<WbOnEventTrigger>());
        }
        // A delegate is added at most once per event name, so subscribing the same method twice
        // has no effect.
        if (!eventTrigger[eventName].Contains(trigger))
        {
            eventTrigger[eventName].Add(trigger);
        }
    }

    /// <summary>
    /// Unsubscribes for an event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="trigger">The event method to unsubscribe.</param>
    public static void unsubscribeEvent(string eventName, WbOnEventTrigger trigger)
    {
        // Unsubscribing an unknown name or delegate does nothing.
        if (eventTrigger.ContainsKey(eventName) && eventTrigger[eventName].Contains(trigger))
        {
            eventTrigger[eventName].Remove(trigger);
        }
    }

    /// <summary>
    /// Subscribes for a one shot event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="trigger">The event method to subscribe.</param>
    public static void subscribeOneShotEvent(string eventName, WbOnEventTrigger trigger)
    {
        if (!oneShotEventTrigger.ContainsKey(eventName))
        {
            oneShotEventTrigger.Add(eventName, new List<WbOnEventTrigger>());
        }
        if (!oneShotEventTrigger[eventName].Contains(trigger))
        {
            oneShotEventTrigger[eventName].Add(trigger);
        }
    }

    /// <summary>
    /// Subscribes for a timed event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="trigger">The event method to subscribe.</param>
    public static void subscribeTimedEvent(string eventName, WbOnEventTrigger trigger, float time)
    {
        // A trigger is queued at most once per event name, as with the other subscriptions.
        WbTimedEvent e = new WbTimedEvent();
        e.trigger = trigger;
        e.time = time;
        e.eventName = eventName;

        if(!timedEventTrigger.ContainsKey(eventName))
        {
            timedEventTrigger.Add(eventName, new List<WbTimedEvent>());
        }
        if (!timedEventTrigger[eventName].Exists(t => t.trigger == trigger))
        {
            timedEventTrigger[eventName].Add(e);
        }
    }

    /// <summary>
    /// Fires an event.
    /// This triggers normal subscribtions, then current one shot subscribtions and clears them. Then adds the timed subscribtions to a coroutine to trigger.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="parameter">Event parameter.</param>
    public static void fireEvent(string eventName, WbEventParameter parameter = null)
    {
        // Handlers always receive a non-null parameter, even an empty one.
        if(parameter == null)
        {
            parameter = new WbEventParameter();
        }
        if (eventTrigger.ContainsKey(eventName))
        {
            // Iterates a copy so handlers may subscribe or unsubscribe during the call without
            // breaking the enumeration.
            List<WbOnEventTrigger> copie = new List<WbOnEventTrigger>(eventTrigger[eventName]);
            foreach (WbOnEventTrigger trigger in copie)
            {
                if (trigger != null)
                {
                    trigger(parameter);
                }
                else
                {
                    // Null entries are pruned from the live list while the copy is walked.
                    eventTrigger[eventName].Remove(trigger);
                }
            }
        }
        if (oneShotEventTrigger.ContainsKey(eventName))
        {
            // Taken out before the handlers run, so each one-shot fires once per subscription and
            // one subscribed by a handler waits for the next fire.
            List<WbOnEventTrigger> oneShots = oneShotEventTrigger[eventName];
            oneShotEventTrigger[eventName] = new List<WbOnEventTrigger>();
            foreach (WbOnEventTrigger trigger in oneShots)
            {
                if (trigger != null)
                {
                    trigger(parameter);
                }
            }
        }
        if (timedEventTrigger.ContainsKey(eventName))
        {
            foreach (WbTimedEvent e in timedEventTrigger[eventName])
            {
                // Each fire starts one coroutine per timed entry; only the first to end triggers it.
                instance.StartCoroutine(instance.timedEvent(e, parameter));
            }
        }
    }

    /// <summary>
    /// The coroutine function to wait and trigger the timed event accordingly while removing it afterwards.
    /// </summary>
    /// <returns>WaitForSeconds yield instruction.</returns>
    /// <param name="te">The <see cref="WbTimedEvent"/> to trigger.</param>
    /// <param name="parameter">The <see cref="WbEventParameter"/> for this event.</param>
    public IEnumerator timedEvent(WbTimedEvent te, WbEventParameter parameter)
    {
        // Scaled game time, so a paused time scale delays the trigger.
        yield return new WaitForSeconds(te.time);
        // The entry is looked up again after the wait: one already triggered or cleared by
        // clearData is gone, and does not fire.
        List<WbTimedEvent> timed;
        if(timedEventTrigger.TryGetValue(te.eventName, out timed) && timed.Remove(te))
        {
            if(timed.Count == 0)
            {
                timedEventTrigger.Remove(te.eventName);
            }
            te.trigger(parameter);
        }
    }
}

/// <summary>
/// The event parameter. 
/// Uses a simple Dictionary to parse all kind of parameter.
/// The trigger method has to know what to do with this parameter.
/// </summary>
public class WbEventParameter 
{
    private Dictionary<string, object> parameter = new Dictionary<string, object>();

    /// <summary>
    /// Adds a parameter.
    /// </summary>
    /// <param name="key">The parameter key.</param>
    /// <param name="value">The parameter value.</param>
    public void addParameter(string key, object value)
    {
        // Dictionary.Add throws on a duplicate key, so each key may be added only once per
        // parameter object.
        this.parameter.Add(key, value);
    }

    /// <summary>
    /// Gets the parameter value by key.
    /// </summary>
    /// <returns>The corresponding value.</returns>
    /// <param name="key">The parameter key.</param>
    public T getValue<T>(string key)
    {
        // Throws if the key is missing or the stored value is not of type T.
        return (T) this.parameter[key];
    }

    /// <summary>
    /// Clears the parameter data.
    /// </summary>
    public void clearParameterData()
    {
        this.parameter.Clear();
    }
}

/// <summary>
/// Container for timed event data.
/// </summary>
public class WbTimedEvent {
    public string eventName;
    public float time;
    public WbEventManager.WbOnEventTrigger trigger;
}
