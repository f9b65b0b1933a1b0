using UnityEngine;

/// <summary>
/// A message between entities; obj is the extra information.
/// </summary>
public class Telegram
{
    public int Sender;
    public int Receiver;
    public int Msg;
    public object obj;
    // Game time (Time.time) at which it is handed over.
    public float DispatchTime;
}
