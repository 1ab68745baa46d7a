using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelraVex.Hardware.Tools
{
  /// <summary>Некоторые вспомогательные методы, которые иногда используются в работе с прошивками</summary>
  public static class AuxiliaryTools
  {
    /// <summary>Распознает и переводит темплейт типа "LoadData = { 0x0C, 0x0D, 0x0E, 0x0F, 0x49, 0x49, 0x0B }" в массив байт.</summary>
    /// <param name="s">Указанный темплейт</param>
    /// <returns>Массив байт, указанных в темплейте</returns>
    public static Byte[] TranslateStringToBytesArray(String s)
    {
      // A number is a run of decimal digits, or "0x" followed by a run of hex digits; everything
      // else separates numbers.
      if (s == null)
        throw new ArgumentNullException();
      List<Byte> values = new List<byte>();
      int pos = 0;
      for (;;)
      {
        for (; pos < s.Length; ++pos)
        {
          if (Char.IsDigit(s[pos]))
            break;
        }
        if (pos == s.Length)
          break;
        int l = pos + 1;
        bool hex = s[pos] == '0' && pos + 2 < s.Length && (s[pos + 1] == 'x' || s[pos + 1] == 'X') && Uri.IsHexDigit(s[pos + 2]);
        if (hex)
          l = pos + 2;
        for (; l < s.Length; ++l)
        {
          if (hex ? !Uri.IsHexDigit(s[l]) : !Char.IsDigit(s[l]))
            break;
        }
        // Byte.Parse throws OverflowException for a run above 255, e.g. "300".
        values.Add(hex ? Byte.Parse(s.Substring(pos + 2, l - pos - 2), NumberStyles.HexNumber) : Byte.Parse(s.Substring(pos, l - pos)));
        // Skips the character that ended the run; it is already known not to be a digit.
        pos = l + 1;
      }
      return values.ToArray();
    }


    /// <summary>Распознает и переводит темплейт типа "LoadData = { 0x0C, 0x0D, 0x0E, 0x0F, 0x49, 0x49, 0x0B }" в список целых чисел.</summary>
    /// <param name="s">Указанный темплейт</param>
    /// <returns>Список чисел, указанных в темплейте</returns>
    public static List<int> TranslateStringToIntArray(String s)
    {
      // Same scanning as the byte version; int.Parse throws when a digit run is above
      // int.MaxValue.
      if (s == null)
        throw new ArgumentNullException();
      List<int> values = new List<int>();
      int pos = 0;
      for (; ; )
      {
        for (; pos < s.Length; ++pos)
        {
          if (Char.IsDigit(s[pos]))
            break;
        }
        if (pos == s.Length)
          break;
        int l = pos + 1;
        bool hex = s[pos] == '0' && pos + 2 < s.Length && (s[pos + 1] == 'x' || s[pos + 1] == 'X') && Uri.IsHexDigit(s[pos + 2]);
        if (hex)
          l = pos + 2;
        for (; l < s.Length; ++l)
        {
          if (hex ? !Uri.IsHexDigit(s[l]) : !Char.IsDigit(s[l]))
            break;
        }
        values.Add(hex ? int.Parse(s.Substring(pos + 2, l - pos - 2), NumberStyles.HexNumber) : int.Parse(s.Substring(pos, l - pos)));
        pos = l + 1;
      }
      return values;
    }

  }
}
