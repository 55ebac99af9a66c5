using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    /// <summary>
    /// 调试控制台: a line entered in its InputField runs through DebugCmdMgr; Log writes to the
    /// debug log.
    /// </summary>
    public class DebugConsole : MonoBehaviour
    {
        public enum MessageType
        {
            Log,
            Command,
            Asserts,
        }

        private static DebugConsole instance;

        public static DebugConsole Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Toggled by DebugCmdMgr.CMDOpenAll.
        /// </summary>
        public bool IsOpenAll;

        [SerializeField] private InputField input;
        private DebugCmdMgr cmdMgr = new DebugCmdMgr();

        private void Awake()
        {
            instance = this;
            input.onEndEdit.AddListener(cmdMgr.EvalInputString);
        }

        public void Log(string text, MessageType type)
        {
            Debug.Log("[" + type + "] " + text);
        }
    }
}
