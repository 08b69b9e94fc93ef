/*
 * Declares an empty page class that has only a parameterless constructor.
 */
using DebugStuff;

namespace TMA_Cloud {
    public class MyWebPage {

        public MyWebPage() {
        }
    }
}
