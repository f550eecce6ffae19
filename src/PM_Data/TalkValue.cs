/*
 * Min and Max pairs split 0 to 100 into four adjacent bands with no gaps. For example, 50 lies in
 * LittleGood (34 to 66), and Trippy covers only 100.
 */
namespace PM_Data
{
    public static class TalkValue
    {
        public const int NormalMin = 0;
        public const int NormalMax = 33;

        public const int LittleGoodMin = 34;
        public const int LittleGoodMax = 66;

        public const int FineMin = 67;
        public const int FineMax = 99;

        public const int TrippyMin = 100;
        public const int TrippyMax = 100;
    }
}
