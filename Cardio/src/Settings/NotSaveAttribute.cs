using System;

namespace Cardio.Settings
{
    /// <summary>
    /// Помечает настройку, которая не сохраняется и не считывается из настроек.
    /// </summary>
    public class NotSaveAttribute : Attribute
    {
        /// <summary>
        /// Has no members: only its presence on a setting counts.
        /// </summary>
        public NotSaveAttribute()
        {
        }
    }
}
