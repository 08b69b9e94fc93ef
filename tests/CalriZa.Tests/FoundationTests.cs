/*
 * Checks a set of small helpers: filename validation, the names objects get in debug traces, the
 * order items take in a linked list, the debug trace writer and its asserts, and splitting text
 * into words as MathML. The trace check swaps the shared static MyDebug writer and its enabled
 * flag. It puts both back in a finally block so later tests see them as they were.
 */
using System;
using System.IO;
using DebugStuff;
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void IsValidFilename_takes_1_to_32_letters_digits_dot_dash_underscore()
        {
            // Letters, a digit, an underscore, a dash and a dot together are accepted, while a
            // space or a backslash makes the name invalid.
            Assert.True(MyFileSystem.isValidFileName("eq_1-a.txt"));
            Assert.False(MyFileSystem.isValidFileName("eq 1.txt"));
            Assert.False(MyFileSystem.isValidFileName("a\\b"));
            Assert.False(MyFileSystem.isValidFileName(""));
            // The length limit is checked at both edges: 33 characters are refused and 32 are
            // accepted.
            Assert.False(MyFileSystem.isValidFileName(new string('a', 33)));
            Assert.True(MyFileSystem.isValidFileName(new string('a', 32)));
        }

        [Fact]
        public void NamedPtr_uses_the_name_of_the_objects_own_class()
        {
            // A null object is named by the literal text "null", not by an empty string.
            Assert.Equal("null", Dynamics.NamedPtr(null));
            var list = new MyLinkedList<string>("abc");
            Assert.Equal(list.namedPtr, Dynamics.NamedPtr(list));

            // MyCell hides MyStack's SS_NamedPtr with its own; its namedPtr must be the cell's.
            var cell = new MyCell("", new MyRectangle());
            Assert.Equal(cell.SS_NamedPtr, cell.namedPtr);
            // Casting to MyStack reads the base class's hidden member, since a hidden member is
            // picked by the static type, so the two names must differ.
            Assert.NotEqual(((MyStack)cell).SS_NamedPtr, cell.namedPtr);
            // NamedPtr_rect puts the given indent before the name and may add more after it.
            Assert.StartsWith("  " + cell.SS_NamedPtr, Dynamics.NamedPtr_rect("  ", cell));
            Assert.True(Dynamics.is_MyStack_Type(cell));
            Assert.False(Dynamics.is_MyStack_Type(list));
        }

        [Fact]
        public void LinkedList_of_numbers_takes_items_first_and_last_without_an_anchor()
        {
            // Add appends, AddFirst prepends, and InsertAfter with no anchor lands at the end, so
            // 2.5, then 1.5 and 3.5 give 1.5, 2.5, 3.5.
            var list = new MyLinkedList<double>("");
            list.Add(2.5);
            list.AddFirst(1.5);
            list.InsertAfter(3.5);
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, list.ToArray());
        }

        [Fact]
        public void DPrint_writes_the_trace_only_while_enabled_and_asserts_never_throw()
        {
            string path = Path.GetTempFileName();
            StreamWriter saved = MyDebug.MyDebugFile;
            // Disable returns the previous enabled state, which Restore puts back in the finally
            // block.
            bool was = MyDebug.Disable_DebugDPrints("");
            try
            {
                MyDebug.MyDebugFile = new StreamWriter(path);
                // While disabled, DPrint still returns its text but writes nothing to the file
                // (checked at the end).
                Assert.Contains("hidden-7a1", MyDebug.DPrint("hidden-7a1"));
                MyDebug.Enable_DebugDPrints("");
                MyDebug.DPrint("shown-7a1");
                // Three calls with printOnlyOnce leave exactly one trace line, as the Single check
                // below confirms.
                for (int i = 0; i < 3; i++)
                    MyDebug.DPrint("once-7a1", false, printOnlyOnce: true);
                // A failed assert is written to the trace as "ASSERT FAILED" and does not throw.
                // With ignoreAsserts set, it writes nothing.
                MyDebug.DoAssert(false, "assert-7a1");
                MyDebug.ignoreAsserts = true;
                MyDebug.DoAssert(false, "ignored-7a1");
            }
            finally
            {
                MyDebug.ignoreAsserts = false;
                MyDebug.Restore_DebugDPrints("", was);
                // Closing the writer flushes it, so the file holds every line before it is read
                // back.
                MyDebug.MyDebugFile.Close();
                MyDebug.MyDebugFile = saved;
            }
            string trace = File.ReadAllText(path);
            File.Delete(path);
            Assert.DoesNotContain("hidden-7a1", trace);
            Assert.Contains("shown-7a1", trace);
            Assert.Single(trace.Split('\n'), l => l.Contains("once-7a1"));
            Assert.Contains("ASSERT FAILED: assert-7a1", trace);
            Assert.DoesNotContain("ignored-7a1", trace);
        }

        [Fact]
        public void ParseWords_toXml_splits_at_white_space_and_ends_each_word_with_a_space()
        {
            // Leading, trailing and doubled spaces yield no empty words.
            string xml = Global.ParseWords_toXml("", " ann@x.org  b1 ", out MyLinkedList<string> words);
            Assert.Equal(new[] { "ann@x.org", "b1" }, words.ToArray());
            // Each character becomes its own element: the letter a is an mi, the digit 1 an mn.
            Assert.StartsWith("<mrow_wrapper><mi>a</mi>", xml);
            // The paste code drops this trailing space before the closing wrapper.
            Assert.EndsWith("<mn>1</mn><mo> </mo></mrow_wrapper>", xml);
        }
    }
}
