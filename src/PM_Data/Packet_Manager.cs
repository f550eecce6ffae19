using System;

namespace PM_Data
{
    /// <summary>
    /// Manager table row, linked to a planet by Key_Planet. Only the level steps listed below carry
    /// their own cost formula, each paid in crystal (_Cry) or gas (_Gas). CostPercent multiplies
    /// the computed cost, so 1.5 adds 50%, and MaxLevel caps upgrades. Some summaries name level
    /// ranges that differ from the field names, so the field names are what serialization uses.
    /// </summary>
    [Serializable]
    public class Packet_Manager
    {
        /// <summary>
        /// 로우 IDX 
        /// </summary>
        public Int32 IDX;

        /// <summary>
        /// 행성 참조 
        /// </summary>
        public Int32 Key_Planet;

        /// <summary>
        /// 캐릭터 이름의 로컬라이징 스트링 키 
        /// </summary>
        public Int32 Key_TextName;

        /// <summary>
        /// 디테일 정보의 로컬라이징 스트링 키 01
        /// </summary>
        public Int32 Key_TextDesc01;

        /// <summary>
        /// 디테일 정보의 로컬라이징 스트링 키 02
        /// </summary>
        public Int32 Key_TextDesc02;

        /// <summary>
        /// 디테일 정보의 로컬라이징 스트링 키 06
        /// </summary>
        public Int32 Key_TextDesc06;

        /// <summary>
        /// 디테일 정보의 로컬라이징 스트링 키 11
        /// </summary>
        public Int32 Key_TextDesc11;


        /// <summary>
        /// 상태 정보의 로컬라이징 스트링 키 01
        /// </summary>
        public Int32 Key_TextNote01;

        /// <summary>
        /// 상태 정보의 로컬라이징 스트링 키 02
        /// </summary>
        public Int32 Key_TextNote02;

        /// <summary>
        /// 상태 정보의 로컬라이징 스트링 키 03
        /// </summary>
        public Int32 Key_TextNote03;

        /// <summary>
        /// 상태 정보의 로컬라이징 스트링 키 04
        /// </summary>
        public Int32 Key_TextNote04;


        /// <summary>
        /// 리소스 태그 : 캐릭터 리소스 
        /// </summary>
        public String Tag_ResManager;

        /// <summary>
        /// 리소스 태그 : 캐릭터 코스튬 리소스 
        /// </summary>
        public String Tag_ResCostume;

        /// <summary>
        /// 해금, 승급 비용 리스트
        /// </summary>
        public E_CostType CostType;


        /// <summary>
        /// 해금 비용 리스트
        /// </summary>
        public String UnlockCost;

        /// <summary>
        /// 레벨 1->2 업그래이드 비용 계산식 패킷 - 크리스탈
        /// </summary>
        public String Level01UpCost_Cry;

        /// <summary>
        /// 레벨 3->4 업그래이드 비용 계산식 패킷 - 가스
        /// </summary>
        public String Level05UpCost_Gas;

        /// <summary>
        /// 레벨 6->7 업그래이드 비용 계산식 패킷 - 크리스탈 
        /// </summary>
        public String Level06UpCost_Cry;

        /// <summary>
        /// 레벨 10->11 업그래이드 비용 계산식 패킷 - 가스
        /// </summary>
        public String Level10UpCost_Gas;

        /// <summary>
        /// 레벨 11->12 업그래이드 비용 계산식 패킷 - 크리스탈 
        /// </summary>
        public String Level11UpCost_Cry;

        /// <summary>
        /// 레벨 15->16 업그래이드 비용 계산식 패킷 - 가스
        /// </summary>
        public String Level15UpCost_Gas;

        /// <summary>
        /// 레벨 16->17 업그래이드 비용 계산식 패킷 - 크리스탈 
        /// </summary>
        public String Level16UpCost_Cry;

        /// <summary>
        /// 업그래이드 비용 계산을 통한 최종 결과값에 곱셈 계수(1.5=50%)
        /// </summary>
        public Single CostPercent;

        /// <summary>
        /// 업그래이드 최대 수치
        /// </summary>
        public Int32 MaxLevel;

        /// <summary>
        /// 스킬 참조 번호 기본값
        /// </summary>
        public Single SkillBase;

        /// <summary>
        /// 자원 결과에 기여하는 게인 계수
        /// </summary>
        public Single SkillPercent;
    }
}
