/*
 * Checks that an icon drawn from its run table marks the pixels the table lists. It also checks
 * which icon a user gets from a nickname, and that entities are found by name, by character and by
 * code point after init_Entity registers them.
 */
using System.Drawing;
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class IconsTests
    {
        [Fact]
        public void IconDrawnFromItsRunTableSetsTheListedPixels()
        {
            // Playback_Pause draws myIco_playback_pause, whose run table comes from the first commit.
            ML.EntityPair ent = Entity.Playback_Pause;
            // The check reads each row as a horizontal run: columns 0 and 1 are its x ends and
            // column 2 is its y.
            int[,] runs = ent._lineAry_new;
            Assert.Equal(676, runs.GetLength(0));

            using (var bmp = new Bitmap(256, 256))
            using (var g = Graphics.FromImage(bmp))
            {
                MyBase.myDrawMe_bitMap("", g, new MyPoint(0, 0), runs, MyColors.Black, null, ent);
                for (int r = 0; r < runs.GetLength(0); r++)
                {
                    // It probes each run's midpoint. A run from x 10 to 20 on row 5 probes (15,
                    // 5), which must not be transparent.
                    Assert.NotEqual(0, bmp.GetPixel((runs[r, 0] + runs[r, 1]) / 2, runs[r, 2]).A);
                }
                // A pixel off the listed runs stays fully transparent, so the icon does not fill
                // the whole bitmap.
                Assert.Equal(0, bmp.GetPixel(2, 2).A);
            }
        }

        [Fact]
        public void UserIconIsTheNicknamesInitial_OrTheFallbackForANumberWithoutOne()
        {
            // The nickname "Bob" gives the shared B icon instance. An empty nickname with a number
            // gives the Z fallback.
            Assert.Same(Entity.B_icon, MyForms.getUserInitials("5551234567", "Bob", out _, out _, false));
            Assert.Same(Entity.Z, MyForms.getUserInitials("5551234567", "", out _, out _, false));
        }

        [Fact]
        public void EntityGlyphIsFoundByName()
        {
            Entity.init_Entity("");

            // Names use the @@name; form: alpha maps to the Greek letter and a digit to itself.
            Assert.Equal("\u03b1", ML.getEntityPair_Name("@@alpha;").getStr());
            Assert.Equal("1", ML.getEntityPair_Name("@@1;").getStr());
            Assert.Same(MyFonts.u__2270._this_, ML.getEntityPair_UCode("\u2270"));
        }

        [Fact]
        public void RegisteredEntityIsTheOneTheGetterReturns()
        {
            // init_Entity registers its own new Space(); isSpace compares against Entity.Space.
            Entity.init_Entity("");

            // Same compares instances, so a lookup must return the object the getter hands out,
            // not an equal copy.
            Assert.Same(Entity.Space, ML.getEntityPair_Name("@@Space;"));
            Assert.Same(Entity.lpar, ML.getEntityPair("("));
        }
    }
}
