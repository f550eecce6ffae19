/*
 * Three gift kinds numbered from zero. Unlike the sibling enums, its underlying type is int and it
 * has no None member.
 */
namespace PM_Data
{
    public enum E_GiftType
    {
        Gold_Multiplyx10 = 0,

        Gold_1H_Multiplyx3 = 1,

        Cube_Plus1 = 2,
    }
}
