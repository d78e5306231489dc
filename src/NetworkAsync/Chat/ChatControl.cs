/*
 * A static handle that shows the chat panel when Open is called.
 */
using UnityEngine;

namespace NetworkAsync.Chat
{
    public class ChatControl : MonoBehaviour
    {
        public static ChatControl instance;

        [SerializeField] GameObject panelChat;

        void Awake()
        {
            instance = this;
        }

        public void Open()
        {
            panelChat.SetActive(true);
        }
    }
}
