/*
 * Checks what the settings, sign-in and new-file buttons do when their click handlers are called
 * directly. Each test empties the program's static to-do queue before the click, so the entry it
 * reads afterwards is the one that click queued. The settings tests then run the queue with
 * HandleToDoTasks, because the buttons only queue their work and the keyboard list is written when
 * the queue runs. The sign-in and new-file tests start the program and run on its thread through
 * ProgramHarness.Run, building and opening their form first.
 */
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// Every test shares this static queue, so entries left by earlier code would otherwise be
        /// read as the click's own.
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

        // A class that started the program before these ran has built the settings form: its
        // qwerty box is turned off, as the unbuilt form reads it.
        static void qwertyBoxOff()
        {
            if (MyForms.Form_Settings._myKybrdqwerty != null)
                ProgramHarness.Run(() => MyForms.Form_Settings._myKybrdqwerty.setState("", false));
        }

        /// <summary>
        /// Opens the form and returns that same form, so a test can open it and keep it in one
        /// line.
        /// </summary>
        static MyForms.MyFormType open(MyForms.MyFormType form)
        {
            MyForms.OpenForm("", form);
            return form;
        }

        [Fact]
        public void SettingsSaveButton_QueuesTheSave_AndTheQueueStoresTheKeyboardsTurnedOff()
        {
            // The settings form is not built, so no keyboard box reads as checked.
            qwertyBoxOff();
            MyCntx.clrKeyboardsList("");
            drainToDo();

            // The click only queues eSaveSettings. Nothing is stored until HandleToDoTasks runs
            // below.
            MyForms.Form_Settings_BT_Clk__saveBut("");
            Assert.Equal(APP.eToDo.eSaveSettings, lastToDo()._myToDo);

            APP.HandleToDoTasks("");
            Assert.True(MyCntx.getKeyboardsList_fromXml("").Contains(MyForms.Form_Settings.Ele__Kybrdqwerty));
        }

        [Fact]
        public void SettingsResetButton_DropsTheStoredList_BeforeSavingTheBoxes()
        {
            qwertyBoxOff();
            MyCntx.clrKeyboardsList("");
            // This entry is not a keyboard, so the reset must drop it while the boxes' keyboards
            // are stored again.
            MyCntx.addEntryToSettings("", "not-a-keyboard");
            drainToDo();

            MyForms.Form_Settings_BT_Clk__resetBut("");
            Assert.Equal(APP.eToDo.eResetSettings, lastToDo()._myToDo);

            APP.HandleToDoTasks("");
            MyLinkedList<string> list = MyCntx.getKeyboardsList_fromXml("");
            Assert.False(list.Contains("not-a-keyboard"));
            Assert.True(list.Contains(MyForms.Form_Settings.Ele__Kybrdqwerty));
        }

        [Fact]
        public void SigninWithoutUserName_IsRefusedWithTheFormsMessage()
        {
            ProgramHarness.Start();
            ProgramHarness.Run(() => {
                MyForms.Form_Signin.makeInstance("");
                MyForms.MyFormType signin = open(MyForms.Form_Signin._this_);
                MyForms.Form_Signin.loginPage = true;
                // An empty name is the case the login button refuses.
                MyForms.Form_Signin._myUserTB.myText = "";
                drainToDo();

                Assert.True(signin.Click_Handler("", "Form_Signin_BT_Clk__loginBut"));

                APP.MyToDo td = lastToDo();
                Assert.Equal(APP.eToDo.eSendErrMsg, td._myToDo);
                Assert.Equal("Invalid or missing User name", td._myStrList.AtIndex(0));
                // Drained here so that the error message queued by this test stays out of the
                // queue's later readers.
                drainToDo();
            });
        }

        [Fact]
        public void NewFileWithoutName_IsRefusedWithTheFormsMessage()
        {
            ProgramHarness.Start();
            ProgramHarness.Run(() => {
                MyForms.Form_Enter.makeInstance("");
                MyForms.MyFormType enter = open(MyForms.Form_Enter._this_);
                MyForms.Form_Enter._this_.setupFileName("");
                drainToDo();

                Assert.True(enter.Click_Handler("", "Form_Enter_BT_Clk__newFileBut"));

                Assert.Equal("Invalid filename", MyForms.getTopInstance("")._myMsgLbl_2.myText);
                // The name is not handed on to the folder pick.
                Assert.True(APP.ToDoSync_FIFO.Count == 0 || lastToDo()._myToDo != APP.eToDo.ePickFolder);
                // answered, as its OK does: a form's message stays up until then, also when reopened
                MyForms.TurnMsgs_Off_allForms("", true);
            });
        }
    }
}
