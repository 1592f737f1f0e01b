/*
 * Shows that the game's event ids line up across enums: listeners are registered under one enum's
 * id and the dispatch uses another enum's id, so a listener fires only when the two numbers match.
 * Directive's ActionTypeNum is checked for the kong kind it picks from the lists that are filled.
 */
using System.Collections.Generic;
using Game.Core.Event;
using Game.Project.Mj;
using Game.Project.Player;
using Xunit;

namespace Game.Tests
{
    // The game's own small types: mahjong and derby event ids, the table's action directive.
    public class GameTypesTests
    {
        [Fact]
        public void MahjongTableHearsTheActionAndDiscardPromptsTheHandlersRaise()
        {
            var dispatcher = new EventDispatcher<MjEvent>();
            var heard = new List<int>();
            // Listeners use MjDefine ids while the dispatches below use MjEventType ids, so both
            // records appear only if each pair has the same number.
            dispatcher.AddListener((int)MjDefine.EventType.DO_ACTION, e => heard.Add(e.EventType));
            dispatcher.AddListener((int)MjDefine.EventType.DO_DISCARD, e => heard.Add(e.EventType));

            dispatcher.Dispatch(MjEventType.MJ_Action, new MjEvent("[]") { EventType = MjEventType.MJ_Action });
            dispatcher.Dispatch(MjEventType.MJ_DoDiscard, new MjEvent() { EventType = MjEventType.MJ_DoDiscard });

            Assert.Equal(new[] { (int)MjDefine.EventType.DO_ACTION, (int)MjDefine.EventType.DO_DISCARD }, heard);
        }

        [Fact]
        public void DirectivePreselectsTheKongKindTheTableMenuNames()
        {
            var directive = new Directive();
            directive.Pass = true;
            directive.ExposedKong.Add(11u);
            // With a pass allowed and one exposed kong tile, the directive picks KONG.
            Assert.Equal((int)Directive.Number.KONG, directive.ActionTypeNum());

            directive.Clear();
            directive.CanceledKong.Add(12u);
            Assert.Equal((int)Directive.Number.EXPOSED_KONG, directive.ActionTypeNum());
            // After Clear, a canceled kong gives EXPOSED_KONG, and this same result is also
            // checked against CONCEALED_KONG, so both assertions hold only while those two have
            // the same number.
            Assert.Equal((int)MjDefine.ActionType.CONCEALED_KONG, directive.ActionTypeNum());
        }

        [Fact]
        public void DerbyBetPanelHearsThePhaseChangesDerbyDataRaises()
        {
            var dispatcher = new EventDispatcher<DerbyDataEvent>();
            int heard = 0;
            dispatcher.AddListener(DerbyDataEvent.UPDATE_TIME_STATE, e => heard++);
            dispatcher.AddListener(DerbyDataEvent.UPDATE_BET, e => heard += 10);

            // The listeners add 1 and 10, so a total of 11 shows that each fired exactly once and
            // neither fired twice.
            dispatcher.Dispatch(DerbyEvent.DERBY_TIMESTATE, new DerbyDataEvent());
            dispatcher.Dispatch(DerbyEvent.DERBY_BET, new DerbyDataEvent());

            Assert.Equal(11, heard);
        }
    }
}
