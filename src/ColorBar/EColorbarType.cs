using System.Xml.Serialization;

namespace ColorBar
{
   public enum EColorbarType
   {
      SolidBar,
      /// <summary>
      /// The spelling ProjectDataSource compares with; the same value as SolidBar.
      /// </summary>
      SOLID = SolidBar,
      NormalBar,
      /// <summary>
      /// Count sentinel, not a real colorbar type.
      /// </summary>
      ColorbarTypeMax
   }
}
