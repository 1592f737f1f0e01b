/*
 * Per-round mahjong state holder. Awake creates the event dispatcher, the game info, tile and
 * table-list containers, and a GM command handler. Start then launches a coroutine that waits for
 * the design tables before it fills the lobby table list. Code that reads these properties before
 * Awake has run gets null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Event;
using Game.Core.Form;
using Game.Form.Table;
using Game.Project.Mj;
using TitanUtil;

namespace Game.Project.Player
{
    public sealed class MjData : IPlatfomGameData
    {
        public class GmTask
        {
            private readonly MjData _mjData;
            Dictionary<string, Action<string, string>> _gmFunc;

            public GmTask(MjData mjData)
            {
                _mjData = mjData;

                _gmFunc = new Dictionary<string, Action<string, string>>()
                {
                    { "actiontimeout", ActionTimeout },
                    { "at", ActionTimeout },
                };
            }

            /// <summary>
            /// Lowercases the whole line and splits it on single spaces. The first token picks the
            /// handler, and only the second token is passed on as its argument. Unknown commands
            /// return without logging. Example: "AT OFF" calls ActionTimeout with "off".
            /// </summary>
            public void Cmd(string cmd)
            {
                cmd = cmd.ToLower();
                var items = cmd.Split(' ');
                if (items.Length < 1) return;

                var gm = items[0];
                var gmArgs = items.Length < 2 ? string.Empty : items[1];
                if (!_gmFunc.ContainsKey(gm)) return;

                Log.Info("MjCmd: {0}", cmd);
                _gmFunc[gm].Invoke(gm, gmArgs);
            }

            private void ActionTimeout(string gm, string gmArgs)
            {
                // Only the exact argument "off" sets NoActionTimeout to true; anything else,
                // including no argument, sets it to false.
                var TurnOff = gmArgs == "off";
                _mjData.GameInfoData.NoActionTimeout = TurnOff;
            }
        }


        public EventDispatcher<MjEvent> Event { get; private set; }  //此局数据变更消息

        public GameInfoData GameInfoData { get; private set; }  //游戏数据

        public TilesData TilesData { get; private set; }  //牌数据

        public TableListsData TableListsData { get; private set; }

        public GmTask Gm { get; private set; }

        void Awake()
        {
            Event = new EventDispatcher<MjEvent>();
            GameInfoData = new GameInfoData();
            TilesData = new TilesData();
            TableListsData = new TableListsData();

            Gm = new GmTask(this);
        }

        void Start()
        {
            StartCoroutine(WaitDesignTableManager());
        }

        void DoSomethingAfterDesignTableManagerReady()
        {
            // the lobby's tables: one for each row of the table design (gg_table)
            int[] ids = DesignTableManager.Instance.GetDesignTable<GgTableDesignTable>().GetAllID();
            // Indexing rather than Add means a repeated ID replaces the earlier TableInfo instead
            // of throwing.
            for (int i = 0; i < ids.Length; i++)
                TableListsData.tables[(uint)ids[i]] = new TableInfo((uint)ids[i]);
        }

        IEnumerator WaitDesignTableManager()
        {
            // Yielding null resumes the check on the next frame, so the table list stays empty
            // until the manager reports Ready.
            while (!DesignTableManager.Instance.Ready)
                yield return null;

            DoSomethingAfterDesignTableManagerReady();
        }
    }
}
