/*
 * Defines serializable packets for save-slot times, saving and loading a slot, purchase
 * confirmation and client logs. Request types derive from Req_UserWork, which
 * User_Info.Get_UserWork fills with the user key, login value and account before use. Replies
 * derive from Packet_Header.
 */
using System;
using System.Collections.Generic;

namespace SR_Packet
{
	#region :: 기본 판 패킷 ::

	// 세이브 슬롯 기록 시간 (S->C)
	[System.Serializable]
	public class Ack_GameData : Packet_Header
	{
		/// <summary>
		/// Nullable, so a slot time can be absent. All three default to null.
		/// </summary>
		public DateTime?	Slot01_Time = null;
        public DateTime?	Slot02_Time = null;
        public DateTime?	Slot03_Time = null;
	}

    // 게임 세이브 (C->S)
    [System.Serializable]
    public class Req_GameSave : Req_UserWork
    {
		public byte							SlotNumber;  // 슬롯 번호
		/// <summary>
		/// SortedList orders entries by their string key. Keys must be unique, since adding a
		/// duplicate throws.
		/// </summary>
		public SortedList<string, byte[]>	SaveData; // 세이브 파일
    }
    [System.Serializable]
    public class Ack_GameSave : Packet_Header
    {
        public byte		SlotNumber;  // 슬롯 번호
		public DateTime?	SaveTime = null;
    }
	
	[System.Serializable]
	public class Req_GameLoad : Req_UserWork
	{
		public byte				SlotNumber;  // 슬롯 번호
	}
	[System.Serializable]
	public class Ack_GameLoad : Packet_Header
	{
		public SortedList<string, byte[]>					LoadData;  // 로드 데이터
	}

	// Store
	[System.Serializable]
	public class Req_Purchase : Req_UserWork
	{
		public string		Receipt		= null;
		public short		Key_Confirm;
		public int			Key_Stroe;
	}
	// Store
	[System.Serializable]
	public class Ack_Purchase : Req_UserWork
	{
		public short		Key_Confirm;
	}

	// Log
	[System.Serializable]
	public class Req_Log : Req_UserWork
	{
		public string		OS				= null;
		public string		Model			= null;
		public int			Memory;
		public E_LogType	LogType;
		public string		Message			= null;
		public string		StackTrace		= null;
	}

	#endregion
}
