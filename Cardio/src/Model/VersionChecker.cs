using System.Text.RegularExpressions;

namespace Cardio.Model
{
    public static class VersionChecker
    {
        /// <summary>
        /// Only two numeric parts with an optional leading 'v' are allowed. "1.2.3", "V1.2" and a
        /// leading space are invalid, while trailing whitespace is allowed.
        /// </summary>
        private const string Pattern = @"^v?(\d+)\.(\d+)\s*$";

        private static bool IsValid(string version)
        {
            return Regex.IsMatch(version ?? string.Empty, Pattern);
        }

        /// <summary>
        ///     Сравнивает строковые представления версий вида "v1.2" или "1.2".
        ///     Если версия обновления некорректна, обновление не требуется; если некорректна
        ///     текущая версия, обновление требуется. Иначе сравниваются сначала мажорные,
        ///     затем минорные номера.
        /// </summary>
        /// <param name="currentVersion">Текущая версия</param>
        /// <param name="newVersion">Версия обновления</param>
        /// <returns>Нужно ли обновление</returns>
        public static bool NeedUpdate(string currentVersion, string newVersion)
        {
            if (!IsValid(newVersion))
            {
                return false;
            }

            if (!IsValid(currentVersion))
            {
                return true;
            }

            var regCurr = Regex.Match(currentVersion, Pattern);
            var regNew = Regex.Match(newVersion, Pattern);

            // Compares numerically, so 1.10 is newer than 1.9. Equal versions return false.
            for (var index = 1; index <= 2; index++)
            {
                // The pattern captures digits only, but a value past int range makes int.Parse
                // throw.
                var curr = int.Parse(regCurr.Groups[index].Value);
                var nw = int.Parse(regNew.Groups[index].Value);
                if (curr != nw)
                {
                    return curr < nw;
                }
            }

            return false;
        }
    }
}
