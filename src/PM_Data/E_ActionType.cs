/*
 * Byte-backed codes for zoom in, zoom out and shake actions, with zero meaning none.
 */
namespace PM_Data
{
    public enum E_ActionType : byte
    {
        None = 0,

        ZoomIn = 1,

        ZoomOut = 2,

        Shake = 3,
    }
}
