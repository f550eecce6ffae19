using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Math;

namespace PM_Data
{ public class Data_Planet
  {//DB등록변수
   /// <summary>
   /// Table fields below are copied from the server packet in Set_Packet_Planet; the cost and
   /// crystal strings are parsed to BigInteger there.
   /// </summary>
   public DataKit.MaskInt IDX;

   public DataKit.MaskInt Key_Galaxy     ;
   public DataKit.MaskInt Key_TextName  ;

   public string          Tag_ResPlanet          ;

   public string          _UnlockCost    ;

   public string          _UpgradeCost   ;
   public DataKit.MaskFloat        UpgradeCostPercent;

   public DataKit.MaskFloat        _CollectTimeInterval ;
   public DataKit.MaskFloat        UpgradeDownInterval ;

   public string          _CollectCrystal  ;
   public DataKit.MaskInt        BoostCube;
   public DataKit.MaskFloat        BoostValue;
   public DataKit.MaskFloat        BoostSec;
   public DataKit.MaskInt        MaxUpgradCount;


   //운영변수
   DataKit.MaskBool _Unlock = false;       //해금여부, 20151109추가 (True : 해금 & LV.1～, False : 미해금 & LV.0 이하)
   /// <summary>
   /// The level setter never stores a value below 1, so level 1 is the floor even for a locked
   /// planet.
   /// </summary>
   protected DataKit.MaskInt	_PlanetLevel = 1;	//기본적으로 LV1부터 시작한다.
   public DataKit.MaskInt   TopLevel = 1;     //탑레벨도 1부턴가.
   protected DataKit.MaskInt _AdvantageLevel = 0;	//어드벤티지 레벨 20150919추가.

   public Data_Global  Global;
   public Data_Galaxy  Galaxy;
   public Data_Manager Manager;

   public BigInteger UnlockCost { get; private set; }         //행성해금을 위해 필요한 Cost

   public BigInteger UpgradeCost { get; private set; }             //행성업그레이드를 위해 필요한 Cost
   private BigInteger StartUpgradeCost = 0;         //최초로 필요한 Cost

   public float CostDownPercent { get; private set; } 

   public BigInteger CollectCrystal { get; private set; }  //행성 레벨업시마다 매건 Crystal_Origin + Crystal_1st(PT x AchieveAdvantage x Crystal(By Global) xCrystalPercent(By Manager))
   public BigInteger CollectCrystal_Origin { get; private set; } //Min Update 보정 적용되지 않은 생산값.
   public BigInteger CollectCrystal_1st { get; private set; } //1st 보정만 적용된 생산값 ㅡㅡ;; 

   public BigInteger CollectCrystal_ExpOnly { get; private set; } //행성 레벨업시마다 매건 Crystal_Origin
   public BigInteger StartCollectCrystal = 0;         //행성 레벨업시마다 매건 최초로 생산되는 Crystal

   public DataKit.MaskFloat CollectTimeInterval { get; private set; }//행성 레벨업시마다의 생산시간

   public DataKit.MaskFloat CollectTimeInterval_Origin { get; private set; } //Min Update 보정 적용되지 않은 생산값.
   public DataKit.MaskFloat CollectTimeInterval_ExpOnly { get; private set; } //행성 레벨업시마다의 생산시간 do not 'ApplyMinTimeCollect'
   public DataKit.MaskFloat CollectTimeInterval_ExpOnlyOrigin { get; private set; } //do not 'ApplyMinTimeCollect' 경우의 Origin생산시간.

   public float CollectMinTimeMultiple
	  {
	   get { return _CollectMinTimeMultiple; }
	   private set { _CollectMinTimeMultiple = value; }
	  }//최소생산주기 배 ( 시간단축일 경우 1.0이 넘는다 )
   private DataKit.MaskFloat _CollectMinTimeMultiple = 1f;

   public float CollectMinTimeMultiple_ExpOnly
	  {
	   get { return _CollectMinTimeMultiple_ExpOnly; }
	   private set { _CollectMinTimeMultiple_ExpOnly = value; }
	  }//최소생산주기 배 ( 시간단축일 경우 1.0이 넘는다 )
   private DataKit.MaskFloat _CollectMinTimeMultiple_ExpOnly = 1f;

   /// <summary>
   /// Total multiplier from advantage tiers, rebuilt from AdvantageLevel by Get_Advantage whenever
   /// level or advantage changes.
   /// </summary>
   public DataKit.MaskInt AchieveAdvantage { get; private set; }  //어드벤티지에 의해 달성한 Multiple값, 50레벨이후 10레벨업컷

   DataKit.MaskBool _IsStore_PlanetBoost = false;
   public DataKit.MaskFloat                BoostElapseSec = 0f;

   public Action<bool> Event_ResetUI;

#region UI컨트롤링 Flow변경.                  
   public DataKit.MaskFloat             PT_ElapseSec = 0f;//행성이 생산하기까지 진행된 시간
#endregion

   //열거자
   public IEnumerator CollectWork = null;
   public IEnumerator BoostWork = null;
   //|-------------------------
   // Events...
   //
   public Action<bool> OnCollectWorkEvent; //생산작업 Flow 통지 ( true : 시작 / false : 생산 처리 및 종료 )
   public System.Action           OnCollectTimer; //생산작업 Flow 통지    
   public Action<float>    OnGuageUpdateEvent; //생산 경과에 따른 가이지 이벤트
   public Action<bool>     OnDistributionEvent; //Crystal 분배 Flow 통지 ( true : 시작 / false : 처리완료 )
   public Action           OnUpdateMinSec;     //최고생산성 Update발생시 Update

   public Func<Data_Planet, bool> OnSetCollectMinSec;//최고생산성 Update발생시 실제 Network요청

   public Action OnBoostTimer;
   //|-------------------------
   // Unlock...
   //해금여부, 20151109추가 (True : 해금 & LV.1～, False : 미해금 & LV.0 이하)
   public Action<int> OnAchieveUnlock;

   public bool Unlock
	  {
	   get { return _Unlock; }
	   set
		  {
		   _Unlock = value;
		   // 업적평가 이벤트 넘겨줌.
		   if(OnAchieveUnlock!=null && _Unlock)
			  OnAchieveUnlock(Key_Galaxy);
		  }
	  }
   
   public Action<int, int, int, int> OnAchieveLv;

   //행성레벨
   public int PlanetLevel{ 
	  // Setting the level clamps to MaxUpgradCount when that is 1 or more, raises TopLevel, then
	  // recomputes advantage, time, crystal and cost in that order, because crystal output reads
	  // the time multipliers and the advantage.
	  get{ return _PlanetLevel; }
	  set{ 
		 // Values below 1 are ignored and change nothing, not even the derived values.
		 if (value < 1) return;

		 _PlanetLevel = 1 <= MaxUpgradCount 
			? ( value < MaxUpgradCount ? value : MaxUpgradCount )
			: value;
		 if (TopLevel < _PlanetLevel)
			TopLevel = _PlanetLevel;

		 // 업적평가 이벤트 넘겨줌.
		 if(OnAchieveLv!=null)
			OnAchieveLv(IDX, _PlanetLevel, MaxUpgradCount, TopLevel);

		 UpdateAchieveAdvantage();
		 UpdateCollectTimeInterval();
		 UpdateCollectCrystal();
		 UpdateLevelUpCost();

  if (Manager!=null) Manager.CheckHeart();

	  }
   }
   /// <summary>
   /// The manager cap applies with or without a level cap: 50 levels without a manager, otherwise
   /// ManagerLevel x 100.
   /// </summary>
   public bool Get_LevelUpAble()
	  {
		 if (!Unlock) return false;// 미개방행성이면 Event자체가 주어지면 안된다.

		 if (0 < MaxUpgradCount && MaxUpgradCount <= PlanetLevel) return false;

		 // Manager is dereferenced here, so it must be set before this is called on an unlocked
		 // planet.
		 if (Manager.Unlock == false && 50 <= PlanetLevel) return false;
		 if (Manager.Unlock == true  && Manager.ManagerLevel * 100 <= PlanetLevel) return false;

		 return true;
	  }

   public bool Get_AdvantageLevelUpAble()
	  {
		 if (!Unlock) return false;
					 // Tier 1 needs level 50; tier n+1 needs level n x 100, e.g. tier 3 at level
					 // 200. The AdvantageLevel setter uses the same thresholds.
					 if (_AdvantageLevel+1 == 1 && 50 <= PlanetLevel) return true;
					 if (1 < _AdvantageLevel + 1 && _AdvantageLevel * 100 <= PlanetLevel)  return true;
		 return false;
	  }
   //어드벤티지레벨
   public int AdvantageLevel{ 
	  get{ return _AdvantageLevel; }
	  set{ 
		 // Values that fail the level threshold are dropped without any update, so the caller must
		 // set PlanetLevel before AdvantageLevel.
		 if (value < 0)  	//1이랑 0은 예외처리입니다. 2부터 10권장입니다
	   return;
		 if (value == 0)
			_AdvantageLevel = value;
	   else if (value == 1 && 50 <= PlanetLevel)
	   	  _AdvantageLevel = value;
		 else if(1 < value && (value-1) * 100 <= PlanetLevel) 
			_AdvantageLevel = value;
		 else 
			 return; 

   UpdateAchieveAdvantage();
		 UpdateCollectCrystal();
	  }
   }
   protected void UpdateAchieveAdvantage()
	  {//최단주기 배율 :10만
	   AchieveAdvantage = Get_Advantage(AdvantageLevel);
	  }
   // |--------------------------
   // 어드벤티지 업데이트
   //
   public int Get_Advantage(int AdvantageLv)
	  {
	   // Each block of 10 tiers adds its tier count times a weight starting at 2. Level 1 gives 2,
	   // level 10 gives 20, level 12 gives 20 + 2x3 = 26.
	   if (AdvantageLv < 1)
		  return 0;
	   

	   var _AdvantageLvValue = AdvantageLv - 1;//Value값을 1:0 / 2:1 / 3:2 ~~ 로보정
	   var _FullSectionCount = _AdvantageLvValue / 10 + 1;

	   int _AdvantageTotalLv = 0;
	   for (int _SectionX = 0; _SectionX < _FullSectionCount; _SectionX++)
		  _AdvantageTotalLv +=
				 ((_AdvantageLvValue < 10*(_SectionX + 1) ? (AdvantageLv - (10 * _SectionX)) : 10)     //1개구간이 완성되지않았을경우 현재단계에서 구간만큼 / 움직인구간에대하여 최대값인 10 곱함
				 *(_SectionX + 2));     //최소인 2부터 최대16의값까지를 베이스경험치로 구간만큼 곱함
				 
	   return _AdvantageTotalLv;
	  }

   //생산시간업데이트
   public void UpdateCollectTimeInterval()
	  {
	   // Returns without change until Galaxy is set in Set_Packet_Planet.
	   if(Galaxy == null)
		  return;

	   double _TimeByDefault = _CollectTimeInterval;
	   // Each level scales the base time by (1 - UpgradeDownInterval). At base 10 and 0.1, level 3
	   // gives 10 x 0.9^2 = 8.1.
	   double _MultipleDown = 1 - UpgradeDownInterval;

	   float _TimeMultipleByStore = 1f;	   // 스토어 구매에 의한 시간 단축 멀티플

	   float _ReduceTime = 0f;					// UP이벤트이벤트에 의하여 시간이 면봉시간에 도달해서 Clamping되었을때 발생된 시간단축만큼필요한 Crystal 생산량 증가를계산해주기위한 변수
	   float _ReduceTime_ExpandOnly = 0f;       // UP이벤트이벤트에 의하여 시간이 면봉시간에 도달해서 Clamping되었을때 발생된 시간단축만큼필요한 Crystal 생산량 증가를계산해주기위한 변수.

	   float _TimeMultipleByEvent = 1f;			// 이벤트(PBE/PBDE/IP/VIP/DC) 에 의한 시간 단축 멀티플
	   if(Global != null)
	   {
		  _TimeMultipleByStore -= Global.CollectTime;
		  if(Global.IsStore_70001) _TimeMultipleByStore -= 0.1f;//역대급 사용시
		  if(Global.IsStore_70002) _TimeMultipleByStore -= 0.1f;//히어로 사용시
		  if(Global.IsStore_70003) _TimeMultipleByStore -= 0.1f;//슈페리어 사용시

		  // 이벤트
		  _TimeMultipleByEvent = _TimeMultipleByStore;
	   }
	   if(Galaxy.IsStore_4000x)_TimeMultipleByStore -= 0.3f;//4000x 상점구입시에만

	   // When cuts push the multiplier below 0.1%, it is held at 0.001 and the overshoot, doubled,
	   // is added to the output multiplier. A value of -0.2 gives about 0.402 extra.
	   if(_TimeMultipleByStore < 0.001)//0.1%이하로내려갈순없다
	   {
		  // 음수가된 배율량만큼 되돌림( 음수가 얼만큼 커질지 모르니까, 다시 최소배율로 가면서 조금씩 커져가게한다.
		  _ReduceTime = Math.Abs(_TimeMultipleByStore - 0.001f)*2;
		  _TimeMultipleByStore = 0.001f;
	   }
	   if( _TimeMultipleByEvent < 0.001) //0.1%이하로내려갈순없다. 랜덤 이벤트값( 음수가 얼만큼 커질지 모르니까, 다시 최소배율로 가면서 조금씩 커져가게한다.
	   { // <-- 시간단축용_확장이벤트만참조
		  _ReduceTime_ExpandOnly = Math.Abs(_TimeMultipleByEvent - 0.001f)*2;
		  _TimeMultipleByEvent = 0.001f;
	   }

	   //[CollectTimeInterval_ExpOnly] 계한 전용 시간계산.
	   CollectTimeInterval = (float)(_TimeByDefault * Math.Pow(_MultipleDown, PlanetLevel - 1));
	   CollectTimeInterval_ExpOnly = CollectTimeInterval;

	   if (0f < _TimeMultipleByEvent)
	   {//경험치 계한 시간 멀티플
		  CollectTimeInterval_ExpOnly *= _TimeMultipleByEvent;
	   }

	   if (0 < _TimeMultipleByStore)
	   {//보석 계한 시간 멀티플
		  CollectTimeInterval *= _TimeMultipleByStore;
	   }

	   if (_IsStore_PlanetBoost)
	   {
		  CollectTimeInterval *= BoostValue;
	   }

	   // Intervals are floored at 1 second. The lost shortening is returned as a multiplier: 0.25s
	   // gives 1/0.25 = 4x output.
	   if (CollectTimeInterval_ExpOnly < G_ConstValue.MinTimeSec)
	   {
		  CollectMinTimeMultiple_ExpOnly = 1f / CollectTimeInterval_ExpOnly + _ReduceTime_ExpandOnly;
		  CollectTimeInterval_ExpOnly = G_ConstValue.MinTimeSec;

		  CollectTimeInterval_ExpOnlyOrigin = G_ConstValue.MinTimeSec;
	   }
	   else
	   {
		  CollectMinTimeMultiple_ExpOnly = 1f + _ReduceTime_ExpandOnly;
		  CollectTimeInterval_ExpOnlyOrigin = CollectTimeInterval_ExpOnly;

		  // Min-time collect forces 1 second but keeps the real interval in the Origin fields, so
		  // UpdateCollectCrystal can divide by it.
		  if (Manager != null && Manager.IsMinTimeCollect)
			 CollectTimeInterval_ExpOnly = G_ConstValue.MinTimeSec;
	   }

	   if (CollectTimeInterval < G_ConstValue.MinTimeSec)
	   {
		  CollectMinTimeMultiple = 1f / CollectTimeInterval + _ReduceTime;
		  CollectTimeInterval = G_ConstValue.MinTimeSec;

		  CollectTimeInterval_Origin = G_ConstValue.MinTimeSec;
	   }
	   else
	   {
		  CollectMinTimeMultiple = 1f + _ReduceTime;
		  CollectTimeInterval_Origin = CollectTimeInterval;

		  if(Manager != null && Manager.IsMinTimeCollect)
			 CollectTimeInterval = G_ConstValue.MinTimeSec;
	   }

	   //배율값(배수)은 최대 200배로 제한한다
	   if(CollectMinTimeMultiple_ExpOnly > G_ConstValue.MinTimeMultiple)
	   {
		  CollectMinTimeMultiple_ExpOnly = G_ConstValue.MinTimeMultiple;
	   }

	   if(CollectMinTimeMultiple > G_ConstValue.MinTimeMultiple)
	   {
		  CollectMinTimeMultiple = G_ConstValue.MinTimeMultiple;
	   }
	  }
   //생산혜택 업데이트
   public void UpdateCollectCrystal()
	  {
   // 광고로  업데이트되는 Crystal생산증가 배율
   float collectCrystal = 0f;
   if (Global != null)
   {
	  // Each bonus is added, not multiplied. A value of 1 or less from Global.CollectCrystal
	  // counts as no bonus.
	  if (1f < Global.CollectCrystal) collectCrystal += Global.CollectCrystal;  // UP이벤트이벤트 광고완료
	  
	  if (Global.IsGiftPR) collectCrystal += 3f + Global.CollectHighmineral;     // IP 광고완료
	  if (Global.IsStore_20001) collectCrystal += 3f + Global.CollectHighmineral;  //채굴반 사용시 광고완료
	  if (Global.IsStore_50001) collectCrystal += 3f; //블루존사용중
	  if (Global.IsStore_50002) collectCrystal += 6f;//엑스존사용중
	  if (Global.IsStore_50003) collectCrystal += 9f;//슈페리어블루존사용중
   }

   var _PrevCollectCrystal = CollectCrystal;
   // Base output is the start value times level, plus an extra start value times level for each
   // full 100 levels. Start 5 at level 250 gives 1250 + 5 x 250 x 2 = 3750.
   CollectCrystal_1st = (StartCollectCrystal * PlanetLevel
	  + StartCollectCrystal * PlanetLevel * ((PlanetLevel / 100) * G_ConstValue.Precision) / G_ConstValue.Precision);
   // BigInteger cannot take a float, so multipliers are scaled by 1000, truncated to int and
   // divided back out; precision beyond 0.001 is lost.
   CollectCrystal_Origin = (CollectCrystal_1st *(int)(CollectMinTimeMultiple * G_ConstValue.Precision)) / G_ConstValue.Precision;

			//어드밴티지가 1이랑 배율값들이 1을 곱했을경우는 곱해질필요가없다
	  var _StdCrystalPercent = (1 < AchieveAdvantage ? (float)AchieveAdvantage : (float)0.0) + (1f < collectCrystal ? collectCrystal : (float)0.0);//최종배율

	  if(Manager == null) // 옛날 버전 용 패치 혹시라도 옛날에 데이터가 넘어왔을때 안튕기게 해주기 위한것
	  {
		 CollectCrystal_ExpOnly = (CollectCrystal_1st * (int)((_StdCrystalPercent * CollectMinTimeMultiple_ExpOnly) * G_ConstValue.Precision)) / G_ConstValue.Precision;

		 CollectCrystal = (CollectCrystal_1st * (int)((_StdCrystalPercent * CollectMinTimeMultiple) * G_ConstValue.Precision)) / G_ConstValue.Precision;

		 CollectCrystal_1st = (CollectCrystal_1st * (int)((_StdCrystalPercent) * G_ConstValue.Precision)) / G_ConstValue.Precision;
	  }
	  else
	  {
		 var _CollectCrystalPercent = _StdCrystalPercent + (1 < Manager.CollectCrystalPercent ? (float)Manager.CollectCrystalPercent : 0);

		 // With a manager the multiplier is floored at 1, so output never drops to zero from a
		 // missing bonus.
		 if (_CollectCrystalPercent < 1) _CollectCrystalPercent = 1f;
		 var _CollectCrystalPercent_ExpOnly = _CollectCrystalPercent;

		 CollectCrystal_ExpOnly = (CollectCrystal_1st * (int)((_CollectCrystalPercent_ExpOnly * CollectMinTimeMultiple_ExpOnly) * G_ConstValue.Precision)) / G_ConstValue.Precision;

		 CollectCrystal = (CollectCrystal_1st * (int)((_CollectCrystalPercent * CollectMinTimeMultiple) * G_ConstValue.Precision)) / G_ConstValue.Precision;

		 // From here CollectCrystal_1st also carries the bonus multiplier, not just the level
		 // base.
		 CollectCrystal_1st = (CollectCrystal_1st * (int)(_CollectCrystalPercent * G_ConstValue.Precision)) / G_ConstValue.Precision;


		 if (Manager.IsMinTimeCollect)
		 {//!!! 분석:최단주기에서는 이미 시간값이 진행되었기때문에 시간감소폭을 같은 곱으로 상쇄시켜 Crystal생산량이 동일 하도록 한다.
			// The interval is already forced to 1s, so output is divided by the real interval to
			// keep the rate per second the same. A 4s origin gives a quarter per collect.
			CollectCrystal_ExpOnly = (CollectCrystal_ExpOnly * G_ConstValue.Precision) / (int)((CollectTimeInterval_ExpOnlyOrigin) * G_ConstValue.Precision);
			CollectCrystal = (CollectCrystal * G_ConstValue.Precision) / (int)((CollectTimeInterval_Origin) * G_ConstValue.Precision);
		 }
	  }

			// The network callback fires only when the value actually changed.
			if(_PrevCollectCrystal != CollectCrystal)
				 UpdateCollectMinSec();
	  }
   // ||--- 최고생산성 업데이트
   public void UpdateCollectMinSec()
	  {
		 // OnUpdateMinSec runs only when OnSetCollectMinSec exists and returns true.
		 if(OnSetCollectMinSec == null || !OnSetCollectMinSec(this))
		 return;

		 if (OnUpdateMinSec != null)
			OnUpdateMinSec();
	  }
   // ||--- Levelup비용 업데이트
   public void UpdateLevelUpCost()
	  {
		 // The percent is clamped to 2. Each band picks a section length, so that one section's
		 // growth, percent^section, stays within ulong once scaled by 1000.
		 if (2 < UpgradeCostPercent)
			UpgradeCostPercent = 2f;

		 int _SectionLevel = 0;
		 if      (1.8f  < UpgradeCostPercent) _SectionLevel = 54;
		 else if (1.7f  < UpgradeCostPercent) _SectionLevel = 63;
		 else if (1.6f  < UpgradeCostPercent) _SectionLevel = 70;
		 else if (1.5f  < UpgradeCostPercent) _SectionLevel = 79;
		 else if (1.4f  < UpgradeCostPercent) _SectionLevel = 92;
		 else if (1.3f  < UpgradeCostPercent) _SectionLevel = 111;
		 else if (1.2f  < UpgradeCostPercent) _SectionLevel = 142;
		 else if (1.1f  < UpgradeCostPercent) _SectionLevel = 205;
		 else if (1.05f < UpgradeCostPercent) _SectionLevel = 392;
		 else if (1     < UpgradeCostPercent) _SectionLevel = 767;
		 else
			{
			 // A percent of 1 or less means the cost never grows with level.
			 UpgradeCost = StartUpgradeCost;
			 return;
			}

		 BigInteger _Cost = StartUpgradeCost;
		 int _SectionCount = PlanetLevel / _SectionLevel;
		 int _RemainLevel = PlanetLevel % _SectionLevel;
		 // Integer division: each full 50 levels lowers every exponent by one, which slightly
		 // cheapens high levels.
		 double _LevelDown = PlanetLevel / 50;

		 if (0 < _SectionCount)
			{
			 // Whole sections are applied as (multiplier/1000)^count in BigInteger to avoid float
			 // overflow at high levels.
			 ulong _SectionMultiple = (ulong)(Math.Pow((float)UpgradeCostPercent, _SectionLevel - _LevelDown) * G_ConstValue.Precision);
			 if (_SectionCount < 2)
				_Cost = _Cost * _SectionMultiple / G_ConstValue.Precision;
			 else
				{
				 BigInteger _MultipleTotal = _SectionMultiple;
				 _MultipleTotal = _MultipleTotal.Pow(_SectionCount);
				 BigInteger _DivideTotal = G_ConstValue.Precision;
				 _DivideTotal = _DivideTotal.Pow(_SectionCount);
				 _Cost = _Cost * _MultipleTotal / _DivideTotal;
				}
			}

		 if (0 < _RemainLevel)
			{
			 _Cost *= (ulong)(Math.Pow((float)UpgradeCostPercent, _RemainLevel - _LevelDown) * G_ConstValue.Precision);
			 _Cost /= G_ConstValue.Precision;
			}

		 if (Manager != null)
			{
			 // Manager level above 10 gives a 99% cost cut, above 5 a 10% cut. With no Manager,
			 // CostDownPercent keeps its last value.
			 if (10 < Manager.ManagerLevel)
				{
				 _Cost /= 100;
				 CostDownPercent = 99f;
				}
			 else if (5 < Manager.ManagerLevel)
				{
				 _Cost -= _Cost / 10;
				 CostDownPercent = 10f;
				}
			 else
				CostDownPercent = 0f;
			}

		 UpgradeCost = _Cost;
	  }
   // |--- 행성초기화
   public void Reset()
	  {// DB갱신될 필요없이 클라에서 리셋
		 // Unlock is set first and Level is set before AdvantageLevel, so the setters recompute in
		 // a consistent state. The advantage setter accepts 0 at any level.
		 Unlock	 = false ;	
		 PT_ElapseSec	 = 0f ;	
		 PlanetLevel	 = 1	 ;	
		 AdvantageLevel	 = 0	 ;	

		 CollectWork = null;
		 if (Event_ResetUI != null)
			Event_ResetUI(true);
	  }



   // |--- Planet Packet을 Load한다.
   public void Set_Packet_Planet(Packet_Planet Packet, KeyWorker<int, Data_Galaxy> Set_Galaxy)
	  {
		 if (Packet == null)
			return;

		 IDX		 = Packet.IDX		 ;
		 Key_Galaxy     = Packet.Key_Galaxy     ;
		 Key_TextName  = Packet.Key_TextName  ;

		 Tag_ResPlanet	 = Packet.Tag_ResPlanet	 ;

		 _UnlockCost    = Packet.UnlockCost     ;
		 _UpgradeCost   = Packet.UpgradeCost    ;
		 UpgradeCostPercent = Packet.UpgradeCostPercent;

		 _CollectTimeInterval = Packet.CollectTimeInterval ;
		 UpgradeDownInterval = Packet.UpgradeDownInterval ;

		 _CollectCrystal  = Packet.CollectCrystal ;
		 BoostCube = Packet.BoostCube ;
		 BoostValue = Packet.BoostValue ;
		 BoostSec = Packet.BoostSec ;
		 MaxUpgradCount = Packet.MaxUpgradCount;


		 // Galaxy must be resolved before any level set, or the time update does nothing.
		 Galaxy = Set_Galaxy(Key_Galaxy);
		 // BigInteger.Parse throws on a null or malformed string from the packet.
		 UnlockCost = BigInteger.Parse(_UnlockCost);
		 StartUpgradeCost = BigInteger.Parse(_UpgradeCost);
		 UpgradeCost = 0;

		 StartCollectCrystal = BigInteger.Parse(_CollectCrystal);
		 CollectCrystal = 0;
		 CollectCrystal_1st = 0;
		 CollectCrystal_ExpOnly = 0;
		 CollectTimeInterval = 0f;
	  }
   // |--- 해당 행성에 대한 GameInfo Packet을 Load한다.
   public void Set_Packet_GameInfo(Packet_User_GameInfo Packet)
	  {
		 if (Packet == null)
			return;
		 // Packets for other planets are ignored, so one packet list can be fed to every planet.
		 if (Packet.Key_Planet != IDX)
			return;

					TopLevel = Packet.PlanetTopLevel;

		 IsStore_PlanetBoost = Packet.IsStore_PlanetBoost;
		 BoostElapseSec = Packet.BoostElapseSec;

		 // A level below 1 means locked. Only TopLevel and the boost state are taken then.
		 if (Packet.PlanetLv < 1)
			return;

		 // Unlock is set before the level so the unlock event fires first. Level is set before
		 // advantage so its threshold check sees the loaded level.
		 Unlock		 = true ;// 데이터가 큰의미습아닐까 싶지만,미설정되었을때 행성개방상태 중 Toggle이 미개방상태로 열리는 버그는 생겨날수 있으니다
		 PlanetLevel		 = Packet.PlanetLv ;
		 AdvantageLevel	 = Packet.AdvantageLevel ;	//20150919추가
		 PT_ElapseSec    = Packet.PT_ElapseSec ;
	  }
   // |--- 해당 행성에 대한 GameInfo Packet을 Get한다.
   public void Get_Packet_GameInfo(ref Packet_User_GameInfo Packet)
	  {
		 if (Packet == null)
			return;
		 Packet.Key_Planet = IDX;
					Packet.PlanetTopLevel = TopLevel;//최고 레벨 추가

		 Packet.IsStore_PlanetBoost = _IsStore_PlanetBoost;
		 Packet.BoostElapseSec = (float)BoostElapseSec;

		 // Locked planets leave level, advantage and elapse fields in the packet untouched.
		 if (!Unlock)
			return;

		 Packet.PlanetLv		 = PlanetLevel;
		 Packet.AdvantageLevel	 = AdvantageLevel;	//20150919추가
		 Packet.PT_ElapseSec    = (float)PT_ElapseSec;
	  }

   public bool IsStore_PlanetBoost { 
	  get { return _IsStore_PlanetBoost; }
	  set
		 {
		  // The boost changes the interval, so both the interval and output are recomputed.
		  _IsStore_PlanetBoost = value;
		  UpdateCollectTimeInterval();
		  UpdateCollectCrystal();
	  }
   }

  } /// ~com
} // ~for namespace
