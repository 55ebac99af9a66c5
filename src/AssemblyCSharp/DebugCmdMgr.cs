/*
 * Maps lowercase command names to callbacks and runs them from one line of console input. The
 * first space-separated word picks the callback, and the remaining words become lowercased
 * arguments. A known command is echoed to DebugConsole before its callback runs; otherwise an
 * unknown-command message is logged.
 */
using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
    class DebugCmdMgr
    {
        Hashtable _cmdTable = new Hashtable();
        public delegate void DebugCommand(params string[] args);
        public DebugCmdMgr()
        {
            RegisterCommandCallback("help", CMDHelp);
        }
        public void RegisterCommandCallback(string commandString, DebugCommand commandCallback)
        {
            // Names are stored lowercased, so lookup in EvalInputString ignores case;
            // Hashtable.Add throws if a name is registered twice, including a second "help".
            _cmdTable.Add(commandString.ToLower(), new DebugCommand(commandCallback));
        }
        public void EvalInputString(string inputString)
        {
            // Empty entries are kept, so "help  x" yields args "" and "x"; empty input yields one
            // empty word and no args.
            string[] split = inputString.Split(new string[] { " " }, StringSplitOptions.None);
            string[] args = new string[split.Length - 1];
            for (int i = 1; i < split.Length; i++)
            {
                args[i - 1] = split[i].ToLower();
            }
            if (_cmdTable.ContainsKey(split[0].ToLower()))
            {
                DebugConsole.Instance.Log(inputString, DebugConsole.MessageType.Command);
                ((DebugCommand)_cmdTable[split[0].ToLower()])(args);
            }
            else
            {
                DebugConsole.Instance.Log("***Unknown Command***", DebugConsole.MessageType.Asserts);
            }
        }

        public void CMDHelp(params string[] args)
        {
            DebugConsole.Instance.Log("showCollid: 显示碰撞", DebugConsole.MessageType.Log);
        }
        public void CMDOpenAll(params string[] args)
        {
            DebugConsole.Instance.IsOpenAll = !DebugConsole.Instance.IsOpenAll;
        }

        public void GMCMDAddMonster(params string[] args)
        {

            
        }
        public void GMPmdTest(params string[] args)
        {
            
        }

    }
}
