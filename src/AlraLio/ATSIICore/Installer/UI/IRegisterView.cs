/*
 * Registration view contract: callers set AUINumber and RegistrationCode, read LicenseKey, get a
 * PrintableControl to print and close the view, and handle license-entered, print and
 * register-online events.
 */
using System;

using AlraLio.UI.Scalable.Form;
using AlraLio.UI.Scalable.ImageScaling;
using AlraLio.Utility;

namespace AlraLio.ATSIICore.Installer.UI
{
   public interface IRegisterView
   {
      String AUINumber { set;}
      String RegistrationCode {set;}

      String LicenseKey{get;}

      System.Windows.Forms.Control PrintableControl{get;}

      void Close();

      // Event Handlers
      event GenericEventHandler LicenseKeyEnteredEvent;
      event GenericEventHandler PrintEvent;
      event GenericEventHandler RegisterOnlineEvent;
   }
}
