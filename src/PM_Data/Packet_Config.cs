using System;

namespace PM_Data
{
    /// <summary>
    /// Shared game settings table. GameVersion is used to check that the DB tables match the game
    /// version. Times are in seconds.
    /// </summary>
    [Serializable]
    public class Packet_Config
    {
        /// <summary>
        /// 게임 버전 플레이로 DB 테이블 버전 호환 확인 필드 
        /// </summary>
        public Int64 GameVersion;

        /// <summary>
        /// 버튼 딜레이 최소 초 
        /// </summary>
        public Single BtnDelaySec;

        /// <summary>
        /// 버튼 딜레이 최대 초 
        /// </summary>
        public Single BtnIntervalSec;

        /// <summary>
        /// 카르고 날라가는 속도
        /// </summary>
        public Single CargoSpeed;

        /// <summary>
        /// 반투명->직선->블랙아웃 시작하기 전까지 경과 시간 
        /// </summary>
        public Single TranslucentSec;

        /// <summary>
        /// 화면 페이드 아웃 시간
        /// </summary>
        public Single BlackOutSec;

        /// <summary>
        /// 사용 연료 정의 문자열 
        /// </summary>
        public String GasMileage;

        /// <summary>
        /// 일일 광고 간격 
        /// </summary>
        public Single ADIntervalSec;

        /// <summary>
        /// 일일 광고 최대 횟수
        /// </summary>
        public Int32 ADMaxCount;

        /// <summary>
        /// 광고 보상 청소 가능 큐브 갯수 
        /// </summary>
        public Int32 ADClearCube;
    }
}
