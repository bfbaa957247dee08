using System;
using LogistikInterface;

namespace RalnenorProzess
{
   /// <summary>
   ///  Data container class for data from a truck terminal
   /// </summary>
   class AutoIdData : JobDataInterface
   {  
      /// <summary>
      /// Starts at 0; this class never assigns any other value.
      /// </summary>
      public int SendDataToTruckMsgId { get; set; }
      public RegexGroupData RegexGroupData { get; set; }
      public string WmsInput { get; set; } 
      
      /// <summary>
      ///  Initializes a new instance.
      /// </summary>
      public AutoIdData()
      {
         SendDataToTruckMsgId = 0;
         // Starts as an empty group object rather than null, so callers can read its members
         // without a null check.
         RegexGroupData = new RegexGroupData();
         WmsInput = String.Empty;
      }
   }
}
