using System.Xml.Serialization;

namespace ColorBar
{
   public enum EColorbarType
   {
      SolidBar,
      NormalBar,
      /// <summary>
      /// Count sentinel, not a real colorbar type.
      /// </summary>
      ColorbarTypeMax
   }
}
