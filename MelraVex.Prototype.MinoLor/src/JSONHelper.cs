using System.Web.Script.Serialization;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Этот класс реализует вспомогательные функции преобразования объектов в JSON-сериализованую строку и обратную сериализацию
    /// </summary>
    /// <remarks>
    /// Возможности данного класса реализованы на базе JavaScriptSerializer из пространства имен System.Web.Script.Serialization.
    /// </remarks>
    public static class JSONHelper
    {
        /// <summary>
        /// Экземпляр объекта JavaScriptSerializer для сериализации и десериализации
        /// </summary>
        public static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();
    }
}
