/*
 * Checks how MainWindow.getKeys_eToDo turns a key code and its modifier bits into an action and a
 * character, and that MyForms.getImageFrom can load the image named by
 * SysConst.kGlobalBackgroundImage.
 */
using System.Windows.Forms;
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Wraps the combined key and modifier flags in the KeyEventArgs a key-down handler would
        /// get, so each test passes one Keys value, such as Keys.A | Keys.Shift, and reads back the
        /// chosen action and the character set through ch.
        /// </summary>
        static APP.eToDo keyDown(Keys keyData, out char ch)
        {
            return MainWindow.getKeys_eToDo(new KeyEventArgs(keyData), out ch);
        }

        [Fact]
        public void PlainKeys_TranslateThroughTheKeyboardLayout()
        {
            Assert.Equal(APP.eToDo.eButton_Char, keyDown(Keys.A, out char a));
            Assert.Equal('a', a);
            Assert.Equal(APP.eToDo.eButton_Char, keyDown(Keys.A | Keys.Shift, out char shiftA));
            Assert.Equal('A', shiftA);
            Assert.Equal(APP.eToDo.eButton_Char, keyDown(Keys.D1, out char one));
            Assert.Equal('1', one);
            Assert.Equal(APP.eToDo.eButton_Char, keyDown(Keys.OemSemicolon | Keys.Shift, out char colon));
            Assert.Equal(':', colon);
            // A key with no character maps to nothing.
            Assert.Equal(APP.eToDo.none, keyDown(Keys.F1, out char f1));
            Assert.Equal('\0', f1);
        }

        [Fact]
        public void CtrlLetter_IsACharKeyWithoutText()
        {
            Assert.Equal(APP.eToDo.eButton_Char, keyDown(Keys.B | Keys.Control, out char ch));
            Assert.Equal('\0', ch);
        }

        [Fact]
        public void WaitingFormBackground_LoadsFromTheProgramFolder()
        {
            Assert.NotNull(MyForms.getImageFrom("", SysConst.kGlobalBackgroundImage));
        }
    }
}
