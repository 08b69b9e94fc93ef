namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Font-colour numbers that stand for a property rather than a colour: 5 is the highlight
        /// that the font-colour menu's "Highlight terms" item sets (APP.m_ColorHighlight).
        /// </summary>
        public static class eProperty
        {
            public const int SquareHighlight = 5;
        }
    }
}
