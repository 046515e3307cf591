/*
 * Does what the plain message forwarder does, then sets the active state of a second GameObject.
 * The message target, the argument and the activation target each default to this object when
 * unset, and the fallbacks are stored in the fields. An empty message name skips both the message
 * and the activation.
 */
using UnityEngine;

public class UIEvent2MessageAndActivate : UIEventHandler
{
    public enum MessagePath
    {
        SEND, // 呼び出したGameObjectに限定して送信
        BROADCAST,
        UPWARDS,
    }

    public string message;
    public MessagePath messagePath;
    public GameObject messageTarget;
    public GameObject messageParam;
    public GameObject activateTarget;
    public bool activate;

    protected override void HandleUIEvent()
    {
        if (message.Length == 0)
        {
            return;
        }

        if (messageTarget == null)
        {
            messageTarget = gameObject;
        }

        if (messageParam == null)
        {
            messageParam = gameObject;
        }

        if (activateTarget == null)
        {
            activateTarget = gameObject;
        }

        switch (messagePath)
        {
            case MessagePath.SEND:
                messageTarget.SendMessage(message, messageParam, SendMessageOptions.DontRequireReceiver);
                break;
            case MessagePath.BROADCAST:
                messageTarget.BroadcastMessage(message, messageParam, SendMessageOptions.DontRequireReceiver);
                break;
            case MessagePath.UPWARDS:
                messageTarget.SendMessageUpwards(message, messageParam, SendMessageOptions.DontRequireReceiver);
                break;
        }

        // Runs after the message is sent, so with the defaults a false flag deactivates this very
        // object once receivers have handled the message.
        activateTarget.SetActive(activate);
    }
}
