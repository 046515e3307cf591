/*
 * Forwards a UI event as a Unity message. When the handler fires, it sends the configured method
 * name to a target GameObject by one of three routes, with a GameObject as the argument; an unset
 * target or argument falls back to this object.
 */
using UnityEngine;

public class UIEvent2Message : UIEventHandler
{
    public enum MessagePath
    {
        SEND, // 呼び出したGameObjectに限定して送信
        BROADCAST,
        UPWARDS,
    }

    public string message;
    public MessagePath path;
    public GameObject target;
    public GameObject param;

    protected override void HandleUIEvent()
    {
        // An empty message name means nothing is sent.
        if (message.Length == 0)
        {
            return;
        }

        if (target == null)
        {
            // The fallback is written into the field, so later events reuse it.
            target = gameObject;
        }

        if (param == null)
        {
            param = gameObject;
        }

        switch (path)
        {
            case MessagePath.SEND:
                target.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
                break;
            case MessagePath.BROADCAST:
                target.BroadcastMessage(message, param, SendMessageOptions.DontRequireReceiver);
                break;
            case MessagePath.UPWARDS:
                target.SendMessageUpwards(message, param, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
