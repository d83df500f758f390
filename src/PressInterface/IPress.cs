/*
 * Press description contract: an ID settable as an XML property, name and comments, ink unit
 * count, top zone order, and zone geometry through zone widths and zone count.
 */
using System;

using ColorBar;
using AlraLio.XdsIII;

namespace PressInterface
{
   public interface IPress
   {
      #region XmlProperties
      Int32 PressID { get; set;}
      #endregion

      #region Methods
 
      String GetPressName();
      void SetPressName(String strPressName);
      EPressType GetPressType();
      String GetPressComments();
      void SetPressComments(String strComments);
         
      Int32 GetInkUnits();
      void SetInkUnits(Int32 iNumberOfUnits);

      Boolean UseTopZoneAscending();
      void SetTopZoneAscending(Boolean ascending);

      #endregion

      #region Members

      Double ZoneWidth { get; set;}
      Double AlleyZoneWidth { get; set;}

      /// <summary>
      /// PressSize is read-only, unlike the zone properties around it.
      /// </summary>
      Double PressSize { get;}
      Int32 ZoneCount { get; set;}

      #endregion
   }
}
