/*
 * Checks the soft keyboard against the program's shared static state. It checks that soft keys
 * queue the same to-do items typed keys do, how key widths are computed, that a trig key rebuilds
 * its row, and that speech is heard once per control. All tests share APP's static to-do FIFO, so
 * each drains it before it acts and after it checks.
 */
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class KeyboardTests
    {
        /// <summary>
        /// Runs once before the class's first test, so entities and font tables exist before any
        /// node or key is built.
        /// </summary>
        static KeyboardTests()
        {
            Entity.init_Entity("");
            FontMgr.BuildAllFontTables();
        }

        /// <summary>
        /// Leftover items from another step would otherwise become the "last" item or inflate the
        /// queue count.
        /// </summary>
        static void drainToDo()
        {
            while (APP.ToDoSync_FIFO.Count > 0)
                APP.ToDoSync_FIFO.Dequeue();
        }

        static APP.MyToDo lastToDo()
        {
            return APP.ToDoSync_FIFO.Last(out int _);
        }

        [Fact]
        public void SoftKey_QueuesTheCharacterTheTypedKeyQueues()
        {
            // Gives the keypress an active node, an empty box, to act on. It is cleared again at
            // the end.
            APP.setActiveNode("", ML.MakeFromXml("", ML.mo(Entity.EmptyBox, "")));
            Assert.NotNull(APP.ActiveNode);

            drainToDo();
            APP.myKeyPress("", 'x');
            APP.MyToDo typed = lastToDo();
            Assert.Equal(APP.eToDo.eButton_Char, typed._myToDo);
            // The queued node's XML is kept so the soft key's item can be compared to it.
            string typedXml = typed._myBase.getXml("");

            drainToDo();
            MyKey key = new MyKey("", MyKeyboard.getXmlForEntity(Entity.x), MyKeyboard.kSz, MyKeyboard.act_no_recents, MyKey.eKeySz.e1);
            // Releasing the soft key fires its click action, which must queue an identical
            // character item.
            key.ButtonClick_Action.onUp(key);
            APP.MyToDo pressed = lastToDo();
            Assert.Equal(APP.eToDo.eButton_Char, pressed._myToDo);
            Assert.Equal(typedXml, pressed._myBase.getXml(""));
            drainToDo();
            APP.setActiveNode("", null);
        }

        [Fact]
        public void SoftNavKeys_QueueTheirPhysicalKeys()
        {
            drainToDo();
            MyKey.MyBackspace(null);
            Assert.Equal(APP.eToDo.eButton_BackSpace, lastToDo()._myToDo);
            // A second press is counted on the queued backspace, as a held physical key is.
            MyKey.MyBackspace(null);
            // The second press adds no new item. It raises the queued item's count to 2.
            Assert.Equal(1, APP.ToDoSync_FIFO.Count);
            Assert.Equal(2, lastToDo()._myInt);
            MyKey.MyEnter(null);
            Assert.Equal(APP.eToDo.eButton_Enter, lastToDo()._myToDo);
            drainToDo();
        }

        [Fact]
        public void SizeMultiple_GivesKeyWidthOfThatManyKeysAndTheirGaps()
        {
            // With margin m and size 20, four units span 4 * (20 + m). If m were 4, that is 96:
            // the single key gets 20 and the triple gets 3 * 20 + 2 * 4 = 68.
            int margin = SysConst.kDefLayout_Key_Margin_X;
            int size = 20;

            MyKeyboard kb = new MyKeyboard("", "test", false);
            kb.Init_Keyboard("", size + 2);
            MyKey single = new MyKey("", MyKeyboard.getXmlForEntity(Entity._1), MyKeyboard.kSz, MyKeyboard.act, MyKey.eKeySz.e1);
            MyKey triple = new MyKey("", MyKeyboard.getXmlForEntity(Entity.Space), MyKeyboard.kSz3, MyKeyboard.act, MyKey.eKeySz.e3);
            kb.AddToRow("", 0, single);
            kb.AddToRow("", 0, triple);

            // Four key units: each unit is a key and its margin.
            kb.KB_SetFixedSizesAll("", 4 * (size + margin));

            Assert.Equal(size, single.myW);
            Assert.Equal(3 * size + 2 * margin, triple.myW);
        }

        [Fact]
        public void TrigFunctionKey_RebuildsTheInsertRowAndIsReplayedNext()
        {
            MyKeyboard.Init_Trig(false);
            // The trig keyboard is looked up in the shared list by its index.
            MyKeyboard kb = MyKeyboard.List_Kybrds[MyKey.KybrdIdx_Trig];
            // Row 0: the insert key, then sin, then tan.
            MyKey tan = (MyKey)kb.ChildAt(0).ChildAt(2);

            MyKey.TrigFuncKey_Clicked(tan);

            // After the click, row 0's first key holds the Tan operator, and tan is recorded as
            // the last key.
            Assert.Contains(ML.mo(Entity.Tan, ""), ML.getXml("", kb.ChildAt(0).ChildFirst(), true, false));
            Assert.Same(tan, kb.lastKey);
        }

        [Fact]
        public void Speak_IsHeardOncePerControl()
        {
            object control = new object();
            APP.Speak_clear("");
            // A repeat for the same control returns false. A call with no control is heard again,
            // even right after the same text.
            Assert.True(APP.Speak("", "seven", control));
            Assert.False(APP.Speak("", "seven", control));
            Assert.True(APP.Speak("", "seven"));
        }
    }
}
