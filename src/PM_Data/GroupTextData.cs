/*
 * Groups text rows under one country code, kept sorted by their integer key.
 */
using System.Collections.Generic;
using System.Collections;

namespace PM_Data
{ public class GroupTextData
	{
   public E_CountryCode GroupNumber;

   //클래스 내부의 딕셔너리
   public SortedList<int, Data_Text> TextDataGroup = new SortedList<int, Data_Text>( );
  }
}
