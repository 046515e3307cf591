/*
 * Static shortcuts that call the named method on the GameController instance's object, where a
 * missing receiver raises no error.
 */
using UnityEngine;
namespace GALRALIX
{
    public class Controller
    {
        public static void SendMessage(string msg, object param)
        {
            GameController.Instance.SendMessage(msg, param, SendMessageOptions.DontRequireReceiver);
        }
        public static void SendMessage(string msg)
        {
            GameController.Instance.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
