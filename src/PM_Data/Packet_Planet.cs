using System;

namespace PM_Data
{
    /// <summary>
    /// Planet table row, linked to its galaxy by Key_Galaxy. The cost fields are formula strings.
    /// UpgradeCostPercent multiplies the final cost, so 1.5 adds 50%.
    /// </summary>
    [Serializable]
    public class Packet_Planet
    {
        /// <summary>
        /// 로우 IDX 
        /// </summary>
        public Int32 IDX;

        /// <summary>
        /// Packet_Galaxy 참조 
        /// </summary>
        public Int32 Key_Galaxy;

        /// <summary>
        /// 캐릭터 이름의 로컬라이징 스트링 키 
        /// </summary>
        public Int32 Key_TextName;

        /// <summary>
        /// 리소스 태그 : 행성 리소스 
        /// </summary>
        public String Tag_ResPlanet;

        /// <summary>
        /// 해금 비용 리스트
        /// </summary>
        public String UnlockCost;

        /// <summary>
        /// 다음 업그래이드 비용 계산식 패킷
        /// </summary>
        public String UpgradeCost;

        /// <summary>
        /// 다음 업그래이드 비용 계산을 통한 최종 결과값에 곱셈 계수(1.5=50%)
        /// </summary>
        public Single UpgradeCostPercent;

        /// <summary>
        /// 결정 상태바 증가 호출 인터벌값
        /// </summary>
        public Single CollectTimeInterval;

        /// <summary>
        /// 업그래이드 다운 결정 비율 값
        /// </summary>
        public Single UpgradeDownInterval;

        /// <summary>
        /// 결정 상태바 증가 결정 값
        /// </summary>
        public String CollectCrystal;

        /// <summary>
        /// 부스팅 큐브 갯수
        /// </summary>
        public Int32 BoostCube;

        /// <summary>
        /// 부스팅 값
        /// </summary>
        public Single BoostValue;

        /// <summary>
        /// 부스팅 시간
        /// </summary>
        public Single BoostSec;

        /// <summary>
        /// 업그래이드 최대 수치
        /// </summary>
        public Int32 MaxUpgradCount;
    }
}
