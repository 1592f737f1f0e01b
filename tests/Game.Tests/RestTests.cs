/*
 * Checks that each slot game's data object raises its events under the ids its listeners register
 * with. Each test adds a listener on the data's Event, calls a setter or the notice parser, and
 * then compares what the listener recorded. Nothing is stepped or pumped between the call and the
 * asserts, so the events have already been delivered when the setters return.
 */
using System.Collections.Generic;
using Game.Project.Player;
using Xunit;

namespace Game.Tests
{
    // The slot games' event ids: the names the panels and scenes listen by must be the ids the data raises.
    public class RestTests
    {
        [Fact]
        public void Slot1MachineGridHearsTheMachineTheDataAdds()
        {
            var data = new Slot1Data();
            var heard = new List<int>();
            // The machine id is read from paramsList at the position given by the event's own
            // index enum, so the raised payload and this listener must agree on that layout.
            data.Event.AddListener(Slot1Event.UPDATE_MACHINE_DATA,
                e => heard.Add((int)e.paramsList[(int)Slot1Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index]));

            data.SetMachineData(7, new slot1_machine_data { state = (int)machine_state.MACHINE_STATE_FREE });

            Assert.Equal(new[] { 7 }, heard);
            // Setting one machine's data also makes that machine the focused one.
            Assert.Equal(7, data.FocusMachineID);
        }

        [Fact]
        public void Slot1PlaySceneHearsTheMachineNoticeWithItsWaitTime()
        {
            var data = new Slot1Data();
            int wait = -1;
            data.Event.AddListener((int)eSlotEvent.SystemNotice, e => wait = (int)e.paramsList[0]);

            // The notice JSON carries wait_reply_time, and the listener reads it back as the first
            // event parameter: 15 in, 15 out.
            data.ParseMachineNotice("{\"cmd\":1,\"wait_reply_time\":15}");

            Assert.Equal(15, wait);
        }

        [Fact]
        public void Slot2LobbyAndGridHearTheJackpotAndMachineUpdates()
        {
            var data = new Slot2Data();
            var heard = new List<string>();
            data.Event.AddListener(Slot2Event.Jp1MoneyUpdate, e => heard.Add("jp1"));
            data.Event.AddListener((int)Slot2Data.Slot2GameEvent.UPDATE_MACHINE_INFO,
                e => heard.Add("machine " + e.paramsList[(int)Slot2Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index]));

            data.Jp1Money = 500;
            data.SetMachineData(3, new Slot2Data.MachineData { State = (int)Slot2Data.MachineState.EMPTY });

            // The order shows each setter raises its own event before the next statement runs,
            // jackpot first and machine second.
            Assert.Equal(new[] { "jp1", "machine 3" }, heard);
        }
    }
}
