/*
 * Byte-backed talk moods, consecutive from 1 to 6 after None, with CloseEyes set apart at 99.
 */
namespace PM_Data
{
    public enum E_TalkCondition : byte
    {
        None = 0,

        Basic = 1,

        Shy = 2,

        Happy = 3,

        Angry = 4,

        Sad = 5,

        Face999 = 6,

        CloseEyes = 99,
    }
}
