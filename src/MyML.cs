namespace FenvaTra
{
    public partial class ML : TMA_Cloud.CloudML
    {
        [System.Flags]
        public enum eGetXml
        {
            none = 0,
            no_color = 1,
            no_shapes = 2,
            need_cursor = 4,
            need_arrow_end = 8,
        }

        public partial class EntityPair
        {
        }
    }
}
