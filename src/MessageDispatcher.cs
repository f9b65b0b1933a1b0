using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Hands telegrams to their receivers, at once or when their delay has passed on game time.
/// </summary>
public class MessageDispatcher
{
    static MessageDispatcher instance;
    Pump pump;

    public static MessageDispatcher Instance()
    {
        if (instance == null)
        {
            instance = new MessageDispatcher();
        }
        return instance;
    }

    public void DispatchMessage(float delay, int sender, int receiver, int msg, object source, object extraInfo)
    {
        Telegram telegram = new Telegram();
        telegram.Sender = sender;
        telegram.Receiver = receiver;
        telegram.Msg = msg;
        telegram.obj = extraInfo;
        telegram.DispatchTime = Time.time + delay;
        if (delay <= 0)
        {
            Discharge(telegram);
            return;
        }
        // The pump lives on its own object kept across scenes; if it was destroyed (the host's
        // reset), its pending telegrams went with it and a new one is made.
        if (pump == null)
        {
            GameObject go = new GameObject("MessageDispatcher");
            Object.DontDestroyOnLoad(go);
            pump = go.AddComponent<Pump>();
        }
        pump.delayed.Add(telegram);
    }

    void Discharge(Telegram telegram)
    {
        BaseGameEntity receiver = EntityManager.Instance().GetEntityFromID(telegram.Receiver);
        if (receiver == null)
        {
            Debug.Log("MessageDispatcher: no entity " + telegram.Receiver + " for message " + telegram.Msg);
            return;
        }
        receiver.HandleMessage(telegram);
    }

    /// <summary>
    /// Delivers the delayed telegrams that are due, each frame, in the order they fall due.
    /// </summary>
    class Pump : MonoBehaviour
    {
        public List<Telegram> delayed = new List<Telegram>();

        void Update()
        {
            // OrderBy is stable: telegrams due at the same time keep the order they were sent in.
            List<Telegram> due = delayed.Where(t => t.DispatchTime <= Time.time).OrderBy(t => t.DispatchTime).ToList();
            delayed.RemoveAll(t => due.Contains(t));
            for (int i = 0; i < due.Count; i++)
            {
                Instance().Discharge(due[i]);
            }
        }
    }
}
