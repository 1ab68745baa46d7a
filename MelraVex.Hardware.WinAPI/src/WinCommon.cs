/*
 * Gives the nested ResultCom class a public parameterless constructor that does nothing.
 */
namespace MelraVex.Hardware.WinAPI
{
   public static partial class WinCommon
   {
      public partial class ResultCom
      {
         public ResultCom()
         {
         }

      }

   }

}
