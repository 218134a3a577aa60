/*
 * Enumerates connection kinds numbered from 1, so SUITELINK is 2 and CT_ELLELIX_GRAPHIC_LOCAL is
 * 7.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum CONNECTIONTYPE
    {
        DDE = 1,
        SUITELINK,
        SUITELINK_THREAD,
        CT_LMX,
        CT_SQL,
        CT_HTTP,
        CT_ELLELIX_GRAPHIC_LOCAL
    }
}
